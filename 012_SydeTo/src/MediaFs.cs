/*
 * Static helpers that read keyframe positions from a single project file, repair that project's
 * index list and duration against the file, and check its file format version. The keyframe
 * readers have FsApi.ListIndex write one position per line into a temporary text file in the
 * project folder, read it back, and then delete it. FixProjectFile uses GetKeyframeIndex and
 * IsKeyframe to drop index entries that no longer land on a keyframe, then syncs screen size and
 * duration, and saves through Global.FspSaveInSingleProj. User feedback goes through MessageBox
 * with text from Lang resources.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace SydeTo
{
    //------------------------------
    // Class MediaFs
    //------------------------------
    /// <summary>
    /// This class is a project file system.
    /// </summary>
    public class MediaFs
    {
        public const int FORMAT_EMPTY_MAJOR_VERSION = 127;
        public const int FORMAT_EMPTY_MINOR_VERSION = 255;

        ///<summary>
        /// Index start from 0
        ///</summary>
        public static int GetLastKeyframePos(string singleProjFile, string projFolder)
        {
            // Returns -1 both for a missing file and for an empty project, so callers can't tell
            // the two cases apart.
            if (File.Exists(singleProjFile) == false)
            {
                return -1;
            }

            if (FsApi.IsEmptyProject(singleProjFile) != 0)    //empty project
            {
                return -1;
            }

            //重複之檔名處理
            string tempIndexFile = projFolder + "\\media.txt";
            // Picks a file name not already in use: media.txt first, then media(0).txt,
            // media(1).txt and so on, so existing files in the folder are never overwritten.
            int count = 0;
            while(File.Exists(tempIndexFile) == true)
            {
                tempIndexFile = projFolder + "\\media(" + count.ToString() + ").txt";
                count++;
            }

            //secure to gets lastpos
            FsApi.ListIndex(tempIndexFile, singleProjFile);
            StreamReader sr = new StreamReader(tempIndexFile);

            // Only the last line survives the loop, so the result is the final listed position, or
            // 0 if the list file has no lines.
            int currPos = 0;
            while (!sr.EndOfStream)
            {
                currPos = Convert.ToInt32(sr.ReadLine());
            }
            sr.Close();
            // A failed delete is ignored, so the temporary list file can stay in the project
            // folder.
            try
            {
                File.Delete(tempIndexFile);
            }
            catch
            {
                ; //can't delete, jsut leave it.
            }

            return currPos;
        }

        public static List<int> GetKeyframeIndex(string singleProjFile, string projFolder)
        {
            List<int> indexes = new List<int>();

            if (File.Exists(singleProjFile) == false)
            {
                return indexes;
            }

            if (FsApi.IsEmptyProject(singleProjFile) != 0)    //empty project
            {
                return indexes;
            }

            //重複之檔名處理
            string tempIndexFile = projFolder + "\\media.txt";
            int count = 0;
            while (File.Exists(tempIndexFile) == true)
            {
                tempIndexFile = projFolder + "\\media(" + count.ToString() + ").txt";
                count++;
            }

            //secure to gets lastpos
            FsApi.ListIndex(tempIndexFile, singleProjFile);
            StreamReader sr = new StreamReader(tempIndexFile);

            // Unlike GetLastKeyframePos, lines that don't parse as integers are skipped here
            // rather than converted.
            int currPos = 0;
            while (!sr.EndOfStream)
            {
                currPos = 0;
                if(Int32.TryParse(sr.ReadLine(), out currPos))
                {
                    indexes.Add(currPos);
                }
            }
            sr.Close();
            try
            {
                File.Delete(tempIndexFile);
            }
            catch
            {
                ; //can't delete, jsut leave it.
            }

            return indexes;
        }

        /// <summary>
        /// Plain linear search through the list; returns true if pos occurs anywhere in it.
        /// </summary>
        public static bool IsKeyframe(int pos, List<int> keyframeIndex)
        {
            if (keyframeIndex.IndexOf(pos) == -1)
            {
                return false;
            }

            return true;
        }

        public enum FixMessageType
        {
            NORMAL = 0,
            ONLY_INDEX,
            DELETE_CONTENT
        }

        /// <summary>
        /// Returns false when the user declines the duration repair, when the project can't be
        /// verified, or when an exception is caught; returns true otherwise, including when nothing
        /// needed fixing.
        /// </summary>
        public static bool FixProjectFile(ProjectFsp fsp, FixMessageType fmtFixMessageType = FixMessageType.NORMAL)
        {
            try
            {
                string tempPath = Path.GetDirectoryName(fsp.FileName);

                //if index is empty, add an index for usage
                bool bInsertIndex = false;
                // An index list with entries needs the new entry only when its first entry whose
                // Pos isn't -1 has a Pos other than 0. Positions -1, 120, 300 get the new entry;
                // -1, 0, 50 do not; a list of only -1 entries doesn't either.
                if (fsp.IndexList.Count == 0)
                {
                    bInsertIndex = true;
                }
                else
                {
                    for (int i = 0; i < fsp.IndexList.Count; i++)
                    {
                        if (fsp.IndexList[i].Pos != -1)
                        {
                            if (fsp.IndexList[i].Pos != 0)
                            {
                                bInsertIndex = true;
                            }
                            break;
                        }
                    }
                }

                if (bInsertIndex == true)
                {
                    FspIndex newIndex = new FspIndex("----", 0, DateTime.Now.ToString(), "", "");
                    fsp.IndexList.Insert(0, newIndex);
                }

                //检查是否尚存 非keyframe 情形
                List<int> keyframeIndex = GetKeyframeIndex(Global.SingleProjectFile, tempPath);
                bool bChanged = false;
                string deletedIndexes = "";
                // Walking backward keeps RemoveAt from shifting entries that haven't been checked
                // yet. Prepending each line makes the message list slides in ascending order. The
                // slide numbers count the entry inserted above.
                for (int i = fsp.IndexList.Count - 1; i >= 0; i--)
                {
                    if (fsp.IndexList[i].Pos != -1)
                    {
                        if (IsKeyframe(fsp.IndexList[i].Pos, keyframeIndex) == false)
                        {
                            bChanged = true;
                            string title = fsp.IndexList[i].Title;
                            // A 60-character title becomes its first 50 characters followed by
                            // "...".
                            if (title.Length > 50)
                            {
                                title = title.Substring(0, 50) + "...";
                            }
                            deletedIndexes = "Slide " + i.ToString() + " : \"" + title + "\"\n" + deletedIndexes;
                            fsp.IndexList.RemoveAt(i);
                        }
                    }
                }

                if (bChanged == true && fmtFixMessageType == FixMessageType.NORMAL)
                {
                    deletedIndexes = Lang.GetResource("frmCommon", "msgFspIndexErr", "") + "\n" + deletedIndexes;
                    MessageBox.Show(deletedIndexes, Global.MsgTitle);
                }

                if (bChanged == true || bInsertIndex == true)
                {
                    try
                    {
                        // The current file is copied to project.fsp.__ in the same folder before
                        // saving. A failure in either the copy or the save is swallowed and the
                        // repair continues.
                        File.Copy(fsp.FileName, tempPath + "\\project.fsp.__", true);
                        Global.FspSaveInSingleProj();
                    }
                    catch
                    {
                        ;   //project may be opened, it can not save for now.
                    }
                }

                //Check is same with project file length
                if (File.Exists(Global.SingleProjectFile) == false || FsApi.IsEmptyProject(Global.SingleProjectFile) != 0)
                {
                    return true;
                }

                // An empty MaxScreenSize is filled from the file header as width x height, for
                // example "1024x768", and saved right away.
                if (fsp.MaxScreenSize == "")
                {
                    int maxWidth = 0, maxHeight = 0;
                    FsApi.GetFileHeaderDim(Global.SingleProjectFile, ref maxWidth, ref maxHeight);
                    fsp.MaxScreenSize = maxWidth.ToString() + "x" + maxHeight.ToString();
                    Global.FspSaveInSingleProj();
                }


                int length = FsApi.GetLength(Global.SingleProjectFile);
                if (fsp.Duration != length)
                {
                    if (fmtFixMessageType == FixMessageType.NORMAL)
                    {
                        if (MessageBox.Show(Lang.GetResource("frmCommon", "msgFspDurationErr", ""), Global.MsgTitle, MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            return false;
                        }
                    }

                    // Reached after the user agrees, or straight away for ONLY_INDEX and
                    // DELETE_CONTENT, which never ask.
                    if (Global.VerifyFile(Global.SingleProjectFile, true) == false)
                    {
                        return false;   //can't open fsp
                    }

                    // The list can be empty here because the keyframe check above may have removed
                    // every entry.
                    if (fsp.IndexList.Count == 0)
                    {
                        FspIndex newIndex = new FspIndex("----", 0, DateTime.Now.ToString(), "", "");
                        fsp.IndexList.Insert(0, newIndex);
                    }

                    fsp.Duration = length;
                    Global.FspSaveInSingleProj();

                    switch (fmtFixMessageType)
                    {
                        case FixMessageType.ONLY_INDEX:
                            MessageBox.Show(Lang.GetResource("frmCommon", "msgFixOnlyIndex", ""), Global.MsgTitle);
                            break;
                        case FixMessageType.DELETE_CONTENT:
                            MessageBox.Show(Lang.GetResource("frmCommon", "msgFixDeleteContent", "").Replace("%s", FsTime.GetString(fsp.Duration, "sec", false, false)), Global.MsgTitle);
                            break;
                        case FixMessageType.NORMAL:
                            MessageBox.Show(Lang.GetResource("frmCommon", "msgRepairSucceed", ""), Global.MsgTitle);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Lang.GetResource("frmCommon", "msgFixProjErr", "") + " (" + ex.Message + ")", Global.MsgTitle);
                return false;
            }

            return true;
        }

        public static bool IsFsFmtCompatible(string fsPath)
        {
            try
            {
                /**
                 * FileFormatVersion = FSFILEINFO.FileFormatVersion
                 * FSFILEINFO.FileFormatVersion = BYTE *2^8 + BYTE
                 * high byte : major version
                 * low byte : minor version
                 **/
                int version = FsApi.GetFileFormatVersion(fsPath);

                // The code treats -1 as a file that couldn't be read and reports it as locked.
                if (version == -1)
                {
                    MessageBox.Show(Lang.GetResource("frmCommon", "msgFileLocked", ""), Global.MsgTitle);
                    return false;
                }

                // The version packs major in the high byte and minor in the low byte. For example,
                // 2304 = 9*256 + 0 gives 9.0, which is accepted, and 3587 = 14*256 + 3 gives 14.3,
                // which is rejected as too new.
                int majorVersion = version / 256;
                int minorVersion = version % 256;
                if (majorVersion == 9 && minorVersion <= 0)
                {
                    return true;
                }

                // The minor part of a non-negative version is at most 255, so any version with
                // major 127 passes this test.
                if (majorVersion == FORMAT_EMPTY_MAJOR_VERSION && minorVersion <= FORMAT_EMPTY_MINOR_VERSION)
                {
                    //empty file
                    return true;
                }

                if (majorVersion >= 14)
                {
                    MessageBox.Show(Lang.GetResource("frmCommon", "msgVerifyProjectErr", "Verify project error!"), Global.MsgTitle);         //too new to work normally
                    return false;
                }

                // Every other version, such as 8.x, 9.1 or 13.x, is reported as incompatible, with
                // %s replaced by the version text.
                string ver = majorVersion.ToString() + "." + minorVersion.ToString();

                string msg = Lang.GetResource("frmCommon", "msgIncompatibleFsFmtVer", "Incompatible file format version (%s)! Please upgrade your %p.");
                msg = msg.Replace("%s", ver);

                MessageBox.Show(msg, Global.MsgTitle);
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "IsFsFmtCompatible");
                return false;   //can't open fsp
            }
        }
    }
}
