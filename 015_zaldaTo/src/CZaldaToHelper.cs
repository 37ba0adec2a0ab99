/*
 * Turns the current project file into a folder for the DalvoTro7 target, for upload or export. It
 * first rejects projects larger than 1920x1080 or above 1.8 GiB. It then copies encoder and
 * template files into the target folder and extracts the project's data there. It edits the
 * extracted project.fsp to strip unsupported items and rewrite the version and audio codec.
 * Finally it runs the native downgrade and thumbnail jobs, polling both on the UI thread, which
 * can abort the downgrade through the shared cancel flag.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using SydeTo;
using System.Runtime.InteropServices;

namespace zaldaTo
{
    public static class CZaldaToHelper
    {
        /// <summary>
        /// Chooses between the upload and the export wording of the rejection messages.
        /// </summary>
        public enum MSG_TYPE : int
        {
            UPLOAD = 0,
            EXPORT = 1,
        };

        /// <summary>
        /// Starts the native downgrade; the loop below polls its progress with GetConvertTime and
        /// asks it to abort with StopConvert.
        /// </summary>
        [DllImport("FmtConvert.dll", CharSet = CharSet.Unicode)]
        private static extern int E9DowngradeE7(string strFileNameE8, string strFileNameDowngrade);

        [DllImport("FmtConvert.dll")]
        private static extern Int32 StopConvert();

        [DllImport("FmtConvert.dll")]
        private static extern Int32 GetConvertTime();

        /// <summary>
        /// Starts native thumbnail creation, whose completion is polled with ThumbTime until it
        /// returns -1.
        /// </summary>
        [DllImport("ImageMagicWrapper.dll", CharSet = CharSet.Ansi)]
        private static extern int ThumbCreate2(string strFs, string strThumbList, string strDir, int nWidth, int nHeight);

        [DllImport("ImageMagicWrapper.dll")]
        private static extern int ThumbTime();    

        /// <summary>
        /// Returns true only when the downgrade ends with status -1 and thumbnails were built.
        /// bCancel is passed by ref so that a handler run during Application.DoEvents can set it
        /// and abort the conversion.
        /// </summary>
        public static bool ConvertToDalvoTro7( Form    pForm,
                                             Label                       txtConvert,
                                             ProgressBar                 ProgressBar1,
                                             string                      strCancel,
                                             string                      strConvertDalvoTro7,
                                             string                      strDalvoTro7Folder,
                                             ref Boolean                 bCancel,
                                             MSG_TYPE                    mtMsgType )
        {
            int nW = 0, nH = 0;
            FsApi.GetFileHeaderDim( Global.SingleProjectFile, ref nW, ref nH );
            // Either dimension over the limit rejects the project, so 1920x1200 fails even though
            // its width fits.
            if( nW > 1920 || nH > 1080 )
            {
                if     ( mtMsgType == MSG_TYPE.UPLOAD ) txtConvert.Text = Lang.GetResource( "frmExportDalvoTro7", "msgNotSupportHighResToUpload" );
                else if( mtMsgType == MSG_TYPE.EXPORT ) txtConvert.Text = Lang.GetResource( "frmExportDalvoTro7", "msgNotSupportHighRes" );
                else                                    txtConvert.Text = Lang.GetResource( "frmExportDalvoTro7", "msgNotSupportHighRes" );
                MessageBox.Show( pForm, txtConvert.Text );
                return false;
            }

            FileInfo fInfo = new FileInfo( Global.SingleProjectFile );
            // The limit is 1.8 * 1024^3, about 1,932,735,283 bytes, and the comparison is done in
            // double.
            if( fInfo.Length > 1.8 * 1024 * 1024 * 1024 )
            {
                if     ( mtMsgType == MSG_TYPE.UPLOAD ) txtConvert.Text = Lang.GetResource( "frmExportDalvoTro7", "msgNotSupportLargeFileToUpload" );
                else if( mtMsgType == MSG_TYPE.EXPORT ) txtConvert.Text = Lang.GetResource( "frmExportDalvoTro7", "msgNotSupportLargeFile" );
                else                                    txtConvert.Text = Lang.GetResource( "frmExportDalvoTro7", "msgNotSupportLargeFile" );

                MessageBox.Show( pForm, txtConvert.Text );
                return false;
            }

            Global.FsCopyFolder( Global.AppPath + @"\encfiles_e7", strDalvoTro7Folder, true );
            // The fallback is written back into Global.Fsp.Template, so later calls also see
            // "default".
            if( !Directory.Exists( Global.AppPath + @"\template_e7\" + Global.Fsp.Template ) )
                Global.Fsp.Template = "default";

            Global.FsCopyFolder( Global.AppPath + @"\template_e7\" + Global.Fsp.Template, strDalvoTro7Folder, true );
            // Removes the template's index.jpg and pic.jpg from the copied output.
            Global.FsDeleteFile( strDalvoTro7Folder + @"\index.jpg" );
            Global.FsDeleteFile( strDalvoTro7Folder + @"\pic.jpg" );

            // Extracts the project XML, cursor, photo, index text and background music into the
            // folder; the steps below read project.fsp from there.
            int nResult = FsApi.GetExtendDataFromProject( Global.SingleProjectFile,
                                                          strDalvoTro7Folder + @"\project.fsp",
                                                          strDalvoTro7Folder + @"\icons\cursor.gif",
                                                          strDalvoTro7Folder + @"\photo.gif",
                                                          strDalvoTro7Folder + @"\inteIndex.txt",
                                                          strDalvoTro7Folder + @"\BGM.fsa",
                                                          "" );

            //Check E7 Not Support Item.
            string strMsg = "";
            XmlDocument pDocFsp = new System.Xml.XmlDocument();
            pDocFsp.Load( strDalvoTro7Folder + @"\project.fsp" );
            // BGM.fsa only exists when the project had background music, so the sound setting is
            // cleared and a warning is queued.
            if( System.IO.File.Exists( strDalvoTro7Folder + @"\BGM.fsa" ) )
            {
                strMsg = Lang.GetResource( "frmExportDalvoTro7", "msgNotSupportBGM" );
                XmlElement xePsSound = ( XmlElement )pDocFsp.DocumentElement.SelectSingleNode( "project/configure/sound" );
                if( xePsSound != null )
                    xePsSound.InnerText = "";
            }

            XmlElement xeNote = (XmlElement)pDocFsp.SelectSingleNode("sydeto/project/note" );
            // Only non-empty elements raise a warning. RemoveAll keeps the element but drops its
            // children and attributes.
            if( xeNote != null && xeNote.ChildNodes.Count > 0 )
            {
                if( strMsg != "" ) strMsg += "\n";
                strMsg += Lang.GetResource( "frmExportDalvoTro7", "msgNotSupportNote" );
                xeNote.RemoveAll();             
            }

            XmlElement xeZoom = (XmlElement)pDocFsp.SelectSingleNode( "sydeto/project/zoom" );
            if( xeZoom != null && xeZoom.ChildNodes.Count > 0 )
            {
                if( strMsg != "" ) strMsg += "\n";
                strMsg += Lang.GetResource( "frmExportDalvoTro7", "msgNotSupportZoom" );
                xeZoom.RemoveAll();
            }

            XmlElement xeSubtitle = (XmlElement)pDocFsp.SelectSingleNode( "sydeto/project/subtitle" );
            if( xeSubtitle != null && xeSubtitle.ChildNodes.Count > 0 )
            {
                if( strMsg != "" ) strMsg += "\n";
                strMsg += Lang.GetResource( "frmExportDalvoTro7", "msgNotSupportSubtitle" );
                xeSubtitle.RemoveAll();
            }

            // All warnings appear in one message box, and the conversion continues afterwards.
            if( strMsg != "" )
                MessageBox.Show( pForm, strMsg );


            //Modify project.fsp
            string szVer = pDocFsp.DocumentElement.GetAttribute( "ver" );
            // Keeps every version part after the first and sets the first to 7, so "9.2.1" becomes
            // "7.2.1" and an empty or missing attribute becomes "7".
            String[] aryVer = szVer.Split( '.' );
            szVer = "7";
            for( int i = 1; i < aryVer.Length; ++i )
                szVer += "." + aryVer[i];

            pDocFsp.DocumentElement.SetAttribute( "ver", szVer);

            // If the photo file named in the configuration is absent, the extracted photo.gif is
            // renamed to that name.
            XmlElement xePsPhoto = (XmlElement)pDocFsp.DocumentElement.SelectSingleNode( "project/configure/photo" );
            string strPs = xePsPhoto.InnerText;
            if( !File.Exists( strDalvoTro7Folder + @"\" + strPs ) )
                Global.FsMoveFile( strDalvoTro7Folder + @"\photo.gif", strDalvoTro7Folder + @"\" + strPs, true );

            XmlElement xePsABCodec = (XmlElement)pDocFsp.DocumentElement.SelectSingleNode( "project/configure/profile/audio/codec" );
            xePsABCodec.InnerText = "OGG";
 
            // The edited project.fsp is saved before the downgrade starts.
            pDocFsp.Save( strDalvoTro7Folder + @"\project.fsp" );

            // Clears any earlier cancel request so that it does not abort this run.
            bCancel = false;
            nResult = E9DowngradeE7( Global.SingleProjectFile, strDalvoTro7Folder + @"\media.fs" );
            // The project length is the divisor for progress; for example, a status of 2500 with
            // length 10000 shows 25 and "25.00%".
            int nLen = FsApi.GetLength( Global.SingleProjectFile );
            // A downgrade that did not start is a failure, whatever the last status was.
            nResult = ( nResult > 0 ) ? GetConvertTime() : -2;
            // A non-negative status means the conversion is still running; any negative status
            // ends the loop and selects the outcome below.
            while( nResult >= 0 )
            {
                // The long cast keeps nResult * 100 from overflowing int on large positions.
                ProgressBar1.Value = ( int )( ( long )nResult * 100 / nLen );
                double dRatio = 100 * ( double )nResult / nLen;
                txtConvert.Text = strConvertDalvoTro7 + " ... " + dRatio.ToString( "00.00" ) + "%";
                // While bCancel is true, StopConvert is called on every pass, and the loop still
                // waits for the native side to report a negative status.
                if( bCancel )
                {
                    StopConvert();
                    txtConvert.Text = strConvertDalvoTro7 + " ... " + strCancel;
                }
                // Keeps the form responsive and lets the cancel handler run between polls.
                Application.DoEvents();			
                System.Threading.Thread.Sleep( 100 );
                nResult = GetConvertTime();
            }

            // -256 is checked first, so its message appears even after a cancel. Cancel is checked
            // before failure, so a cancelled run removes the folder without a failure message.
            if( nResult == -256 )
            {
                txtConvert.Text = strConvertDalvoTro7 + " ... " + Lang.GetResource( "frmExportDalvoTro7", "msg2GB" );
            }           
            else if( bCancel )
            {
                // Waits one second, then removes the whole output folder.
                System.Threading.Thread.Sleep( 1000 );
                Global.FsDeleteFolder( strDalvoTro7Folder );
            }
            else if( nResult != -1 )
            {
                txtConvert.Text = strConvertDalvoTro7 + " ... " + Lang.GetResource( "frmExportDalvoTro7", "msgFailed" );
            }
            else 
            {
                ProgressBar1.Value = 100;
                txtConvert.Text = strConvertDalvoTro7 + " ... 100.00%";
                string szThumbList = strDalvoTro7Folder + @"\thumbList.txt";
                Global.FsDeleteFile( szThumbList );
                using( StreamWriter sw = new StreamWriter( szThumbList, false, Encoding.Default ) )
                {
                    // Writes one line for each index entry whose Pos is above -1, in the system
                    // default encoding, to match the Ansi import.
                    foreach( FspIndex fIndex in Global.Fsp.IndexList )
                        if( fIndex.Pos > -1 )
                            sw.WriteLine( fIndex.Pos.ToString() );
                }

                // Requests 120x90 thumbnails into the "thumbnails" directory, then polls every 200
                // ms until ThumbTime returns -1.
                ThumbCreate2( strDalvoTro7Folder + @"\media.fs", szThumbList, "thumbnails", 120, 90 );
                int iRet = ThumbTime();
                while( iRet != -1 )
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep( 200 );
                    iRet = ThumbTime();
                }

                // The position list is removed once thumbnail creation has finished.
                Global.FsDeleteFile( szThumbList );

                return true;
            }

            // Reached after the size-limit status, a cancel or any other failure status.
            return false;
        }
    }
}
