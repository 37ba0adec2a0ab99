/*
 * Imports an audio or video file into an .fsa file through native calls and shows progress dialogs
 * while it runs. importAudioFile picks a free target name and decides from the extension (and, for
 * .wmv, from IsWmvConstFrmRate) whether TranscodeWithFFmpeg must first produce a temporary .wav.
 * It then starts the native import and polls its progress. Both stages disable the parent form and
 * pump messages with Application.DoEvents between 100 ms sleeps, so the UI keeps painting but the
 * parent takes no input. A return of 0 means no import took place.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;

namespace SydeTo
{
    /// <summary>
    /// Presents a raw window handle as an IWin32Window, so it can act as the owner in WinForms
    /// calls that take one.
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        public IntPtr Handle { get; private set; }
        public WindowWrapper(IntPtr hwnd)
        {
            this.Handle = hwnd;
        }
    }// WindowWrapper

    public static class CImportAudioToFsa
    {
        [DllImport("fsAdvEdit.dll", CharSet = CharSet.Unicode)]
        private static extern int IsWmvConstFrmRate(string strWmvFile);

        [DllImport("fsAdvEdit.dll", CharSet = CharSet.Unicode)]
        private static extern int fsaGetDuration(string strFsaFile);

        /// <summary>
        /// strDstFile is always overwritten with the chosen .fsa path, even when the import fails
        /// afterwards.
        /// </summary>
        public static int importAudioFile(string strSrcFile, ref string strDstFile, 
            string strTmpFolder = null, Form parent = null)
        {
            // new file name
            strDstFile = strTmpFolder + "\\" + Path.GetFileName(strSrcFile) + ".fsa";
            int nSameCount = 0;
            while (File.Exists(strDstFile))
            {
                // Example: for "song.mp3" the first name tried is "song.mp3.fsa", then
                // "song(0).mp3.fsa", then "song(1).mp3.fsa", and so on until a name is free.
                strDstFile = strTmpFolder + "\\" + 
                    Path.GetFileNameWithoutExtension(strSrcFile) + "(" + nSameCount.ToString() + ")" +
                    Path.GetExtension(strSrcFile) + ".fsa";
                ++nSameCount;
            }// while

            string strLower = Path.GetExtension(strSrcFile).ToLower();
            bool bNeedTranscode = false;
            // Only .wav, .wma and .wmv go straight to the native import; every other extension is
            // transcoded to .wav first.
            if (strLower != ".wmv" && strLower != ".wma" && strLower != ".wav")
            {
                bNeedTranscode = true;
            }// if
            else if (strLower == ".wmv")
            {
                // A result of 1 imports directly, 0 and -2 force transcoding, and -3 aborts with a
                // message. Any other value falls through and imports directly.
                switch (IsWmvConstFrmRate(strSrcFile))
                {
                    case 1:
                        break;
                    case -2:
                    case 0:
                        bNeedTranscode = true;
                        break;
                    case -3:
                        MessageBox.Show("Import failed! Path is not valid!");
                        return 0;
                }// switch
            }// else if

            // Stays equal to strSrcFile unless transcoding succeeds. That equality later decides
            // both the dialog title and whether a temporary file is deleted.
            string strInternalSrc = strSrcFile;

            if (bNeedTranscode)
            {
                bool bResult = TranscodeWithFFmpeg(strSrcFile, ref strInternalSrc, parent);
                if (!bResult)
                {
                    return 0;
                }// if
            }// if

            string strDialogTitle = Lang.GetResource("frmAdvEditor", "msgImportAudio", "Import Audio");
            string strStepNum = Lang.GetResource("frmAdvEditor", "msgStepNum", "Step %s");
            string strImportingStatus = Lang.GetResource("frmAdvEditor", "msgImporting", "Importing... (%s%)");
            bool bParentEnabledOri = true;
            if (parent != null)
            {
                bParentEnabledOri = parent.Enabled;
                // Disabled because DoEvents below also processes user input. The original Enabled
                // state is restored on both the failure and the success path.
                parent.Enabled = false;
            }// if
            frmProgress frm = null;
            // A transcoded source means this is the second of two steps, so the title shows "Step
            // 2/2" to follow the "1/2" shown during transcoding.
            if (strInternalSrc == strSrcFile)
            {
                frm = new frmProgress(strDialogTitle, strImportingStatus.Replace("%s", "0"));
            }// if
            else
            {
                frm = new frmProgress(strDialogTitle + " - " + strStepNum.Replace("%s", "2/2"),
                    strImportingStatus.Replace("%s", "0"));
            }// else
            // 1) import wmv / wave into fsa
            frm.Show(parent);
            Application.DoEvents();

            switch (Path.GetExtension(strInternalSrc).ToLower())
            {
                case ".wav":
                    // A transcoded source always has a .wav name, so it lands in this case.
                    FsApi.fsImportWave(strInternalSrc, strDstFile, 0);
                    break;
                case ".wmv":
                case ".wma":
                    FsApi.fsImportWmv(strInternalSrc, strDstFile, 1);
                    break;
            }// switch

            // 2) wait for import
            int nProgress = 0;
            while (nProgress < 100)
            {
                // A negative value is treated as failure, and the loop ends once the value reaches
                // 100.
                nProgress = FsApi.GetImportProgress();

                if (nProgress < 0)
                {
                    // update UI
                    if (parent != null)
                    {
                        parent.Enabled = bParentEnabledOri;
                    }// if
                    frm.Close();

                    // import failure
                    MessageBox.Show(Lang.GetResource("frmAdvEditor", "msgImportFailure", "Failed to import audio!"));
                    return 0;
                }// if

                // update UI
                frm.SetProgress(nProgress);
                frm.SetStatus(strImportingStatus.Replace("%s", nProgress.ToString()));
                Application.DoEvents();
                Thread.Sleep(100); // wait a while
            }// while

            // update UI
            if (parent != null)
            {
                parent.Enabled = bParentEnabledOri;
            }// if
            frm.Close();

            // delete transcode .wav depends
            if (strInternalSrc != strSrcFile)
            {
                if (File.Exists(strInternalSrc))
                {
                    // Only the temporary .wav made by TranscodeWithFFmpeg is deleted; the caller's
                    // source file is left alone.
                    Global.FsDeleteFile(strInternalSrc);
                }// if
            }// if

            // report duartion
            return fsaGetDuration(strDstFile);
        }// importAudioFile()

        /// <summary>
        /// On success, strDstFile holds the path of a new .wav under the Temp directory, which the
        /// caller later deletes.
        /// </summary>
        private static bool TranscodeWithFFmpeg(string strSrcFile, ref string strDstFile, Form parent)
        {
            Cursor curCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;


            // new file name
            do
            {
                // The random name is regenerated until no file with that name exists.
                strDstFile = Environment.GetEnvironmentVariable("Temp") + "\\" +
                    "_fs_" + Path.GetRandomFileName() + ".wav";
            } while (File.Exists(strDstFile));

            // UI
            string strDialogTitle = Lang.GetResource("frmAdvEditor", "msgImportAudio", "Import Audio");
            string strStepNum = Lang.GetResource("frmAdvEditor", "msgStepNum", "Step %s");
            string strTranscodingStatus = Lang.GetResource("frmAdvEditor", "msgTranscoding", "Transcoding... (%s%)");
            bool bParentEnabledOri = true;
            if (parent != null)
            {
                bParentEnabledOri = parent.Enabled;
                parent.Enabled = false;
            }// if
            frmProgress frmImport = new frmProgress(strDialogTitle + " - " + strStepNum.Replace("%s", "1/2"),
                strTranscodingStatus.Replace("%s", "0"));
            frmImport.Show(parent);
            Application.DoEvents();

            // start the decoder
            CFFmpegAudioDecoder ffmpegDecoder = new CFFmpegAudioDecoder();
            ffmpegDecoder.Start(strSrcFile, strDstFile);
            int nProgress = 0;
            while (nProgress < 100)
            {
                nProgress = ffmpegDecoder.GetProgress();

                if (nProgress < 0)
                {
                    // A negative progress only stops the polling. Success is judged afterwards
                    // solely by whether the output file exists.
                    break;
                }// if

                // update UI
                frmImport.SetProgress(nProgress);
                frmImport.SetStatus(strTranscodingStatus.Replace("%s", nProgress.ToString()));
                Application.DoEvents();
                Thread.Sleep(100); // wait a while
            }// while

            // wait in transcode
            Application.DoEvents();
            // This fixed pause blocks the UI thread for 1.5 seconds before the output file is
            // checked.
            Thread.Sleep(1500); // wait 1500 ms

            // update UI
            if (parent != null)
            {
                parent.Enabled = bParentEnabledOri;
            }// if
            frmImport.Close();

            if (!File.Exists(strDstFile))
            {
                // The wait cursor is restored on both the failure and the success path.
                Cursor.Current = curCursor;

                MessageBox.Show(Lang.GetResource("frmAdvEditor", "msgTranscodeFailure", "Failed to import audio because of transcoding error!"));
                return false;
            }// if

            Cursor.Current = curCursor;
            return true;
        }// TranscodeWithFFmpeg()
    }// class CImportAudioToFsa
}
