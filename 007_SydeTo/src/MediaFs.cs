using System;
using System.Collections.Generic;
using System.Data;
using System.Management;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace SydeTo
{
    public class MediaFs
    {

        /// <summary>
        /// Version pair accepted for an empty project; since minor is fmtVer % 0x100, the 0xFF
        /// limit admits every minor under major 0x7F for a non-negative fmtVer.
        /// </summary>
        public const int FORMAT_EMPTY_MAJOR_VERSION = 0x7F;
        public const int FORMAT_EMPTY_MINOR_VERSION = 0xFF;

        /// <summary>
        /// Returns the last integer listed, 0 for an index with no lines, or -1 when the project
        /// file is missing or FsApi.IsEmptyProject returns non-zero. Convert.ToInt32 throws on a
        /// line that is not an integer, whereas GetKeyframeIndex skips such lines.
        /// </summary>
        public static int GetLastKeyframePos(string singleProjFile, string projFolder)
        {
            if (!File.Exists(singleProjFile) || FsApi.IsEmptyProject(singleProjFile) != 0)
                return -1;

            string strIdxFile = projFolder + "\\media.txt";
            int iFileTail = 0;
            // Probes for a free name so no existing file is overwritten: if media.txt and
            // media(0).txt exist, the loop tries media(0).txt, then media(1).txt, and stops there.
            while (File.Exists(strIdxFile))
            {
                strIdxFile = projFolder + "\\media(" + iFileTail.ToString() + ").txt";
                iFileTail++;
            }
            // The loop below reads strIdxFile one integer per line, so ListIndex must leave it in
            // that form.
            FsApi.ListIndex(strIdxFile, singleProjFile);

            StreamReader sr = new StreamReader(strIdxFile);
            int iLastKeyFramePos = 0;
            while (!sr.EndOfStream)
            {
                iLastKeyFramePos = Convert.ToInt32(sr.ReadLine());
            }
            sr.Close();

            // Deleting the temporary file is best effort; a failed delete is ignored.
            try { File.Delete(strIdxFile); }
            catch { }

            return iLastKeyFramePos;
        }

        /// <summary>
        /// Same steps as GetLastKeyframePos, but keeps every line that parses as an integer, in
        /// file order; a missing or empty project gives an empty list.
        /// </summary>
        public static List<int> GetKeyframeIndex(string singleProjFile, string projFolder)
        {
            List<int> keyframeIndex = new List<int>();
            if (!File.Exists(singleProjFile) || FsApi.IsEmptyProject(singleProjFile) != 0)
                return keyframeIndex;

            string strIdxFile = projFolder + "\\media.txt";
            int iFileTail = 0;
            while (File.Exists(strIdxFile))
            {
                strIdxFile = projFolder + "\\media(" + iFileTail.ToString() + ").txt";
                iFileTail++;
            }
            
            FsApi.ListIndex(strIdxFile, singleProjFile);

            StreamReader sr = new StreamReader(strIdxFile);
            while (!sr.EndOfStream)
            {
                int value = 0;
                if (int.TryParse(sr.ReadLine(), out value))
                {
                    keyframeIndex.Add(value);
                }
            }
            sr.Close();

            try { File.Delete(strIdxFile); }
            catch { }

            return keyframeIndex;
        }
        
        public static bool IsKeyframe(int pos, List<int> keyframeIndex)
        {
            if(keyframeIndex.IndexOf(pos) == -1)
                return false;
            
            return true;
        }
        
        /// <summary>
        /// Returns false when the user declines the duration repair, Global.VerifyFile fails, or an
        /// exception occurs, which is shown in a message box instead of thrown. Keyframes come from
        /// Global.SingleProjectFile, while the backup copies fsp.FileName.
        /// </summary>
        public static bool FixProjectFile(ProjectFsp fsp, FixMessageType fmtFixMessageType = FixMessageType.NORMAL)
        {
            try
            {
                string projFolder = Path.GetDirectoryName(fsp.FileName);
                bool isFspIndexErr = (fsp.IndexList.Count == 0);
                // The first entry whose Pos is not -1 must be at 0: Pos values -1, 0, 30 pass,
                // while -1, 30, 60 or an empty list get a placeholder titled ---- inserted at the
                // front.
                for (int i = 0; i < fsp.IndexList.Count; i++)
                {
                    if (fsp.IndexList[i].Pos != -1)
                    {
                        if (fsp.IndexList[i].Pos == 0)
                            break;
                        else
                        {
                            isFspIndexErr = true;
                            break;
                        }
                    }
                }
                if (isFspIndexErr)
                {
                    FspIndex fspIndex = new FspIndex("----", 0, System.DateTime.Now.ToString(), "", "");
                    fsp.IndexList.Insert(0, fspIndex);
                }

                /*----------------- Restructure time of fsp.IndexList --------------------*/
                List<int> keyframeIdx = GetKeyframeIndex(Global.SingleProjectFile, projFolder);

                bool foundNotKeyframe = false;
                string fixIdxMsg = "";
                // Walks backwards so RemoveAt only shifts entries already visited; prepending each
                // removed slide makes the report list them in ascending order, with the index each
                // had before removal.
                for (int i = fsp.IndexList.Count - 1; i >= 0; i--)
                {
                    if (fsp.IndexList[i].Pos == -1)
                    {
                        // the media's slide is always index(-1)
                        continue;
                    }

                    if (IsKeyframe(fsp.IndexList[i].Pos, keyframeIdx))
                    {
                        continue;
                    }

                    // delete not keyframe index
                    foundNotKeyframe = true;

                    string title = fsp.IndexList[i].Title;
                    if (title.Length > 50)
                        title = title.Substring(0, 50) + "...";

                    fixIdxMsg = "Slide " + i.ToString() + " : \"" + title + "\"\n" + fixIdxMsg;
                    fsp.IndexList.RemoveAt(i);
                }

                // Slides are removed in every mode; only NORMAL shows the list of them.
                if (foundNotKeyframe && fmtFixMessageType == FixMessageType.NORMAL)
                {
                    fixIdxMsg = Lang.GetResource("frmCommon", "msgFspIndexErr", "") + "\n" + fixIdxMsg;
                    MessageBox.Show(fixIdxMsg, Global.MsgTitle);
                }

                if (foundNotKeyframe || isFspIndexErr)
                {
                    /* backup current project file without fsp */
                    try
                    {
                        // Overwrites any earlier project.fsp.__ backup; if the copy throws, the
                        // save in this try is skipped too and the repair goes on.
                        File.Copy(fsp.FileName, projFolder + "\\project.fsp.__", true);
                        Global.FspSaveInSingleProj();
                    }
                    catch { }
                }
                /*----------------- Restructure time of fsp.IndexList --------------------*/

                if (File.Exists(Global.SingleProjectFile) && FsApi.IsEmptyProject(Global.SingleProjectFile) == 0)
                {
                    /* Check format of .fs that is compatible */
                    if (fsp.MaxScreenSize == "") // means it's old version
                    {
                        // Filled from the media file header, e.g. width 1024 and height 768 give
                        // "1024x768".
                        int w = 0, h = 0;
                        FsApi.GetFileHeaderDim(Global.SingleProjectFile, ref w, ref h);
                        fsp.MaxScreenSize = w.ToString() + "x" + h.ToString();
                        Global.FspSaveInSingleProj();
                    }

                    int iFsDur = FsApi.GetLength(Global.SingleProjectFile);
                    if (fsp.Duration != iFsDur)
                    {
                        if (fmtFixMessageType == FixMessageType.NORMAL)
                        {
                            // [%] 0:10:25\n\nDo you wish to proceed the repair?
                            if (MessageBox.Show(Lang.GetResource("frmCommon", "msgFspDurationErr", ""),
                                Global.MsgTitle, MessageBoxButtons.YesNo) == DialogResult.No)
                            {
                                // Declining returns false, though index and screen size fixes
                                // above may already be saved.
                                return false;
                            }
                        }

                        if (!Global.VerifyFile(Global.SingleProjectFile, true))
                            return false;

                        if (fsp.IndexList.Count == 0)
                        {
                            FspIndex fspIndex = new FspIndex("----", 0, System.DateTime.Now.ToString(), "", "");
                            fsp.IndexList.Insert(0, fspIndex);
                        }
                        fsp.Duration = iFsDur;

                        Global.FspSaveInSingleProj();

                        // DELETE_CONTENT puts the new duration, formatted by FsTime.GetString, in
                        // place of %s.
                        switch (fmtFixMessageType)
                        {
                            case FixMessageType.ONLY_INDEX:
                                // The duration of media.fs not match with project file. The program will recover only indexes.
                                MessageBox.Show(Lang.GetResource("frmCommon", "msgFixOnlyIndex", ""), Global.MsgTitle);
                                break;
                            case FixMessageType.DELETE_CONTENT:
                                // "The duration of media.fs not match with project file. The program will recover the project to "+ [%] +".
                                MessageBox.Show(Lang.GetResource("frmCommon", "msgFixDeleteContent", "").Replace("%s",
                                    FsTime.GetString(fsp.Duration, "sec", false, false)), Global.MsgTitle);
                                break;
                            default: // NORMAL
                                // repair project succeed
                                MessageBox.Show(Lang.GetResource("frmCommon", "msgRepairSucceed", ""), Global.MsgTitle);
                                break;
                        }
                    }
                }
                
                return true;
            }
            catch (Exception ex)
            {
                /* Fail to repair project file !*/
                MessageBox.Show(Lang.GetResource("frmCommon", "msgFixProjErr", "") + " (" + ex.Message + ")", Global.MsgTitle);
                return false;
            }
        }

        /// <summary>
        /// NORMAL shows the dropped-slide list and asks before fixing the duration; the other two
        /// skip both and differ only in the message shown after the duration is fixed.
        /// </summary>
        public enum FixMessageType
        {
            NORMAL,
            ONLY_INDEX,
            DELETE_CONTENT
        }

        /// <summary>
        /// True only for major 0x09 with minor 0 or for the empty-project major; -1 from
        /// FsApi.GetFileFormatVersion is reported as a locked file, and every false comes with a
        /// message box.
        /// </summary>
        public static bool IsFsFmtCompatible(string fsPath)
        {
            try
            {
                int fmtVer = FsApi.GetFileFormatVersion(fsPath);
                if (fmtVer == -1)
                {
                    // File Locked!
                    MessageBox.Show(Lang.GetResource("frmCommon", "msgFileLocked", ""), Global.MsgTitle);
                    return false;
                }

                // High byte is major, low byte minor: 0x0900 gives 9.0 and is accepted, 0x0A03 is
                // reported as "10.3", and majors from 0x0e up get the verify error instead.
                int major = fmtVer / 0x100;
                int minor = fmtVer % 0x100;

                if (major == 0x09 && minor <= 0x00)
                    return true;
                if (major == FORMAT_EMPTY_MAJOR_VERSION && minor <= FORMAT_EMPTY_MINOR_VERSION) // For Empty Project Format
                    return true;
                if (major >= 0x0e)
                {
                    // Verify project error!
                    MessageBox.Show(Lang.GetResource("frmCommon", "msgVerifyProjectErr", "Verify project error!"), Global.MsgTitle);
                    return false;
                }

                // Incompatible file format version.
                string strVer = major.ToString() + "." + minor.ToString();
                string msg = Lang.GetResource("frmCommon", "msgIncompatibleFsFmtVer", "Incompatible file format version (%s)! Please upgrade your %p.");
                msg = msg.Replace("%s", strVer);
                MessageBox.Show(msg, Global.MsgTitle);
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "IsFsFmtCompatible");
                return false;
            }
        }
    }
}
