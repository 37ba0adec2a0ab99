/*
 * Edits a recorded project's audio one slide at a time. Each slide, a row of m_List, gets two wave
 * tracks: track 0 holds the slide's own audio as movable segments, and track 1 holds imported or
 * newly recorded clips. Edits go through the public Insert/Remove/Split/Merge/Move/VolAdjust
 * methods, which record into m_History. Each seek through fsSeekTo calls SetPlayList, which
 * flattens both tracks into frame and audio segment buffers for the fsPlayer control, so playback
 * follows the current edit. Times are milliseconds on a 64 ms grid (one wave sample per 64 ms),
 * and a per-slide zoom ratio turns them into pixels inside a 16383-pixel scrolling container.
 * Saving rebuilds the play list, renders it natively, remaps interaction items, notes, zooms and
 * quizzes to the new timeline, then swaps the media file and project.fsp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using AxPLAYERLib;
using System.Runtime.InteropServices;
using System.Text;
using System.Management;
using System.IO;
using System.Xml;
using NoteEditEngine.Notes;
using NoteEditEngine;
using SydeTo;

namespace AdvEditor
{
    public partial class frmAdvEditor : Form
    {
        /// <summary>
        /// Pixel cap for the scrolling canvas. initLayout gives panelContainer, the ruler and both
        /// track panels this width, and segment dragging, zoom-in and recording all measure against
        /// it.
        /// </summary>
        private const int MAX_PICBOX_WIDTH = 16383;
        /// <summary>
        /// Index 0 is panelTrack1, which holds the slide's own audio; index 1 is panelTrack2, which
        /// holds imported or recorded clips.
        /// </summary>
        private const int TRACK_NUM = 2;
        private int m_nActionID;

        /// <summary>
        /// Native sampler that fills samples with nSampleNum values for nStartTime..nEndTime of
        /// strFs. GetWaveSamples starts it and then polls fsGetWaveSamplingProgress until that
        /// reports 100 or a negative value.
        /// </summary>
        [DllImport("fsAdvEdit.dll", CharSet = CharSet.Unicode)]
        private static extern int fsWaveSampling(String strFs, Int16[] samples, int nStartTime, int nEndTime, int nSampleNum, int bIsFs);
        [DllImport("fsAdvEdit.dll")]
        private static extern int fsGetWaveSamplingProgress();
        /// <summary>
        /// Duration of an .fsa file in ms. ExecStopRecord treats 0 as an empty recording and
        /// imports nothing.
        /// </summary>
        [DllImport("fsAdvEdit.dll", CharSet = CharSet.Unicode)]
        private static extern int fsaGetDuration(String strFsaFile);
        /// <summary>
        /// cmdRecAudio calls this with the target .fsa path and the project's audio bitrate just
        /// before the recording dialog opens. ExecStopRecord calls CloseAudioDevice afterwards.
        /// </summary>
        [DllImport("fsLib.dll", CharSet = CharSet.Unicode)]
        private static extern int CheckAudioDevice(String lpBuffer, String strOutfile, int nBitrate);
        [DllImport("fsLib.dll")]
        private static extern int CloseAudioDevice();

        /// <summary>
        /// The designer only builds controls here. Tracks, temp folders and the project itself are
        /// prepared in frmAdvEditor_Load and in the single tmrLayout tick.
        /// </summary>
        public frmAdvEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set by fsSeekTo and cleared by fsPlayer_OnSeekFinish. Many handlers return early while
        /// it is true. cmdRecAudio and ForceClose wait on it in a sleep-and-DoEvents loop.
        /// </summary>
        public bool m_bSeeking;
        private bool m_bInit;
        /// <summary>
        /// Set while closing, so that a save started from FormClosing does not reload the current
        /// slide afterwards.
        /// </summary>
        private bool m_bUnloading;
        /// <summary>
        /// True from opening the recording device until ExecStopRecord. While it is true,
        /// SetHScrWave sizes the scroll range to the whole canvas and tmrFrame_Tick leaves the time
        /// label alone.
        /// </summary>
        private bool m_bAudioRecording;
        /// <summary>
        /// While true, the play list built by the next seek gives every audio piece volume 0. Only
        /// cmdRecAudio sets it, around its first seek.
        /// </summary>
        private bool m_bMute;
        /// <summary>
        /// Tells fsPlayer_OnSeekFinish to press Play once the pending seek completes. It is set
        /// when a seek interrupts playback and when auto-continue moves to the next slide.
        /// </summary>
        private bool m_bAutoPlay;
        /// <summary>
        /// Blocks re-entry into undo, redo and the Ctrl+Z/Ctrl+Y shortcuts while a history step is
        /// being replayed.
        /// </summary>
        private bool m_bDoing;
        /// <summary>
        /// True while the left button drags the gray line on the ruler. The lineRed handlers
        /// forward move and up events to the ruler only while it is set.
        /// </summary>
        private bool m_bDragLine;
        /// <summary>
        /// Read from the project at load. When true, track-0 segments cannot be moved or removed.
        /// </summary>
        private bool m_bVideoExists;

        /// <summary>
        /// Volume given to the whole-slide pieces that SetPlayList emits for slides whose wave has
        /// not been loaded.
        /// </summary>
        private int m_nVolPercent = 100;
        /// <summary>
        /// Volume picked in the frmSetVol dialog, stored by frmSetVol_OnSetVol and read by
        /// mnuSetVol_Click.
        /// </summary>
        private int m_nVolDialogReturn;
        /// <summary>
        /// Length in ms of the current slide on the edited timeline. It is the denominator for the
        /// progress bar fraction and the right half of the time label.
        /// </summary>
        private int m_nSlideLen;
        /// <summary>
        /// Read from the project file at load. If it is 1, the tag is written back with SetFreeTag
        /// after a save replaces the file.
        /// </summary>
        private int m_nFreeTag;
        /// <summary>
        /// Timeline position (ms, 64-aligned) where the current recording will be inserted.
        /// ImportFsaFile takes it by ref and may move it.
        /// </summary>
        public int m_nStartRecAudioPos;
        /// <summary>
        /// Scroll value from before recording, restored once the recording has been imported.
        /// </summary>
        private int m_nStartRecHScrValue;

        /// <summary>
        /// Localized captions that cmdPlay switches between in ExecPlay and ExecStop.
        /// </summary>
        private String m_strPlay = "";
        private String m_strPause = "";
        /// <summary>
        /// Per-session folder under %Temp% with a random name. It holds PlayList.txt, recordings,
        /// the rendered media.fs and the audio subfolder, and is deleted on close.
        /// </summary>
        private String m_strAdvTmpFolder;
        private String m_strImportTmpFolder;

        /// <summary>
        /// Project description loaded from project.fsp. Its IndexList supplies slide titles and
        /// positions and is rewritten on save.
        /// </summary>
        private ProjectFsp m_fsp1 = new ProjectFsp();
        /// <summary>
        /// Slide list shown in m_ListView. Its positions locate each slide inside the project media
        /// file, so they serve as source positions; m_SlideList holds the edited timeline instead.
        /// </summary>
        private CGrid m_List = new CGrid();
        /// <summary>
        /// Interaction items loaded from inteIndex.txt. SaveInteIndex remaps them onto the new
        /// timeline when saving.
        /// </summary>
        private CInteList m_InteList = new CInteList();
        /// <summary>
        /// Edited timeline: start, end and length of each slide in ms. UpdateSlideLen changes it
        /// and InitSlideList rebuilds it from m_List.
        /// </summary>
        private CSlideList m_SlideList = new CSlideList();
        /// <summary>
        /// Undo/redo record. StartGroup/EndGroup bundle several actions into one step, and CanUndo
        /// also decides whether Save is enabled.
        /// </summary>
        private CHistory m_History = new CHistory();
        /// <summary>
        /// Source media files. Entry 0 is the project file; SetPlayList writes file index i+1 for
        /// entry i and converts back with -1 when building audio pieces.
        /// </summary>
        private List<String> m_listSrcFiles = new List<String>();
        /// <summary>
        /// One flag per slide telling whether its wave is loaded into track 0. SetPlayList plays
        /// unloaded slides straight from the project file.
        /// </summary>
        private List<Boolean> m_listHasInitSlides = new List<Boolean>();
        /// <summary>
        /// One power-of-two zoom-out ratio per slide, in samples per pixel. 1 is the closest zoom.
        /// </summary>
        private List<int> m_listSlideZoomOutRations = new List<int>();
        private CWaveTrack[] m_WaveTrack = new CWaveTrack[TRACK_NUM];
        private Panel[] m_TrackHeader = new Panel[TRACK_NUM];
        private Panel[] m_TrackBody = new Panel[TRACK_NUM];
        /// <summary>
        /// Map from the edited timeline to source positions, rebuilt by SetPlayList and read by the
        /// save-time remapping helpers.
        /// </summary>
        private CFrameSegList m_frameSegList = new CFrameSegList();
        /// <summary>
        /// Set-position window opened from the time label. It is closed whenever the slide or its
        /// length changes, because its limits would then be stale.
        /// </summary>
        private frmSetPos m_frmSetPos;

        private void cmdImportAudio_Click(object sender, EventArgs e)
        {
            // Pause first. Pressing Play while playing pauses through ExecPlay.
            if (fsPlayer.PlayState == 1)
            {
                cmdPlay.PerformClick();
            }
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Media files (*.asf;*.avi;*.mpg;*.wmv;*.mp3;*.wav;*.wma)|*.asf;*.avi;*.mpg;*.wmv;*.mp3;*.wav;*.wma";
            dlg.Title = "Select an audio/video file";
            dlg.Multiselect = false;
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            String strDstFsa = "";
            // Converts the chosen file into an .fsa in the temp folder. The return value is used
            // as the clip's duration in ms, and 0 ends the import.
            int nResult = CImportAudioToFsa.importAudioFile(dlg.FileName, ref strDstFsa, m_strAdvTmpFolder, this);
            if (nResult == 0)
            {
                return;
            }
            int nPos = fsPlayer.GetPos();
            // Snap to the 64 ms sample grid; for example 12345 becomes 12288.
            nPos -= nPos % 64;
            // nPos is passed by ref because the clip may be moved past an overlapped track-2
            // segment. The seek below uses the adjusted value.
            ImportFsaFile(strDstFsa, ref nPos, nResult);

            // Seek to the insertion point relative to the slide start. The seek rebuilds the play
            // list so the new clip is heard.
            SeekOnMouseUp(nPos - m_SlideList.GetPos(m_List.m_nCurrIndex));
            // Select track 2 so the clip under the pointer is highlighted.
            panelTrackHeader_Click(panelTrackHeader2, new EventArgs());
        }

        /// <summary>
        /// FS_FrameSegment and FS_AudioSegment arrays packed by SetPlayList. They stay in fields
        /// because DoFsAdvSave hands the same buffers to the native save, so SetPlayList must run
        /// first.
        /// </summary>
        private Byte[] m_FrameSegBuf;
        private int m_nFrameSegCount;
        private Byte[] m_AudioSegBuf;
        private int m_nAudioSegCount;

        private void cmdRecAudio_Click(object sender, EventArgs e)
        {
            // find a unique filename
            int n = 0;
            String strDstFsa = "";
            // Try Rec(0).fsa, Rec(1).fsa and so on until a name is free in the temp folder.
            do
            {
                strDstFsa = m_strAdvTmpFolder + "\\Rec(" + n.ToString() + ").fsa";
                n++;
            } while (File.Exists(strDstFsa));

            StringBuilder sb = new StringBuilder(128);

            // pause and unload media
            if (fsPlayer.PlayState == 1)
            {
                cmdPlay.PerformClick();
            }
            // The seek below builds a play list with every volume at 0. The flag is cleared right
            // after the seek starts, so later seeks are audible again.
            m_bMute = true;
            m_nStartRecAudioPos = fsPlayer.GetPos();
            {
                // Align the recording start to the 64 ms grid.
                m_nStartRecAudioPos -= m_nStartRecAudioPos % 64;

                // seek wavePointer to the left position of trackbody
                SeekOnMouseUp(m_nStartRecAudioPos - m_SlideList.GetPos(m_List.m_nCurrIndex));

                m_bMute = false;
                // Wait for fsPlayer_OnSeekFinish to clear m_bSeeking, pumping messages so the
                // event can arrive.
                while (m_bSeeking)
                {
                    System.Threading.Thread.Sleep(50);
                    Application.DoEvents();
                }
            }
            
            frmStatus f1 = new frmStatus(Lang.GetResource(this.Name, "msgSettingAudioDevice", ""));
            f1.Show(this);
            f1.Refresh();
            // Both the device reset and the registry device setup must succeed, otherwise the
            // method closes the status window and records nothing.
            int nRes = FsApi.fsResetAVDevice();
            if (nRes == 0)
            {
                MessageBox.Show("ResetAVDevice Error!");
                f1.Close();
                return;
            }

            if (Global.SetDeviceFromReg(true) < 0)
            {
                MessageBox.Show(Lang.GetResource("frmConfig", "msgNoAudio", ""));
                f1.Close();
                return;
            }
            // Set before the device call so that tmrFrame_Tick and SetHScrWave switch to recording
            // behaviour.
            m_bAudioRecording = true;
            nRes = CheckAudioDevice(sb.ToString(), strDstFsa, FsApi.GetAudioBitrate(Global.SingleProjectFile));
            f1.Close();

            // Keep the scroll value. SetHScrWave with recording on stretches the scroll range to
            // the full canvas.
            m_nStartRecHScrValue = hScrWave.Value;
            SetHScrWave(false);
            // show recording window
            frmRecAudio dlg = new frmRecAudio(this);
            // Modal. When it returns, recording has ended and the file is imported below.
            dlg.ShowDialog(this);

            ExecStopRecord(strDstFsa);
        }

        private void ExecStopRecord(String strOutFile)
        {
            // play media
            if (fsPlayer.PlayState == 1)
            {
                cmdPlay.PerformClick();
            }
            // Close the input device before reading the file's duration.
            CloseAudioDevice();
            m_bAudioRecording = false;

            int nDuration = fsaGetDuration(strOutFile);
            if (nDuration == 0)
            {
                return;
            }
            // bReplace is true, so the recording overwrites track-2 audio it overlaps instead of
            // pushing that audio later.
            ImportFsaFile(strOutFile, ref m_nStartRecAudioPos, nDuration, true);

            SeekOnMouseUp(m_nStartRecAudioPos - m_SlideList.GetPos(m_List.m_nCurrIndex));
            panelTrackHeader_Click(panelTrackHeader2, new EventArgs());

            // Restore the scroll value saved when recording began.
            SetHScrWave(false, m_nStartRecHScrValue);
            // Each zoom-out doubles the ratio; repeat until the slide's canvas fits within the
            // pixel cap.
            while (GetCurTrackWidth() > MAX_PICBOX_WIDTH)
            {
                cmdZoomOut.PerformClick();
            }

        }

        /// <summary>
        /// Makes room on track 2 for a clip of nDuration at nPos. The overlapped segment and its
        /// same-slide successors are shifted later, each just far enough to start where the
        /// previous one ends. Example: A 1000–3000 and B 4000–6000, clip at 2000 with length 1500.
        /// nPos is snapped to 3000, the clip would end at 4500, so B moves +500 to 4500–6500. nPos
        /// is returned by ref so the caller inserts at 3000.
        /// </summary>
        private void PushOverlapSegs(ref int nPos, int nDuration, int nFirstOverlapSegIndex)
        {
            // find Track2
            CWaveTrack track = m_WaveTrack[1];
            FsWaveSegment waveSeg = track.GetWaveSegBySegIndex(nFirstOverlapSegIndex);
            int i = -1;
            FsWaveSegment insertedSeg = null;
            int nInsertedPosEnd = 0;
            // If the clip starts at or before the overlapped segment, that segment is the first
            // one to push.
            if (nPos <= waveSeg.m_nPos)
            {
                // insert before waveSeg
                i = track.getItemIndex(nFirstOverlapSegIndex);
                nInsertedPosEnd = nPos + nDuration;
                insertedSeg = waveSeg;
            }
            else
            {
                // The clip starts inside the segment, so move the clip to the segment's end and
                // push the following segment instead.
                nPos = waveSeg.m_nPosEnd;
                // insert after waveSeg
                i = track.getItemIndex(nFirstOverlapSegIndex) + 1;
                if (i >= track.m_Item.Count)
                {
                    return;
                }
                insertedSeg = track.m_Item[i];
                // Segments of later slides are never shifted.
                if (insertedSeg.m_nSlideIndex > m_List.m_nCurrIndex)
                {
                    return;
                }
                nInsertedPosEnd = nPos + nDuration;
                // The next segment already starts after the clip ends, so nothing needs to move.
                if (nInsertedPosEnd <= insertedSeg.pos)
                {
                    return;
                }
            }
            // Each pass shifts one segment to begin at the running end. The loop continues while
            // the following same-slide segment still starts before the end of the segment just
            // moved.
            do
            {
                MoveWaveSeg(insertedSeg.m_nSegIndex, nInsertedPosEnd - insertedSeg.pos);
                if (i + 1 >= track.m_Item.Count )
                {
                    break;
                }
                FsWaveSegment nextSeg = track.m_Item[i + 1];
                if (nextSeg.m_nSlideIndex > m_List.m_nCurrIndex)
                {
                    break;
                }
                nInsertedPosEnd = insertedSeg.posEnd;
                insertedSeg = nextSeg;
                i++;
            } while (nInsertedPosEnd > insertedSeg.pos);
            // Pushed segments may now end past the slide end, so recompute the slide length.
            UpdateSlideLen();
        }

        /// <summary>
        /// Clears track-2 audio under a replacing clip. Segments are split at the clip start and
        /// end, and the pieces inside are removed. Example: segment 1000–5000, recording 2000–3000.
        /// Splitting at 2000 keeps 1000–2000. The next piece, 2000–5000, straddles 3000 and is
        /// split there, and only 2000–3000 is removed.
        /// </summary>
        private void RemoveOverlapSegs(int nPos, int nDuration, int nFirstOverlapSegIndex)
        {
            // find Track2 and find overlapping segments
            CWaveTrack track = m_WaveTrack[1];
            int nStartIndex = track.getItemIndex(nFirstOverlapSegIndex);
            FsWaveSegment waveSeg = track.GetWaveSegBySegIndex(nFirstOverlapSegIndex);
            // The clip begins inside the first segment: split there so the part before stays, and
            // start removing from the next item.
            if (nPos > waveSeg.pos)
            {
                SplitWaveSeg(nFirstOverlapSegIndex, nPos);
                nStartIndex++;
            }
            int nPosEnd = nPos + nDuration;
            int nLastIndex = nStartIndex;
            for (int i = nStartIndex; i < track.m_Item.Count; i++)
            { 
                waveSeg = track.m_Item[i];
                if (waveSeg.m_nSlideIndex > m_List.m_nCurrIndex)
                {
                    break;
                }
                // Segments that end at or before the clip end are wholly covered; collect them and
                // keep scanning.
                if (nPosEnd >= waveSeg.posEnd)
                {
                    nLastIndex = i;
                    continue;
                }
                else if (nPosEnd <= waveSeg.pos)
                {
                    break;
                }
                else
                {
                    // This segment straddles the clip end. Split it at the clip end and include
                    // only the piece now at index i.
                    SplitWaveSeg(waveSeg.m_nSegIndex, nPosEnd);
                    waveSeg = null;
                    nLastIndex = i;
                    break;
                }
            }
            // Gather segment indices first, because removing items shifts item positions.
            List<int> listSegIndex = new List<int>();
            for (int i = nStartIndex; i <= nLastIndex; i++)
            {
                listSegIndex.Add(track.m_Item[i].m_nSegIndex);
            }
            RemoveWaveSegGroup(listSegIndex);
        }

        /// <summary>
        /// Inserts an .fsa clip on track 2 at nPos as a single undo step. Overlapped track-2 audio
        /// is either pushed later or, with bReplace, cut out. The ruler is disabled meanwhile so a
        /// click cannot seek in the middle of the edit.
        /// </summary>
        private void ImportFsaFile(String strSrcFile, ref int nPos, int nDuration, bool bReplace=false)
        {
            panelRuler.Enabled = false;

            m_History.StartGroup();

            // Touching ends do not count as overlap; see GetFirstOverlapSegIndex.
            int nFirstOverlapSegIndex = GetFirstOverlapSegIndex(nPos, nPos + nDuration);
            if (nFirstOverlapSegIndex != -1)
            {
                if (!bReplace)
                {
                    PushOverlapSegs(ref nPos, nDuration, nFirstOverlapSegIndex);
                }
                else
                {
                    RemoveOverlapSegs(nPos, nDuration, nFirstOverlapSegIndex);
                }
            }
            int nTrackIndex = 1;
            int nSegIndex = 0;
            // Track-2 segment indices are odd: the first is 1 and later ones are MaxSegIndex + 2.
            // For example, a maximum of 5 gives 7, which keeps them apart from track 0's even
            // indices.
            if (m_WaveTrack[nTrackIndex].MaxSegIndex == 0)
            {
                nSegIndex = nTrackIndex % 2;
                if (nSegIndex == 0)
                {
                    nSegIndex += 2;
                }
            }
            else
            {
                nSegIndex = m_WaveTrack[nTrackIndex].MaxSegIndex + 2;
            }

            // import
            InsertWaveSeg(nTrackIndex, nSegIndex, strSrcFile, nPos, nDuration);

            m_History.EndGroup();
            panelRuler.Enabled = true;
        }

        /// <summary>
        /// Returns the first current-slide track-2 segment that overlaps [nPos, nPosEnd), or -1. It
        /// overlaps if nPos lies strictly inside the segment or the segment starts inside the
        /// range. Example: with a segment at 1000–3000, a clip at 3000–4500 does not overlap, but
        /// one at 2500–4500 does.
        /// </summary>
        private int GetFirstOverlapSegIndex(int nPos , int nPosEnd)
        {
            foreach (FsWaveSegment seg in m_WaveTrack[1].m_Item)
            {
                if (seg.m_nSlideIndex != m_List.m_nCurrIndex ||
                    (nPos <= seg.m_nPos || nPos >= seg.m_nPosEnd) &&
                    (seg.m_nPos < nPos || seg.m_nPos >= nPosEnd))
                {
                    continue;
                }
                return seg.m_nSegIndex;
            }
            return -1;
        }

        /// <summary>
        /// Adds nVolDiff to every selected segment of the current slide in both tracks, as one undo
        /// step. A segment whose volume would drop below 0 is skipped; for example, with steps of
        /// -25 a segment goes 100, 75, 50, 25, 0 and then stays at 0. When anything changes, a seek
        /// rebuilds the play list with the new volumes.
        /// </summary>
        private void BatchVolAdjust(int nVolDiff)
        {
            int nAppliedCount = 0;
            int nSelectedCount = 0;

            m_History.StartGroup();
            foreach (CWaveTrack wt in m_WaveTrack)
            {
                foreach (FsWaveSegment seg in wt.m_Item)
                {
                    if (seg.m_nSlideIndex == m_List.m_nCurrIndex && seg.Selected)
                    {
                        if (seg.m_nVolPercent + nVolDiff >= 0)
                        {
                            // do volAdjust
                            VolAdjust(seg.m_nSegIndex, nVolDiff);
                            nAppliedCount++;
                        }
                        nSelectedCount++;
                    }
                }
            }
            // Warn only when nothing is selected. If selected segments were all skipped, do
            // nothing silently.
            if (nSelectedCount == 0)
            {
                MessageBox.Show(Lang.GetResource(this.Name, "msgSelectWaveSeg", "Please select a wave segment first!"));
            }
            else if (nAppliedCount > 0)
            {
                SeekOnMouseUp(fsPlayer.GetPos() - m_SlideList.GetPos(m_List.m_nCurrIndex));
            }
            m_History.EndGroup();
        }

        private void cmdVolDown_Click(object sender, EventArgs e)
        {
            if (fsPlayer.PlayState == 1)
            {
                cmdPlay.PerformClick();
            }
            // Volume buttons step by 25 percentage points; the button handlers pause playback
            // before adjusting.
            BatchVolAdjust(-25);
        }

        private void cmdVolUp_Click(object sender, EventArgs e)
        {
            if (fsPlayer.PlayState == 1)
            {
                cmdPlay.PerformClick();
            }
            BatchVolAdjust(25);
        }

        private void frmAdvEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // Ignore shortcuts during a seek or while a history step is replaying. KeyPreview is
            // set in the designer, so the form sees keys before the list view does.
            if (m_bSeeking || m_bDoing)
            {
                return;
            }
            if (e.Control && e.KeyCode == Keys.Z)
            {
                ToolbarUndo.PerformClick();
                return;
            }
            if (e.Control && e.KeyCode == Keys.Y)
            {
                ToolbarRedo.PerformClick();
                return;
            }
        }

        /// <summary>
        /// Prepares state that does not depend on the final layout: the track objects, localized
        /// text, bitrate, player mode, a fresh temp folder and the timers. The layout and the
        /// project load wait for the tmrLayout tick.
        /// </summary>
        private void frmAdvEditor_Load(object sender, EventArgs e)
        {
            m_nActionID = 0;
            m_bSeeking = false;
            m_bInit = false;
            m_bUnloading = false;

            m_WaveTrack[0] = new CWaveTrack(panelTrack1);
            m_WaveTrack[1] = new CWaveTrack(panelTrack2);

            m_TrackHeader[0] = panelTrackHeader1;
            m_TrackHeader[1] = panelTrackHeader2;
            m_TrackBody[0] = panelTrack1;
            m_TrackBody[1] = panelTrack2;

            Lang.FormCultureLanguage(this);
            SetLvMenuCaption();

            Text += " - " + Global.SingleProjectFile;

            m_strPlay = Lang.GetResource(this.Name, "cmdPlay", "");
            m_strPause = Lang.GetResource(this.Name, "cmdPause", "");

            // The free tag is captured now and re-applied after a save replaces the project file.
            m_nFreeTag = FsApi.GetFreeTag(Global.SingleProjectFile);

            // set encoding bitrate
            int nBitrate = FsApi.GetAudioBitrate(Global.SingleProjectFile);
            FsApi.fsSetAudioBitrate(nBitrate);

            // If the project has video, track-0 segments cannot be moved or removed later.
            m_bVideoExists = FsApi.fsVideoExists(Global.SingleProjectFile) > 0;

            // set fsPlayer
            fsPlayer.uiMode = 5;
            fsPlayer.ShowMenu = 0;
            fsPlayer.SetLanguage(Lang.GetResource("frmCommon", "lang", ""));

            m_bAudioRecording = false;
            m_bMute = false;

            // set temp folder for frmAdvEditor
            do
            {
                // Keep drawing random names until the folder does not exist yet, so parallel
                // sessions never share a temp folder.
                m_strAdvTmpFolder = System.Environment.GetEnvironmentVariable("Temp") + "\\_fsAdv_" + Path.GetRandomFileName();
            } while (Directory.Exists(m_strAdvTmpFolder));
            Global.FsCreateFolder(m_strAdvTmpFolder, true);
            m_strImportTmpFolder = m_strAdvTmpFolder + "\\audio";
            Global.FsCreateFolder(m_strImportTmpFolder, true);

            // start timers
            tmrLayout.Enabled = true;
            // tmrTouchReg writes the current time to the registry every 2000 ms until the form
            // closes.
            tmrTouchReg.Enabled = true;

            // Give every non-separator toolbar button the width of the widest one, so the
            // icon-over-text buttons line up.
            int nMaxWidth = 0;
            foreach (ToolStripItem toolItem in ToolBar1.Items)
            {
                nMaxWidth = Math.Max(nMaxWidth, toolItem.Width);
            }
            foreach (ToolStripItem toolItem in ToolBar1.Items)
            {
                if (!toolItem.GetType().Name.Equals("ToolStripSeparator"))
                {
                    toolItem.AutoSize = false;
                    toolItem.Width = nMaxWidth;
                }
            }
        }

        private void SetLvMenuCaption()
        {
            mnuSplit.Text = Lang.GetResource(this.Name, "mnuSplit", "");
            mnuRemove.Text = Lang.GetResource(this.Name, "mnuRemove", "");
            mnuSetVol.Text = Lang.GetResource(this.Name, "mnuSetVol", "");
        }

        private void tmrLayout_Tick(object sender, EventArgs e)
        {
            // One-shot: the timer disables itself, so layout and project loading run once, after
            // the form has shown at its maximized size.
            tmrLayout.Enabled = false;
            m_bAutoPlay = false;

            // set controls on form at runtime
            initLayout();

            // the columns title at runtime
            this.colTitle.Text = Lang.GetResource("frmCommon", "title", "");
            this.colLen.Text = Lang.GetResource("frmCommon", "duration", "");

            // init List
            m_List.m_ListView = this.m_ListView;
            // The history object needs the list and this form in order to replay actions.
            m_History.m_List = m_List;
            m_History.m_frmAdvEditor = this;
            InitProject();

            // load interaction list
            m_InteList.Load(Global.ProjectFolder + "\\inteIndex.txt", m_fsp1.Duration);
        }

        /// <summary>
        /// Loads project.fsp, points the player at the project, its cursor, background music and
        /// video offset, fills the slide list, and prepares one zoom entry and one loaded flag per
        /// slide. It ends by loading slide 0. If project.fsp fails to load, it reports the error
        /// and returns with nothing set up.
        /// </summary>
        private void InitProject()
        {
            // load project.fsp
            if (!m_fsp1.Load(Global.ProjectFolder + "\\project.fsp", false, "project/"))
            {
                MessageBox.Show(Lang.GetResource(this.Name, "msgFspError", ""));
                return;
            }
            
            // display splash image
            fsPlayer.SetFile(Global.SingleProjectFile);

            // display cursor
            fsPlayer.LoadCursorFile(Global.ProjectFolder + "\\icons\\cursor.gif");

            // The project stores RealCursor as the text "1"; any other value maps to 0.
            if (m_fsp1.RealCursor == "1")
            {
                fsPlayer.RealCursor = 1;
            }
            else
            {
                fsPlayer.RealCursor = 0;
            }

            // display bgm
            fsPlayer.SetBGMFile(
                Global.ProjectFolder + "\\BGM.fsa",
                Convert.ToInt32(Global.Fsp.SoundVolume),
                Convert.ToInt32(Global.Fsp.SoundBitrate),
                Convert.ToInt32(Global.Fsp.SoundRepeat));
            fsPlayer.SetFspFile(Global.ProjectFolder + "\\project.fsp");

            // compute video offset
            Point ptFsPlayer = fsPlayer.PointToScreen(new Point(0, 0));
            Point ptVideo = picVideo.PointToScreen(new Point(0, 0));
            // Offset of picVideo from the player's top-left corner in screen pixels, so the player
            // can place its 160×120 video over the picture box.
            fsPlayer.SetVideoWindowOffset(
                ptVideo.X - ptFsPlayer.X,
                ptVideo.Y - ptFsPlayer.Y,
                160,
                120
            );

            // photoFile
            picVideo.Load(Path.Combine(Global.ProjectFolder, m_fsp1.PhotoFile));

            // init Slides
            Global.TopicSN = m_List.Rows();
            // Redraw is off while appending rows and turned back on after Update, so the list view
            // repaints once.
            m_List.Redraw = false;
            m_List.m_nDuration = m_fsp1.Duration;
            foreach (FspIndex fi in m_fsp1.IndexList)
            {
                m_List.Append(fi.Title, fi.Pos.ToString(), fi.RecDate, fi.Url, "");
            }
            m_List.Update();
            m_List.Redraw = true;
            Global.TopicSN = m_fsp1.IndexList.Count;
            m_List.SelectedRow = 0;
            m_bInit = true;

            m_nVolPercent = 100;
            // Source file 0 is the project file itself. InsertWaveSeg compares against this entry
            // to set its IsFs flag.
            m_listSrcFiles.Add(Global.SingleProjectFile);
            {
                // Every slide starts unloaded at zoom ratio 1.
                for (int i = 0; i < m_fsp1.IndexList.Count; i++)
                {
                    m_listHasInitSlides.Add(false);
                    m_listSlideZoomOutRations.Add(1);
                }
                // m_SlideList begins as a copy of the original positions, so the edited timeline
                // equals the source until something changes.
                InitSlideList();
                LoadSlide(0);

                SetToolbar();
            }
        }

        private void ToolbarUndo_Click(object sender, EventArgs e)
        {
            if (m_bSeeking || m_bDoing)
            {
                return;
            }
            // Guard flag checked by the keyboard shortcuts and both toolbar handlers while the
            // history replays.
            m_bDoing = true;
            if (fsPlayer.PlayState == 1)
            {
                cmdPlay.PerformClick();
            }
            m_History.Undo();
            // Seek to the current position so the rebuilt play list reflects the restored
            // segments.
            SeekOnMouseUp(fsPlayer.GetPos() - m_SlideList.GetPos(m_List.m_nCurrIndex));
            SetToolbar();
            m_bDoing = false;
        }

        private void ToolbarRedo_Click(object sender, EventArgs e)
        {
            if (m_bSeeking || m_bDoing)
            {
                return;
            }
            m_bDoing = true;
            if (fsPlayer.PlayState == 1)
            {
                cmdPlay.PerformClick();
            }
            m_History.Redo();
            SeekOnMouseUp(fsPlayer.GetPos() - m_SlideList.GetPos(m_List.m_nCurrIndex));
            SetToolbar();
            m_bDoing = false;
        }

        /// <summary>
        /// Saves in a fixed order, because each step reads what the one before produced. The play
        /// list rebuild refreshes the buffers and m_frameSegList. The interaction list and the
        /// notes, zooms and quizzes are remapped through that frame list. The native render writes
        /// media.fs to the temp folder. After it is checked, project.fsp is saved with a backup and
        /// media.fs replaces the project file. On success it returns early with everything
        /// reloaded; any failure falls through, re-enables Save and deletes the render.
        /// </summary>
        private void ToolbarSave_Click(object sender, EventArgs e)
        {
            if (m_bSeeking)
            {
                return;
            }
            #region Save File
            // Pause without rewinding, so the current slide can be reloaded after the save.
            ExecStop(false);
            ToolbarSave.Enabled = false;

            // ready to save

            if (File.Exists(m_strAdvTmpFolder + "\\media.fs"))
            {
                // Remove a render left by an earlier failed save.
                Global.FsDeleteFile(m_strAdvTmpFolder + "\\media.fs");
            }
            // Rebuilds m_FrameSegBuf, m_AudioSegBuf and m_frameSegList, which everything below
            // reads. If the frame continuity check fails, the application exits.
            if (!SetPlayList())
            {
                ForceClose();
                return;
            }
            String strDstInte = "";
            // Only when the edit moved or cut frames is the interaction list remapped, into a temp
            // file that is installed later only if the whole save succeeds.
            if (NeedChangeInteIndex())
            {
                // find a temp filename
                do
                {
                    // Random temp name, retried until no such file exists.
                    strDstInte = Environment.GetEnvironmentVariable("Temp") + "\\inte_" + Path.GetRandomFileName() + ".txt";
                } while (File.Exists(strDstInte));

                SaveInteIndex(strDstInte);
            }

            if (NeedCheckNotesAndZoomsAndQuizs())
            {
                // modify notes
                ModifyNotes();

                // modify zoom
                ModifyZooms();

                // modify quizzes
                ModifyQuizs();
            }
            if (DoFsAdvSave())
            {
                // The render must pass verification and be exactly as long as the edited timeline,
                // or the save is abandoned.
                if (!Global.VerifyFile(m_strAdvTmpFolder + "\\media.fs", true))
                {
                    MessageBox.Show("Save project failed! ( Verify file error )");
                }
                else if (m_SlideList.Duration != FsApi.GetLength(m_strAdvTmpFolder + "\\media.fs"))
                {
                    MessageBox.Show("Save project failed! ( Unmatched Duration )");
                }
                else
                {
                    // change title if needed
                    String strTitle = m_List.GetTitle(0);
                    // Strip a leading "..." from the first slide's title; for example "...Intro"
                    // becomes "Intro".
                    if (strTitle.Length >= 3 && strTitle.Substring(0, 3) == "...")
                    {
                        m_List.SetTitle(0, strTitle.Substring(3), false);
                    }

                    // apply title changes
                    int i = 0;
                    for (i = 0; i < m_List.Rows(); i++)
                    {
                        m_fsp1.IndexList[i].Title = m_List.GetTitle(i);

                        // update Index Pos and posEnd
                        if (m_List.GetUrl(i) == "")
                        {
                            // Rows with a URL keep their stored positions; the others take start
                            // and end from the edited timeline.
                            m_fsp1.IndexList[i].Pos = m_SlideList.GetPos(i);
                            m_fsp1.IndexList[i].PosEnd = m_SlideList.GetEnd(i).ToString();
                        }
                    }

                    // update max size
                    int nX = 0;
                    int nY = 0;
                    FsApi.GetFileHeaderDim(m_strAdvTmpFolder + "\\media.fs", ref nX, ref nY);
                    // Stored as width x height, for example "1024x768".
                    m_fsp1.MaxScreenSize = nX.ToString() + "x" + nY.ToString();

                    // Backup of project.fsp, restored if saving the project or swapping in the
                    // media fails.
                    File.Copy(Global.ProjectFolder + "\\project.fsp", Global.ProjectFolder + "\\project.fsp.adv.tmp");

                    // update Duration and save project.fsp
                    m_fsp1.Duration = m_SlideList.Duration;
                    // If project.fsp cannot be written, restore the backup.
                    if (!m_fsp1.Save(""))
                    {
                        Global.FsMoveFile(Global.ProjectFolder + "\\project.fsp.adv.tmp", Global.ProjectFolder + "\\project.fsp", true);
                    }
                    // move media.fs
                    else if (!Global.FsLoopMoveFile(m_strAdvTmpFolder + "\\media.fs", Global.SingleProjectFile, 10))
                    {
                        // The media swap failed after project.fsp was saved, so project.fsp is
                        // rolled back to stay consistent with the old media.
                        MessageBox.Show("Save Project Failed! (Move file error)");
                        // recovery project.fsp
                        Global.FsMoveFile(Global.ProjectFolder + "\\project.fsp.adv.tmp", Global.ProjectFolder + "\\project.fsp", true);
                    }
                    else
                    {
                        Global.FsDeleteFile(Global.ProjectFolder + "\\project.fsp.adv.tmp");
                        // The remapped interaction list is installed only now that the new media
                        // is in place.
                        if (File.Exists(strDstInte))
                        {
                            Global.FsMoveFile(strDstInte, Global.ProjectFolder + "\\inteIndex.txt", true);
                            m_InteList.Load(Global.ProjectFolder + "\\inteIndex.txt", m_fsp1.Duration);
                        }

                        // Update ExtendData in Project File
                        FsApi.SetExtendDataInProject(
                            Global.SingleProjectFile,
                            Global.ProjectFolder + "\\project.fsp",
                            Global.ProjectFolder + "\\icons\\cursor.gif",
                            Global.ProjectFolder + "\\" + Global.Fsp.PhotoFile,
                            Global.ProjectFolder + "\\inteIndex.txt",
                            Global.ProjectFolder + "\\BGM.fsa",
                            Global.ProjectFolder + "\\images");

                        // Reload ProjectFsp
                        int nCurrIndex = m_List.m_nCurrIndex;

                        // Refill the list from the saved positions, which are now the source
                        // positions of the new media file.
                        m_ListView.Items.Clear();
                        m_List.Redraw = false;
                        m_List.m_nDuration = m_fsp1.Duration;
                        foreach (FspIndex fi in m_fsp1.IndexList)
                        {
                            m_List.Append(fi.Title, fi.Pos.ToString(), fi.RecDate, fi.Url, "");
                        }
                        m_List.Update();
                        m_List.Redraw = true;

                        // The saved state becomes the new baseline. CanUndo turns false, which
                        // disables Save and Undo in SetToolbar.
                        m_History.ActionReset();

                        // set FreeSave 
                        if (m_nFreeTag == 1)
                        {
                            FsApi.SetFreeTag(Global.SingleProjectFile);
                        }

                        // reload media
                        ReloadMedia();

                        // back to where we were before saving
                        if (!m_bUnloading)
                        {
                            // When saving from FormClosing, the slide is not reloaded.
                            LoadSlide(nCurrIndex);
                        }

                        SetToolbar();
                        return;
                    }
                }
            }

            // Failure path: the project is unchanged, so allow another save attempt.
            ToolbarSave.Enabled = true;

            // delete tmp file
            if (File.Exists(m_strAdvTmpFolder + "\\media.fs"))
            {
                Global.FsDeleteFile(m_strAdvTmpFolder + "\\media.fs");
            }

            return;
            #endregion
        }

        private void ToolbarExit_Click(object sender, EventArgs e)
        {
            if (m_bSeeking)
            {
                return;
            }
            Close();
        }

        /// <summary>
        /// After a save the project file holds new media. Each slide's wave is discarded to be
        /// resampled on its next visit, zoom ratios reset to 1, the slide list is rebuilt from the
        /// new positions, and the source list shrinks back to the project file.
        /// </summary>
        private void ReloadMedia()
        {
            // Reload splash image and cursor
            fsPlayer.SetFile(Global.SingleProjectFile);
            fsPlayer.LoadCursorFile(Global.ProjectFolder + "\\icons\\cursor.gif");
            fsPlayer.SetBGMFile(
                    Global.ProjectFolder + "\\BGM.fsa",
                    Convert.ToInt32(Global.Fsp.SoundVolume),
                    Convert.ToInt32(Global.Fsp.SoundBitrate),
                    Convert.ToInt32(Global.Fsp.SoundRepeat));
            fsPlayer.SetFspFile(Global.ProjectFolder + "\\project.fsp");

            // compute video offset
            Point ptFsPlayer = fsPlayer.PointToScreen(new Point(0, 0));
            Point ptVideo = picVideo.PointToScreen(new Point(0, 0));
            fsPlayer.SetVideoWindowOffset(
                ptVideo.X - ptFsPlayer.X,
                ptVideo.Y - ptFsPlayer.Y,
                160,
                120
            );

            // init SlideList and TrackList
            for (int i = 0; i < m_listHasInitSlides.Count; i++)
            {
                m_listHasInitSlides[i] = false;
            }
            for (int i = 0; i < m_listSlideZoomOutRations.Count; i++)
            {
                m_listSlideZoomOutRations[i] = 1;
            }
            
            // Rebuilt before the tracks are cleared, so m_SlideList matches the refilled m_List.
            InitSlideList();
            foreach (CWaveTrack waveTrack in m_WaveTrack)
            {
                waveTrack.RemoveAll();
            }

            // clear playtrack array
            Global.FsCreateFolder(m_strImportTmpFolder, true);
            // Imported clips are now rendered into the project file, so only entry 0 remains.
            m_listSrcFiles.Clear();
            m_listSrcFiles.Add(Global.SingleProjectFile);
        }

        private void tmrTouchReg_Tick(object sender, EventArgs e)
        {
            // Heartbeat timestamp. FormClosing and ForceClose write one backdated by 10 seconds
            // when leaving.
            FsRegistry.SaveSetting("configure", "touchTime", DateTime.Now.ToString("yyyy/M/d HH:mm:ss"));
        }

        private void cmdPlay_Click(object sender, EventArgs e)
        {
            ExecPlay();
        }
        /// <summary>
        /// Toggles between playing and paused. While playing, volume buttons and slide navigation
        /// are disabled and tmrFrame tracks the position. Pausing hands navigation back to
        /// SetToolbar. It does nothing during a seek.
        /// </summary>
        public void ExecPlay()
        {
            if (m_bSeeking)
            {
                return;
            }
            int nPlayState = fsPlayer.PlayState;
            if (nPlayState == 1) // is playing
            {
                fsPlayer.Pause();
                cmdPlay.Text = m_strPlay;
                cmdVolUp.Enabled = true;
                cmdVolDown.Enabled = true;
                tmrFrame.Enabled = false;
                SetToolbar();
            }
            else
            {
                fsPlayer.Play();
                cmdPlay.Text = m_strPause;
                cmdNext.Enabled = false;
                cmdPrev.Enabled = false;
                cmdVolUp.Enabled = false;
                cmdVolDown.Enabled = false;
                tmrFrame.Enabled = true;
            }
        }

        private void cmdStop_Click(object sender, EventArgs e)
        {
            ExecStop(true);
        }

        /// <summary>
        /// With bGotoStart, stops and seeks back to the current slide's start; otherwise it only
        /// pauses. It returns early if the player is stopped and already sitting at the slide
        /// start, so repeated clicks issue no seek.
        /// </summary>
        private void ExecStop(bool bGotoStart = true)
        {
            if (m_bSeeking)
            {
                return;
            }
            if (fsPlayer.PlayState == 0 && fsPlayer.GetPos() == m_SlideList.GetPos(m_List.m_nCurrIndex))
            {
                return;
            }
            if (bGotoStart)
            {
                fsPlayer.Stop();
                fsSeekTo(m_SlideList.GetPos(m_List.m_nCurrIndex));
            }
            else
            {
                fsPlayer.Pause();
            }
            cmdPlay.Text = m_strPlay;
            cmdVolUp.Enabled = true;
            cmdVolDown.Enabled = true;
            tmrFrame.Enabled = false;
            SetToolbar();
        }

        private void cmdNext_Click(object sender, EventArgs e)
        {
            if (m_bSeeking)
            {
                return;
            }
            // The last row has no next slide; the button simply does nothing.
            if (m_List.m_nCurrIndex == m_List.Rows() - 1)
            {
                return;
            }

            LoadSlide(m_List.m_nCurrIndex + 1);
            SetToolbar();
        }

        private void cmdPrev_Click(object sender, EventArgs e)
        {
            if (m_bSeeking)
            {
                return;
            }
            if (m_List.m_nCurrIndex == 0)
            {
                return;
            }

            LoadSlide(m_List.m_nCurrIndex - 1);
            SetToolbar();
        }

        /// <summary>
        /// Starts an asynchronous seek to nPos on the edited timeline and returns at once. It picks
        /// the slide containing nPos, moves the slider, rebuilds the play list and asks the player
        /// to seek. fsPlayer_OnSeekFinish completes the work. Negative positions and nested seeks
        /// are ignored.
        /// </summary>
        private void fsSeekTo(int nPos)
        {
            if (m_bSeeking || nPos < 0)
            {
                return;
            }

            SetCtrlsEnabled(false);
            lSeek.Visible = true;
            m_bSeeking = true;

            m_List.m_nCurrIndex = m_SlideList.GetIndex(nPos);
            SetSliderPos(nPos - m_SlideList.GetPos(m_List.m_nCurrIndex));

            // The play list is rebuilt on every seek, so the player always plays the current edit.
            // m_bSeeking is cleared before ForceClose because ForceClose waits for it.
            if (!SetPlayList(m_bMute))
            {
                m_bSeeking = false;
                lSeek.Visible = false;
                ForceClose();
            }
            fsPlayer.SetPos(nPos);
        }

        /// <summary>
        /// Save and Undo are both enabled exactly when there is something to undo. Prev and Next
        /// are disabled when the first or last list item is selected.
        /// </summary>
        private void SetToolbar()
        {
            bool tf = m_History.CanUndo();
            this.ToolbarSave.Enabled = tf;
            this.ToolbarUndo.Enabled = tf;
            this.ToolbarRedo.Enabled = m_History.CanRedo();
            this.cmdPrev.Enabled = !m_ListView.Items[0].Selected;
            this.cmdNext.Enabled = !m_ListView.Items[m_ListView.Items.Count - 1].Selected;
        }

        private void SetWaveCtrls(Boolean bEnable)
        {
            panelWaveEditor.Enabled = bEnable;
        }

        /// <summary>
        /// Makes nIndex the current slide. Out-of-range indices fall back to 0; for example -1 and
        /// Rows() both load slide 0. It then loads or rescales the slide's waves and seeks to the
        /// slide start. Any open set-position window is closed because its limits belong to the old
        /// slide.
        /// </summary>
        public void LoadSlide(int nIndex)
        {
            // safe check for setpos form
            if (m_frmSetPos != null && !m_frmSetPos.IsDisposed)
            {
                m_frmSetPos.Close();
                m_frmSetPos = null;
            }

            if (m_bSeeking)
            {
                return;
            }
            nIndex = Math.Max(nIndex, 0);
            if (nIndex >= m_List.Rows())
            {
                nIndex = 0;
            }

            // pause playing
            tmrFrame.Enabled = false;
            m_List.SelectedRow = nIndex;
            m_nSlideLen = m_SlideList.GetLen(m_List.m_nCurrIndex);

            // The first load reveals the player and enables the transport and wave controls.
            if (!fsPlayer.Visible)
            {
                fsPlayer.Visible = true;
                cmdPlay.Enabled = true;
                cmdStop.Enabled = true;
                ProgCtrl.Enabled = true;
                SetWaveCtrls(true);
            }

            SetPosInfo(m_SlideList.GetPos(m_List.m_nCurrIndex));

            // initiate Waves
            InitTrack();

            // make sure the focus goes to ListView
            m_List.SetFocus();

            int nSeekPos = m_SlideList.GetPos(nIndex);
            // OnSeekFinish finishes the load: it updates the labels, resumes auto-play and
            // refreshes the toolbar.
            fsSeekTo(nSeekPos);
        }

        /// <summary>
        /// Polls the player during playback. Within 200 ms of the end of the whole timeline it
        /// pauses. Within 200 ms of the current slide's end it either pauses or, with auto-continue
        /// checked, pauses, flags m_bAutoPlay and loads the next slide, whose seek restarts
        /// playback. Otherwise it updates the time label unless recording.
        /// </summary>
        private void tmrFrame_Tick(object sender, EventArgs e)
        {
            int nPos = fsPlayer.GetPos();

            // reach end of file, stop play
            if (nPos >= m_SlideList.Duration - 200)
            {
                if (!m_bAudioRecording)
                {
                    SetPosInfo(m_SlideList.Duration);
                }
                ExecStop(false);
                return;
            }

            // step into next slide (not reaching the eof)
            if (nPos > (m_SlideList.GetEnd(m_List.m_nCurrIndex) - 200))
            {
                if (!m_bAudioRecording)
                {
                    SetPosInfo(m_SlideList.GetEnd(m_List.m_nCurrIndex));
                }
                if (chkAuto.Checked)
                {
                    // Pressing Play while playing pauses; the next slide's seek then resumes
                    // playback because m_bAutoPlay is set.
                    cmdPlay.PerformClick();
                    m_bAutoPlay = true;
                    cmdNext.PerformClick();
                    return;
                }
                else
                {
                    ExecStop(false);
                    return;
                }
            }
            else // normally
            {
                if (!m_bAudioRecording)
                {
                    SetPosInfo(nPos);
                }
            }
        }

        private void fsAdvProgCtrl_MouseMoveChange(object sender, ProgCtrlMouseMoveEventArgs e)
        {
            // HoverValue is a fraction of the slide. For example, a 60000 ms slide hovered at 0.25
            // gives 15000, and 150 is passed to FormatTimeMs.
            int nMs = (int)Math.Floor((double)(m_nSlideLen * e.HoverValue));
            String strTip = FsTime.FormatTimeMs((int)nMs / 100);
            // Reassign the tooltip only when the text changes, to avoid flicker.
            if (ToolTip1.GetToolTip(ProgCtrl) != strTip)
            {
                ToolTip1.SetToolTip(ProgCtrl, strTip);
            }
        }

        private void fsAdvProgCtrl_ValueChange(object sender, EventArgs e)
        {
            if (m_bSeeking)
            {
                return;
            }
            // Slides with a URL are not seeked from the progress bar.
            if (m_List.GetUrl(m_List.m_nCurrIndex) != "")
            {
                return;
            }
            // Fraction to offset; for example 0.4 of a 50000 ms slide is 20000 ms.
            int nMs = (int)Math.Floor((double)(m_nSlideLen * ProgCtrl.value));
            SeekOnMouseUp(nMs);
        }

        /// <summary>
        /// Seeks to nPos ms after the current slide's start. The target is clamped to one ms before
        /// the slide end, then aligned down to 64 ms; for example, slide 10000–20000 with nPos
        /// 12345 gives 22345, clamped to 19999, aligned to 19968. If the player was running, it
        /// pauses and m_bAutoPlay resumes playback after the seek.
        /// </summary>
        private void SeekOnMouseUp(int nPos)
        {
            if (fsPlayer.PlayState == 1)
            {
                m_bAutoPlay = true;
                fsPlayer.Pause();
                tmrFrame.Enabled = false;
            }
            int nMsTime = nPos + m_SlideList.GetPos(m_List.m_nCurrIndex);
            if (nMsTime >= m_SlideList.GetEnd(m_List.m_nCurrIndex))
            {
                nMsTime = m_SlideList.GetEnd(m_List.m_nCurrIndex) - 1;
            }
            nMsTime -= nMsTime % 64;
            fsSeekTo(nMsTime);
        }

        /// <summary>
        /// Opens the set-position window at the current offset inside the slide, with the slide
        /// length as the maximum. A slide whose position reads "-1" gets no window.
        /// </summary>
        private void lPlayInfo_Click(object sender, EventArgs e)
        {
            if (m_frmSetPos != null)
            {
                m_frmSetPos.Close();
                m_frmSetPos = null;
            }

            if (m_List.GetPos(m_List.m_nCurrIndex) == "-1")
            {
                return;
            }
            ExecStop(false);
            m_frmSetPos = new frmSetPos();
            m_frmSetPos.Timespan = fsPlayer.GetPos() - m_SlideList.GetPos(m_List.m_nCurrIndex);
            m_frmSetPos.MaxTimespan = m_SlideList.GetLen(m_List.m_nCurrIndex);
            m_frmSetPos.TimespanChanged += new EventHandler<SetPosEventArgs>(frmSetPos_OnTimeSpanChanged);
            m_frmSetPos.Show();
        }

        private void frmSetPos_OnTimeSpanChanged(object sender, SetPosEventArgs e)
        {
            if (m_List.GetPos(m_List.m_nCurrIndex) == "-1")
            {
                return;
            }

            if (m_bSeeking)
            {
                return;
            }
            if (fsPlayer.PlayState == 1)
            {
                cmdPlay.PerformClick();
            }

            // The window's value is already relative to the slide start, which is what
            // SeekOnMouseUp expects.
            SeekOnMouseUp(e.SeekPos);
        }

        public void SetPosInfo(int nMs)
        {
            // Positions before the current slide's start are reported and ignored.
            if (nMs < m_SlideList.GetPos(m_List.m_nCurrIndex))
            {
                MessageBox.Show("Error: index=" + m_List.m_nCurrIndex.ToString() + ", ms=" + nMs.ToString() + ", StartPos=" + m_List.GetPos(m_List.m_nCurrIndex));
                return;
            }
            nMs -= m_SlideList.GetPos(m_List.m_nCurrIndex);
            SetSliderPos(nMs);

            // Shows elapsed time within the slide and the slide length, both in seconds through
            // GetTime2.
            lPlayInfo.Text = FsTime.GetTime2(1.0f * nMs / 1000) + " / " + FsTime.GetTime2(1.0f * m_nSlideLen / 1000);
        }

        private void SetSliderPos(int nMsTime)
        {
            // A zero-length slide would divide by zero, so the slider and wave pointer go to 0.
            if (m_nSlideLen == 0)
            {
                ProgCtrl.value = 0;
                SetWavePtr(0);
                return;
            }

            ProgCtrl.value = 1.0f * nMsTime / m_nSlideLen;
            SetWavePtr(nMsTime);
        }

        private void fsPlayer_OnSeekFinish(object sender, EventArgs e)
        {
            // Ends the seek that fsSeekTo started; handlers blocked on m_bSeeking work again.
            m_bSeeking = false;
            lSeek.Visible = false;

            // someone (e.g. btnSelect click) might change m_nSlideLen
            // while our thread at fsSeekTo stop at here, so set it again
            m_nSlideLen = m_SlideList.GetLen(m_List.m_nCurrIndex);

            int nSeekPos = fsPlayer.GetPos();
            // The row is chosen from where the player actually landed, which may be a different
            // slide than requested.
            m_List.SelectedRow = m_SlideList.GetIndex(nSeekPos);
            nSeekPos -= m_SlideList.GetPos(m_List.m_nCurrIndex);
            SetSliderPos(nSeekPos);
            lPlayInfo.Text = FsTime.GetTime2(1.0f * nSeekPos / 1000) + " / " + FsTime.GetTime2(1.0f * m_nSlideLen / 1000);
            // Resume playback that a seek interrupted, or start the next slide under
            // auto-continue.
            if (m_bAutoPlay)
            {
                cmdPlay.PerformClick();
                m_bAutoPlay = false;
            }
            SetCtrlsEnabled(true);
            SetToolbar();
            
            // Zoom buttons depend on the slide length, which may have changed since the seek
            // began.
            setZoomBtn();
        }

        private void SetSeekUI()
        {
            // Locks the list and the Save and Exit buttons.
            m_ListView.Enabled = false;
            this.ToolbarSave.Enabled = false;
            this.ToolbarExit.Enabled = false;
            
        }

        private void ClearAllTimer()
        {
            // Stops the position-polling timer.
            this.tmrFrame.Enabled = false;
        }

        private void m_ListView_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void m_ListView_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void m_ListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bSeeking)
            {
                return;
            }
            // Only a single selection that differs from the current slide loads a new slide.
            // LoadSlide's seek then refreshes the toolbar in OnSeekFinish, so the early return
            // skips SetToolbar here.
            if (m_ListView.SelectedIndices.Count == 0)
            {
            }
            else if (m_ListView.SelectedIndices.Count == 1)
            {
                // stop running first
                if (m_List.m_nCurrIndex != m_List.SelectedRow)
                {
                    ExecStop(false);
                    LoadSlide(m_List.SelectedRow);
                    return;
                }
            }
            SetToolbar();
        }

        /// <summary>
        /// Closing waits for any seek: a close during a seek is cancelled. Otherwise playback is
        /// paused and unsaved edits are offered for saving; Cancel keeps the form open. Then the
        /// project folder, the temp folder and the player are torn down.
        /// </summary>
        private void frmAdvEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_bSeeking)
            {
                e.Cancel = true;
                return;
            }
            ExecStop(false);
            System.Threading.Thread.Sleep(200);
            // Set before a possible save, so the save does not reload the slide.
            m_bUnloading = true;

            if (m_History.CanUndo())
            {
                DialogResult dlg = MessageBox.Show(Lang.GetResource(this.Name, "msgIsSave", ""), "DalvoTro", MessageBoxButtons.YesNoCancel);
                switch (dlg)
                {
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        m_bUnloading = false;
                        return;
                    case DialogResult.Yes:
                        ToolbarSave.PerformClick();
                        break;
                    case DialogResult.No:
                    default:
                        break;
                }
            }
            // Cleanup runs for both Yes and No; only Cancel returns above.
            Global.ClearFolder();
            Global.FsDeleteFolder(Global.ProjectFolder);
            tmrTouchReg.Enabled = false;
            // Heartbeat backdated by 10 seconds on the way out.
            FsRegistry.SaveSetting("configure", "touchTime", DateTime.Now.AddSeconds(-10).ToString("yyyy/M/d HH:mm:ss"));
            fsPlayer.Stop();

            // delete temp folder
            Global.FsDeleteFolder(m_strAdvTmpFolder);

            if (m_frmSetPos != null && !m_frmSetPos.IsDisposed)
            {
                m_frmSetPos.Close();
                m_frmSetPos = null;
            }
        }

        /// <summary>
        /// Places controls from the client size: wave editor at the bottom, video frame above it,
        /// list above that, and the player frame to the right with the progress bar and transport
        /// centered under it. Inside the wave editor the track canvas is fixed at MAX_PICBOX_WIDTH
        /// pixels wide and scrolls through hScrWave.
        /// </summary>
        private void initLayout()
        {
            // panelWaveEditor
            panelWaveEditor.Top = this.ClientSize.Height - panelWaveEditor.Height - 50;

            VideoFrame.Top = panelWaveEditor.Top - VideoFrame.Height - 15;

            // Subtracting Height % 2 keeps the list height even.
            m_ListView.Height = VideoFrame.Top - m_ListView.Top - 9 - m_ListView.Height % 2;

            FsFrame.Left = m_ListView.Right + 7;
            FsFrame.Height = m_ListView.Height + VideoFrame.Height - 30; // Magic number
            FsFrame.Width = this.ClientSize.Width - FsFrame.Left - 24;  // Magic number

            // Positions fspBorder inside FsFrame; the player is then inset 2 pixels inside that
            // border.
            Helper.ComputeBorderPosition(FsFrame, fspBorder);
            fsPlayer.Top = FsFrame.Top + fspBorder.Top + 2;
            fsPlayer.Left = FsFrame.Left + fspBorder.Left + 2;
            fsPlayer.Width = fspBorder.Width - 2;
            fsPlayer.Height = fspBorder.Height - 2;
            fsPlayer.ResizeTo(fsPlayer.Width, fsPlayer.Height);

            ProgCtrl.Left = FsFrame.Left;
            ProgCtrl.Top = FsFrame.Bottom + 6;
            ProgCtrl.Width = FsFrame.Width;

            if (VcrCtrl.Width < FsFrame.Width)
            {
                // Center the transport under the player frame when it is narrower; otherwise
                // left-align it.
                VcrCtrl.Left = FsFrame.Left + (FsFrame.Width - VcrCtrl.Width) / 2;
            }
            else
            {
                VcrCtrl.Left = FsFrame.Left;
            }
            VcrCtrl.Top = ProgCtrl.Bottom + 4;

            // panelTrackGroup
            panelWaveEditor.Width = FsFrame.Right - VideoFrame.Left;
            panelTrackGroup.Width = panelWaveEditor.Width - panelTrackGroup.Left;
            hScrWave.Width = panelTrackGroup.Width;

            // two transparent panel
            panelContainer.Width = MAX_PICBOX_WIDTH;
            // Ruler and both track panels share the canvas width, so one scroll offset moves them
            // together.
            panelRuler.Width = panelContainer.Width;
            panelTrack1.Width = panelContainer.Width;
            panelTrack2.Width = panelContainer.Width;

            // Off-screen ruler image, redrawn by RefreshRuler and painted by panelRuler_Paint.
            m_bmpRuler = new Bitmap(panelRuler.Width, panelRuler.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            // Track 0 starts selected and track 1 deselected.
            ToggleTrack(0, true, false);
            ToggleTrack(1, false, true);

            // A page of scrolling equals the visible width; a small step is one twelfth of it.
            hScrWave.LargeChange = hScrWave.Width;
            hScrWave.SmallChange = hScrWave.Width / 12;

            // tooltip
            InitWaveCtrls();
        }

        /// <summary>
        /// Reads the window style at index -16, sets bit 0x10000 in the normal state and clears it
        /// when maximized, writing it back only when it changes.
        /// </summary>
        private void frmAdvEditor_Resize(object sender, EventArgs e)
        {
            // Hide MaximizeBox when maximized
            IntPtr HSys = this.Handle;
            int iOld = SydeTo.WinApi.GetWindowLong(HSys, -16);
            if (this.WindowState == FormWindowState.Normal)
            {
                iOld = iOld | 0x10000;
                iOld = SydeTo.WinApi.SetWindowLong(HSys, -16, iOld);
            }
            else if (this.WindowState == FormWindowState.Maximized &&
                    (iOld & 0x10000) != 0
                    )
            {
                iOld = iOld & ~0x10000;
                iOld = SydeTo.WinApi.SetWindowLong(HSys, -16, iOld);
            }
        }

        private void InitWaveCtrls()
        {
            ToolTip1.SetToolTip(cmdImportAudio, Lang.GetResource(this.Name, "tipImportAudio", "Import Audio"));
            ToolTip1.SetToolTip(cmdRecAudio, Lang.GetResource(this.Name, "tipRecAudio", "Record Audio"));
            ToolTip1.SetToolTip(cmdVolUp, Lang.GetResource(this.Name, "tipVolUp", "Volume Up"));
            ToolTip1.SetToolTip(cmdVolDown, Lang.GetResource(this.Name, "tipVolDown", "Volume Down"));
            ToolTip1.SetToolTip(cmdZoomIn, Lang.GetResource(this.Name, "tipZoomIn", "Zoom In"));
            ToolTip1.SetToolTip(cmdZoomOut, Lang.GetResource(this.Name, "tipZoomOut", "Zoom Out"));
        }

        /// <summary>
        /// On a slide's first visit its wave is sampled into track 0. Later visits switch both
        /// tracks to the slide and rescale them at its stored ratio. Either way track 0 ends up
        /// selected and the segment under the pointer is selected.
        /// </summary>
        private void InitTrack()
        {
            if (!m_listHasInitSlides[m_List.m_nCurrIndex])
            {
                LoadSlideWave();
                // On the first visit LoadSlideWave has already switched track 0, so only track 1
                // needs switching.
                m_WaveTrack[1].SwitchSlide(m_List.m_nCurrIndex);
            }
            else
            {
                foreach (CWaveTrack track in m_WaveTrack)
                {
                    track.SwitchSlide(m_List.m_nCurrIndex);
                }

                // resize canvas width for each waveSeg on curSlide;
                doZoom(m_listSlideZoomOutRations[m_List.m_nCurrIndex], true);
            }

            ToggleTrack(0, true, false);
            ToggleTrack(1, false, true);
            SelectSegByWavePtr();
        }

        /// <summary>
        /// Samples the slide's own audio from the project file into a single track-0 segment and
        /// picks the smallest power-of-two zoom ratio at which it fits the visible width. Example:
        /// 120000 ms gives 1875 samples. Ratio 1 needs 1876 px, ratio 2 needs 938, ratio 4 needs
        /// 469, so with 824 px visible the stored ratio is 4.
        /// </summary>
        private void LoadSlideWave()
        {
            m_listHasInitSlides[m_List.m_nCurrIndex] = true;

            // prepare new FsWaveSegment
            int nStartPos = Convert.ToInt32(m_List.GetPos(m_List.m_nCurrIndex));
            int nEndPos = Convert.ToInt32(m_List.GetEnd(m_List.m_nCurrIndex));
            int nDuration = Convert.ToInt32(m_List.GetLen(m_List.m_nCurrIndex));
            
            // set SegIndex, Track0 use even numbers, track1 use odd numbers
            int nSegIndex = m_List.m_nCurrIndex * 2;
            // Track 0's initial segment for slide k gets index 2k.
            FsWaveSegment waveSeg = LoadWaveSeg(nSegIndex);
            waveSeg.Parent = panelTrack1;

            int nZoomOutRatio = 0;
            int nWidth = 0;
            int nSampleNum = nDuration / 64;
            while (true)
            {
                // !!! Give a extra 1 Width for magic width arrangement. ( btw if Width < 1 will cause fatal error )
                nWidth = nSampleNum / (1 << nZoomOutRatio) + 1;
                if (nWidth <= panelTrackGroup.Width)
                {
                    break;
                }
                nZoomOutRatio++;
            }
            waveSeg.Width = nWidth;
            m_listSlideZoomOutRations[m_List.m_nCurrIndex] = (1 << nZoomOutRatio);

            // obtain samples of current slide
            String strSrcFile = Global.SingleProjectFile;
            Int16[] samples = new Int16[nSampleNum];
            // The last argument marks the source as the project file.
            GetWaveSamples(strSrcFile, samples, nStartPos, nEndPos, nSampleNum, 1);

            // add to wave track
            m_WaveTrack[0].Add(waveSeg, nSegIndex, m_List.m_nCurrIndex, 0, m_SlideList.GetPos(m_List.m_nCurrIndex), m_SlideList.GetEnd(m_List.m_nCurrIndex), samples, strSrcFile, nStartPos, nEndPos, 100);

            // switch to current slide
            m_WaveTrack[0].SwitchSlide(m_List.m_nCurrIndex);

            // Sets the slide end from this segment and shifts later slides if the length changed.
            UpdateSlideLen(waveSeg);
            RefreshRuler(nDuration);
            setZoomBtn();
        }

        /// <summary>
        /// Zoom-out is enabled while the slide at its current ratio is wider than the visible area.
        /// Zoom-in is disabled at ratio 1, or when halving the ratio would exceed the pixel cap.
        /// Example: 1,200,000 ms is 18750 samples; at ratio 2 it is 9376 px, and at ratio 1 it
        /// would be 18751 px, which exceeds 16383, so zoom-in is disabled.
        /// </summary>
        private void setZoomBtn()
        {
            // init some ctrl statuses
            if (LenToWidth(m_SlideList.GetLen(m_List.m_nCurrIndex)) <= panelTrackGroup.Width)
            {
                cmdZoomOut.Enabled = false;
            }
            else
            {
                cmdZoomOut.Enabled = true;
            }

            if (m_listSlideZoomOutRations[m_List.m_nCurrIndex] <= 1)
            {
                cmdZoomIn.Enabled = false;
            }
            else
            {
                if (LenToWidthEx(m_SlideList.GetLen(m_List.m_nCurrIndex), m_listSlideZoomOutRations[m_List.m_nCurrIndex] / 2) > MAX_PICBOX_WIDTH)
                {
                    cmdZoomIn.Enabled = false;
                }
                else
                {
                    cmdZoomIn.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Fits the scrollbar to the current canvas width, using the full cap while recording. If
        /// everything fits, it resets and disables the bar. Otherwise it either keeps the same
        /// relative position or applies nValue when that is 0 or more. Example: value 400 of
        /// maximum 1000 is 0.4, so a new maximum of 2000 gives 800.
        /// </summary>
        private void SetHScrWave(Boolean bUpdateByRatio, int nValue = -1)
        {
            int nWidth = (m_bAudioRecording ? MAX_PICBOX_WIDTH : GetCurTrackWidth());
            if (nWidth > panelTrackGroup.Width)
            {
                // update hScroll Maximum
                float newRatio = 1.0f * hScrWave.Value / hScrWave.Maximum;
                hScrWave.Maximum = nWidth;
                hScrWave.LargeChange = panelTrackGroup.Width;
                hScrWave.SmallChange = panelTrackGroup.Width / 12;

                if (bUpdateByRatio)
                {
                    hScrWave.Value = (int)Math.Round(hScrWave.Maximum * newRatio);
                }
                else if (nValue > -1)
                {
                    hScrWave.Value = nValue;
                }
                hScrWave.Enabled = true;
            }
            else
            {
                if (hScrWave.Enabled)
                {
                    hScrWave.Value = 0;
                    hScrWave.Enabled = false;
                }
            }
        }

        /// <summary>
        /// True if any current-slide segment is being dragged. Scanning a track stops at the first
        /// segment of a later slide, which relies on items being ordered by slide.
        /// </summary>
        private bool IsDragging()
        {
            foreach (CWaveTrack track in m_WaveTrack)
            {
                foreach (FsWaveSegment seg in track.m_Item)
                {
                    if (seg.m_nSlideIndex == m_List.m_nCurrIndex)
                    {
                        if (seg.m_bDrag)
                        {
                            return true;
                        }
                    }
                    else if (seg.m_nSlideIndex > m_List.m_nCurrIndex)
                    {
                        break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Redraws the ruler bitmap for the current zoom. The tick spacing comes from getBigUnit;
        /// every fifth small tick is tall and labelled. Example: slide 120000 ms at 469 px over a
        /// 16383 px ruler gives nDiv of about 4,200,512 ms, a 30000 ms big unit and 6000 ms small
        /// ticks. The 30 s label then sits near x = 117.
        /// </summary>
        private void RefreshRuler(int nCurSlideLen)
        {
            using (Graphics g = Graphics.FromImage(m_bmpRuler))
            {
                g.Clear(panelRuler.BackColor);
                // Milliseconds covered by the whole ruler width at this zoom. The long cast keeps
                // the product from overflowing an int.
                int nDiv = (int)((long)nCurSlideLen * (panelRuler.Width - 1) / (GetCurTrackWidth() - 1));
                int nBigUnit = getBigUnit(nDiv, panelRuler.Width);
                int nSmallUnit = nBigUnit / 5;
                // Number of small ticks that fit across nDiv.
                int nBigCount = nDiv / nSmallUnit;
                for (int i = 0; i < nBigCount; i++)
                {
                    int nHeight = 4;
                    int nStartY = 1;
                    if (i % 5 == 0)
                    {
                        nHeight = 8;
                        nStartY = 0;
                        String strTime = FsTime.GetTime2(i * nSmallUnit / 1000f);
                        SizeF sizef = g.MeasureString(strTime, panelRuler.Font);
                        // Label centered on its tick.
                        int nTextX = (int)((long)i * (panelRuler.Width - 1) * nSmallUnit / nDiv - (int)(sizef.Width / 2));
                        g.DrawString(strTime, panelRuler.Font, Brushes.Black, nTextX, 8);
                    }
                    int nX = (int)((long)(panelRuler.Width - 1) * i * nSmallUnit / nDiv);
                    g.DrawLine(Pens.Black, nX, nStartY, nX, nStartY + nHeight - 1);
                }
            }
            panelRuler.Invalidate();
        }

        private void cmdZoomIn_Click(object sender, EventArgs e)
        {
            // Ratio 1 is the closest zoom.
            if (m_listSlideZoomOutRations[m_List.m_nCurrIndex] == 1)
            {
                MessageBox.Show("Exceed the max zoom ratio!");
                return;
            }
            cmdZoomOut.Enabled = true;
            // Halving the ratio doubles the pixel width.
            doZoom(m_listSlideZoomOutRations[m_List.m_nCurrIndex] / 2);
            SelectSegByWavePtr();
        }

        private void cmdZoomOut_Click(object sender, EventArgs e)
        {
            // Already fits on screen, so there is nothing to zoom out.
            if (GetCurTrackWidth() <= panelTrackGroup.Width)
            {
                MessageBox.Show("Exceed the max zoom out ratio!");
                return;
            }
            cmdZoomOut.Enabled = true;
            // Doubling the ratio halves the pixel width.
            doZoom(m_listSlideZoomOutRations[m_List.m_nCurrIndex] * 2);
            SelectSegByWavePtr();
        }

        /// <summary>
        /// Stores the ratio for the current slide and re-lays every current-slide segment from its
        /// timeline range, so neighbours keep sharing a boundary pixel. Example at ratio 2, with
        /// the segment 6400–12800 ms after the slide start: Left = 51-1 = 50, right = 101-1 = 100,
        /// Width = 51. bAlighLeft puts the pointer at 0 without touching the scrollbar.
        /// </summary>
        private void doZoom(int nZoomOutRatio, Boolean bAlighLeft = false)
        {
            Cursor.Current = Cursors.WaitCursor;
            m_listSlideZoomOutRations[m_List.m_nCurrIndex] = nZoomOutRatio;
            int nRight;

            foreach (CWaveTrack track in m_WaveTrack)
            {
                foreach (FsWaveSegment tmpSeg in track.m_Item)
                {
                    if (tmpSeg.m_nSlideIndex != m_List.m_nCurrIndex)
                    {
                        continue;
                    }
                    tmpSeg.Left = LenToWidth(tmpSeg.m_nPos - m_SlideList.GetPos(m_List.m_nCurrIndex)) - 1;
                    nRight = LenToWidth(tmpSeg.m_nPosEnd - m_SlideList.GetPos(m_List.m_nCurrIndex)) - 1;
                    tmpSeg.Width = nRight - tmpSeg.Left + 1;
                    tmpSeg.DrawWave();
                }
            }

            UpdateSlideLen();

            if (bAlighLeft)
            {
                SetWavePtr(0);
            }
            else
            { 
                // Keep the pointer on the player position and keep the scrollbar at the same
                // relative place.
                SetWavePtr(fsPlayer.GetPos() - m_SlideList.GetPos(m_List.m_nCurrIndex));
                SetHScrWave(true);
            }
            RefreshRuler(m_SlideList.GetLen(m_List.m_nCurrIndex));

            setZoomBtn();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Places the red pointer at the pixel for nMsTime. If the pointer has run past the visible
        /// right edge, it scrolls one page, but not past Maximum.
        /// </summary>
        private void SetWavePtr(int nMsTime)
        {
            int nLength = LenToWidth(nMsTime) - 1;
            lineRed.Left = nLength;

            if (lineRed.Left - hScrWave.Value >= panelTrackGroup.Width)
            {
                int nNewScrollValue = hScrWave.Value + hScrWave.LargeChange;
                if (nNewScrollValue > hScrWave.Maximum)
                {
                    hScrWave.Value = hScrWave.Maximum;
                }
                else
                {
                    hScrWave.Value = nNewScrollValue;
                }
            }
        }

        private void panelRuler_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                m_bDragLine = true;
                // Clamp the gray line to the ruler's pixel range.
                int nX = Math.Max(0, e.X);
                nX = Math.Min(nX, panelRuler.Width - 1);
                lineGray.Left = nX;
                lineGray.Visible = true;
            }
        }

        private void panelRuler_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && m_bDragLine)
            {
                int nX = Math.Max(0, e.X);
                nX = Math.Min(nX, panelRuler.Width - 1);
                lineGray.Left = nX;
            }
        }

        /// <summary>
        /// A right click opens the segment menu without the volume item. A left release ends the
        /// gray-line drag, seeks to the released pixel when that differs from the player position,
        /// and selects the segment under the pointer. During a seek only the gray line is hidden.
        /// </summary>
        private void panelRuler_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (IsAnyOneSelected())
                {
                    mnuRemove.Enabled = true;
                    mnuSplit.Enabled = IsSplittable();
                }
                else
                {
                    mnuSplit.Enabled = false;
                    mnuRemove.Enabled = false;
                }
                toolStripSeparator2.Visible = false;
                mnuSetVol.Visible = false;
                LvMenu.Show(Cursor.Position);
            }
            if (m_bSeeking)
            {
                lineGray.Visible = false;
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                lineGray.Visible = false;
                int nX = Math.Max(0, e.X);
                nX = Math.Min(nX, panelRuler.Width - 1);

                // Pixel x maps to x × ratio × 64 ms after the slide start; for example x = 100 at
                // ratio 2 is 12800 ms.
                int nFsPos = WidthToLen(nX + 1);
                int nCurPos = m_SlideList.GetPos(m_List.m_nCurrIndex);
                int nCurPosEnd = m_SlideList.GetEnd(m_List.m_nCurrIndex);

                // Keep the target at least one sample before the slide end.
                if (nFsPos >= nCurPosEnd - nCurPos)
                {
                    nFsPos = nCurPosEnd - nCurPos - 64;
                }
                if (nFsPos + nCurPos != fsPlayer.GetPos())
                {
                    lineRed.Left = nX;
                    SeekOnMouseUp(nFsPos);
                }
                m_bDragLine = false;

                // select seg below wavePtr
                SelectSegByWavePtr();
            }
        }
        private void waveSeg_OnCanvasMouseDown(object sender, MouseEventArgs e)
        {
            if (m_bSeeking)
            {
                return;
            }
            FsWaveSegment seg = (sender as FsWaveSegment);
            if (e.Button == MouseButtons.Left)
            {
                // m_nPreX is where the segment was grabbed, in its own coordinates. m_nPrePos and
                // m_nPreLeft let mouse-up detect a move or revert it.
                seg.m_bDrag = true;
                seg.m_nPreX = e.X;
                seg.m_nPrePos = seg.pos;
                seg.m_nPreLeft = seg.Left;

                for (int i = 0; i < m_WaveTrack.Length; i++)
                {
                    if (i == seg.m_nTrackIndex)
                    {
                        // Ctrl and Shift are passed on so the track can extend or toggle the
                        // selection. Other tracks are cleared so selection stays in one track.
                        m_WaveTrack[i].SelectSeg(seg.m_nSegIndex, Global.IsCtrlKeyDown(), Global.IsShiftKeyDown());
                        ToggleTrack(i, true, false);
                    }
                    else
                    {
                        m_WaveTrack[i].DeSelectAll();
                        ToggleTrack(i, false, true);
                    }
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                for (int i = 0; i < m_WaveTrack.Length; i++)
                {
                    if (i == seg.m_nTrackIndex)
                    {
                        // A right click selects only this segment before the menu opens on
                        // mouse-up.
                        m_WaveTrack[i].SelectSeg(seg.m_nSegIndex, false, false);
                        ToggleTrack(i, true, false);
                    }
                    else
                    {
                        m_WaveTrack[i].DeSelectAll();
                        ToggleTrack(i, false, true);
                    }
                }
            }
        }

        /// <summary>
        /// Moves a dragged segment within bounds. It cannot cross its same-slide neighbours, go
        /// left of the slide start, or push its end past the pixel cap. When a bound is hit, the
        /// time snaps to that bound exactly; otherwise it is derived from the new pixel. The slide
        /// length follows live.
        /// </summary>
        private void waveSeg_OnCanvasMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                FsWaveSegment seg = (sender as FsWaveSegment);
                if (m_bSeeking || !seg.m_bDrag)
                {
                    return;
                }
                int nUnderFlow = 0;
                int nMinPos = m_SlideList.GetPos(m_List.m_nCurrIndex);
                // Latest start that still fits within the pixel cap from the slide start.
                int nMaxPos = m_SlideList.GetPos(m_List.m_nCurrIndex) + WidthToLen(MAX_PICBOX_WIDTH) - (seg.m_nPosEnd - seg.m_nPos);

                // e.X is in the segment's own coordinates, which move with Left, so its distance
                // from the grab point is the step to add.
                int nDragDiff = e.X - seg.m_nPreX;
                int nNewLeft = seg.Left + nDragDiff;

                int nTrackIndex = seg.m_nTrackIndex;
                int nSlideIndex = seg.m_nSlideIndex;
                int nCurSegIndex = m_WaveTrack[nTrackIndex].getItemIndex(seg.m_nSegIndex);

                // setting nominal MinPos and MaxPos and Adjusting nNewLeft
                if (nCurSegIndex > 0)
                {
                    FsWaveSegment preSeg = m_WaveTrack[nTrackIndex].m_Item[nCurSegIndex - 1];
                    if (preSeg.m_nSlideIndex == nSlideIndex)
                    {
                        nMinPos = preSeg.m_nPosEnd;
                        // Adjacent segments share one pixel, so the new Left may equal the
                        // previous segment's last pixel.
                        if (nNewLeft < preSeg.Right - 1)
                        {
                            nNewLeft = preSeg.Right - 1;
                            nUnderFlow = -1;
                        }
                    }
                }
                if (nCurSegIndex < m_WaveTrack[nTrackIndex].Count - 1)
                {
                    FsWaveSegment nextSeg = m_WaveTrack[nTrackIndex].m_Item[nCurSegIndex + 1];
                    if (nextSeg.m_nSlideIndex == nSlideIndex)
                    {
                        nMaxPos = nextSeg.m_nPos - (seg.m_nPosEnd - seg.m_nPos);
                        // Mirror rule on the right: the last pixel may overlap the next segment's
                        // first pixel.
                        if (nNewLeft + seg.Width - 1 > nextSeg.Left)
                        {
                            nNewLeft = nextSeg.Left - (seg.Width - 1);
                            nUnderFlow = 1;
                        }
                    }
                }
                if (nNewLeft < 0)
                {
                    nNewLeft = 0;
                    nUnderFlow = -1;
                }
                if (nNewLeft + seg.Width >= MAX_PICBOX_WIDTH)
                {
                    nNewLeft = MAX_PICBOX_WIDTH - seg.Width;
                    nUnderFlow = 1;
                }
                seg.Left = nNewLeft;
                switch (nUnderFlow)
                {
                    case -1:
                        seg.SetPosBoth(nMinPos);
                        break;
                    case 1:
                        seg.SetPosBoth(nMaxPos);
                        break;
                    case 0:
                        // Pixel to time, for example Left 50 at ratio 1 gives 3200 ms after the
                        // slide start, then clamped to the neighbour bounds.
                        int pos = WidthToLen(seg.Left + 1) + m_SlideList.GetPos(m_List.m_nCurrIndex);
                        pos = Math.Max(pos, nMinPos);
                        pos = Math.Min(pos, nMaxPos);
                        seg.SetPosBoth(pos);
                        break;
                }
                UpdateSlideLen();
            }
        }

        /// <summary>
        /// Finishes a drag or opens the context menu. When the project has video, a moved track-0
        /// segment is put back with a message. Otherwise a real move is recorded in history and a
        /// seek rebuilds the play list. A right release opens the menu with the volume item shown.
        /// </summary>
        private void waveSeg_OnCanvasMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                FsWaveSegment seg = (sender as FsWaveSegment);
                if (!seg.m_bDrag)
                {
                    return;
                }
                seg.m_bDrag = false;

                if (m_bVideoExists && seg.m_nTrackIndex == 0 && seg.Left != seg.m_nPreLeft)
                {
                    seg.Left = seg.m_nPreLeft;
                    seg.SetPosBoth(seg.m_nPrePos);
                    UpdateSlideLen();
                    MessageBox.Show(Lang.GetResource(this.Name, "msgCannotMoveSeg", "Cannot move segments in Track 1 because there are video records!"));
                    return;
                }

                int nPosDiff = seg.pos - seg.m_nPrePos;
                if (nPosDiff != 0)
                {
                    UpdateSlideLen();
                    // bHasMoved is true because the segment already sits at its new place; only
                    // the history entry is added.
                    MoveWaveSeg(seg.m_nSegIndex, nPosDiff, true);
                    SeekOnMouseUp(fsPlayer.GetPos() - m_SlideList.GetPos(m_List.m_nCurrIndex));
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (m_bSeeking)
                {
                    return;
                }
                if (IsAnyOneSelected())
                {
                    mnuRemove.Enabled = true;
                    mnuSplit.Enabled = IsSplittable();
                }
                else
                {
                    mnuSplit.Enabled = false;
                    mnuRemove.Enabled = false;
                }
                toolStripSeparator2.Visible = true;
                mnuSetVol.Visible = true;
                LvMenu.Show(Cursor.Position);
            }
        }
        private void hScrWave_ValueChanged(object sender, EventArgs e)
        {
            int nValue = hScrWave.Value;
            // Scrolling slides the whole canvas left by the scroll value.
            panelContainer.Left = -nValue;
        }
        /// <summary>
        /// Inverse of LenToWidth for whole samples: width w covers (w-1) × ratio samples of 64 ms;
        /// for example 51 at ratio 2 gives 6400 ms. Widths of 0 and 1 give 0.
        /// </summary>
        private int WidthToLen(int nWidth)
        {
            if (nWidth <= 1)//magic number
            {
                return 0;
            }
            int nSampleCount = (nWidth - 1) * m_listSlideZoomOutRations[m_List.m_nCurrIndex]; // Magic number
            return nSampleCount * 64;
        }

        /// <summary>
        /// Samples at the current ratio plus one pixel; for example 6400 ms at ratio 2 is 100/2+1 =
        /// 51. Callers subtract 1 to get a left pixel, so offset 0 maps to pixel 0.
        /// </summary>
        private int LenToWidth(int nLength)
        {
            int nSampleCount = nLength / 64;
            return nSampleCount / m_listSlideZoomOutRations[m_List.m_nCurrIndex] + 1; // Magic number
        }
        /// <summary>
        /// Same formula with an explicit ratio, used to test a zoom level before applying it.
        /// </summary>
        private int LenToWidthEx(int nLength, int nZoomOutRatio)
        {
            int nSampleCount = nLength / 64;
            return nSampleCount / nZoomOutRatio + 1; // Magic number
        }
        /// <summary>
        /// Makes the slide end equal the end of the given segment, or of the rightmost
        /// current-slide segment, and shifts every later slide in both tracks by the difference.
        /// Example: slide at 10000 with length 5000, rightmost end 17000: length becomes 7000 and
        /// later slides move +2000. Scroll and zoom controls are left alone while dragging.
        /// </summary>
        private void UpdateSlideLen(FsWaveSegment waveSeg = null)
        {
            if (m_frmSetPos != null && !m_frmSetPos.IsDisposed)
            {
                m_frmSetPos.Close();
                m_frmSetPos = null;
            }

            if (waveSeg == null)
            {
                waveSeg = GetRightMostWaveSeg();
            }

            if (waveSeg.m_nPosEnd != m_SlideList.GetEnd(m_List.m_nCurrIndex))
            {
                int nLen = waveSeg.m_nPosEnd - m_SlideList.GetPos(m_List.m_nCurrIndex);
                int nDiff = nLen - m_SlideList.GetLen(m_List.m_nCurrIndex);
                m_SlideList.SetLen(m_List.m_nCurrIndex, nLen);
                foreach (CWaveTrack track in m_WaveTrack)
                {
                    track.ShiftPos(m_List.m_nCurrIndex + 1, nDiff);
                }
            }
            if (!IsDragging())
            {
                SetHScrWave(false);
                setZoomBtn();
            }
        }

        private void mnuSplit_Click(object sender, EventArgs e)
        {
            if (m_bSeeking)
            {
                return;
            }
            // One undo step even when both tracks are split.
            m_History.StartGroup();
            for (int i = 0; i < m_WaveTrack.Length; i++)
            {
                if (m_WaveTrack[i].m_bSelected)
                {
                    SplitTrack(i, true);
                }
            }
            m_History.EndGroup();
        }

        /// <summary>
        /// Removes every selected segment in selected tracks as one undo step, then fixes the slide
        /// length and reseeks. Track 0 refuses when the collected count reaches its number of
        /// current-slide segments, since the slide must keep one, and refuses entirely when the
        /// project has video.
        /// </summary>
        private void mnuRemove_Click(object sender, EventArgs e)
        {
            List<int> listSegIndex = new List<int>();
            foreach (CWaveTrack track in m_WaveTrack)
            {
                if (!track.m_bSelected)
                {
                    continue;
                }
                foreach (FsWaveSegment waveSeg in track.m_Item)
                {
                    if (waveSeg.Selected)
                    {
                        listSegIndex.Add(waveSeg.m_nSegIndex);
                    }
                }
            }
            // cannot remove all segments in track1
            if (m_WaveTrack[0].m_bSelected)
            {
                int nCurSegCount = 0;
                foreach (FsWaveSegment seg in m_WaveTrack[0].m_Item)
                {
                    if (seg.m_nSlideIndex == m_List.m_nCurrIndex)
                    {
                        nCurSegCount++; 
                    }
                    else if (seg.m_nSlideIndex > m_List.m_nCurrIndex)
                    {
                        break;
                    }
                }
                if (listSegIndex.Count >= nCurSegCount)
                {
                    MessageBox.Show(Lang.GetResource(this.Name, "msgCannotRemoveAllSeg", ""));
                    return;
                }
                if (m_bVideoExists)
                {
                    MessageBox.Show(Lang.GetResource(this.Name, "msgCannotRemoveSeg", "Cannot remove segments in Track 1 because there are video records!"));
                    return;
                }
            }
            if (listSegIndex.Count > 0)
            {
                m_History.StartGroup();
                RemoveWaveSegGroup(listSegIndex);

                // update Pos/Len
                UpdateSlideLen();
                SeekOnMouseUp(fsPlayer.GetPos() - m_SlideList.GetPos(m_List.m_nCurrIndex));
                m_History.EndGroup();
            }
        }

        /// <summary>
        /// Opens the volume dialog for the single selected current-slide segment and applies the
        /// difference as a relative adjustment; for example 100 set to 150 adds 50. A second
        /// selected segment aborts with a message, and Cancel or an unchanged value does nothing.
        /// </summary>
        private void mnuSetVol_Click(object sender, EventArgs e)
        {
            if (m_bSeeking)
            {
                return;
            }
            if (fsPlayer.PlayState == 1)
            {
                cmdPlay.PerformClick();
            }

            FsWaveSegment selectedSeg = null;
            foreach (CWaveTrack track in m_WaveTrack)
            {
                foreach (FsWaveSegment seg in track.m_Item)
                {
                    if (seg.Selected && seg.m_nSlideIndex == m_List.m_nCurrIndex)
                    {
                        if (selectedSeg != null)
                        {
                            MessageBox.Show("Cannot set volume of more than one wave segment!");
                            return;
                        }
                        selectedSeg = seg;
                    }
                }
            }
            if (selectedSeg == null)
            {
                return;
            }

            frmSetVol frmSetVol1 = new frmSetVol(selectedSeg.m_nVolPercent, true);
            frmSetVol1.OnSetVol += new EventHandler<SetVolEventArgs>(frmSetVol_OnSetVol);
            if (frmSetVol1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            int nVolAdjust = m_nVolDialogReturn - selectedSeg.m_nVolPercent;
            if (nVolAdjust == 0)
            {
                return;
            }
            BatchVolAdjust(nVolAdjust);
        }

        private void frmSetVol_OnSetVol(object sender, SetVolEventArgs e)
        {
            // Asks the dialog to close and keeps the chosen volume for mnuSetVol_Click.
            e.bWantCloseForm = true;
            m_nVolDialogReturn = e.Vol;
        }

        /// <summary>
        /// Splits at the player position the first current-slide segment whose interior contains
        /// the red pointer, at least 2 px from its left edge and 3 px from its right. With
        /// bOnlySelectedSeg, an unselected hit stops the search without splitting.
        /// </summary>
        private void SplitTrack(int nTrackIndex, bool bOnlySelectedSeg = false)
        {
            foreach (FsWaveSegment waveSeg in m_WaveTrack[nTrackIndex].m_Item)
            {
                if (waveSeg.m_nSlideIndex != m_List.m_nCurrIndex ||
                    lineRed.Left <= waveSeg.Left + 1 ||
                    lineRed.Left >= waveSeg.Right - 2)
                {
                    continue;
                }

                if (bOnlySelectedSeg && !waveSeg.Selected)
                {
                    break;
                }
                SplitWaveSeg(waveSeg.m_nSegIndex);
                SelectSegByWavePtr();
                break;
            }
        }

        private void lineRed_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Y < panelRuler.Height)
            {
                // lineRed is a 1-pixel column over the ruler and tracks. Presses in its ruler part
                // are forwarded with X shifted into ruler coordinates, so clicking the pointer
                // still drags.
                panelRuler_MouseDown(panelRuler, new MouseEventArgs(e.Button, e.Clicks, e.X + lineRed.Left, e.Y, e.Delta));
            }
        }

        private void lineRed_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_bDragLine)
            {
                panelRuler_MouseMove(panelRuler, new MouseEventArgs(e.Button, e.Clicks, e.X + lineRed.Left, e.Y, e.Delta));
            }
        }

        private void lineRed_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_bDragLine)
            {
                panelRuler_MouseUp(panelRuler, new MouseEventArgs(e.Button, e.Clicks, e.X + lineRed.Left, e.Y, e.Delta));
            }
        }

        /// <summary>
        /// Sets, clears or flips a track's selected flag and shades its header darker when
        /// selected.
        /// </summary>
        private void ToggleTrack(int nIndex, bool bForceSelect = false, bool bForceDeSelect = false)
        {
            if (bForceSelect)
            {
                m_WaveTrack[nIndex].m_bSelected = true;
            }
            else if (bForceDeSelect)
            {
                m_WaveTrack[nIndex].m_bSelected = false;
            }
            else
            {
                m_WaveTrack[nIndex].m_bSelected = !m_WaveTrack[nIndex].m_bSelected;
            }
            if (m_WaveTrack[nIndex].m_bSelected)
            {
                m_TrackHeader[nIndex].BackColor = Color.FromArgb(192, 192, 192);
            }
            else
            {
                m_TrackHeader[nIndex].BackColor = Color.FromArgb(224, 224, 224);
            }
        }

        private void panelTrackHeader_Click(object sender, EventArgs e)
        {
            // Selects the clicked header's track, deselects the other, then selects the segment
            // under the pointer.
            int nIndex = sender == m_TrackHeader[0] ? 0 : 1;

            for (int i = 0; i < m_WaveTrack.Length; i++)
            {
                if (i == nIndex)
                {
                    ToggleTrack(i, true, false);
                }
                else
                {
                    ToggleTrack(i, false, true);
                }
            }
            SelectSegByWavePtr();
        }

        /// <summary>
        /// Clears all segment selections, then in each selected track selects current-slide
        /// segments whose span [Left, Right-1) contains the pointer pixel. On a shared boundary
        /// pixel only the right-hand segment matches.
        /// </summary>
        private void SelectSegByWavePtr()
        {
            foreach (CWaveTrack track in m_WaveTrack)
            {
                track.DeSelectAll();
                if (!track.m_bSelected)
                {
                    continue;
                }
                foreach (FsWaveSegment seg in track.m_Item)
                {
                    if (seg.m_nSlideIndex == m_List.m_nCurrIndex &&
                        lineRed.Left >= seg.Left &&
                        lineRed.Left < seg.Right - 1
                        )
                    {
                        track.SelectSeg(seg.m_nSegIndex, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Canvas width of the current slide: the right edge of its rightmost segment in either
        /// track.
        /// </summary>
        private int GetCurTrackWidth()
        {
            FsWaveSegment waveSeg = GetRightMostWaveSeg();
            return waveSeg.Right;
        }

        private FsWaveSegment GetRightMostWaveSeg()
        {
            FsWaveSegment waveSeg = null;
            foreach (CWaveTrack track in m_WaveTrack)
            {
                foreach (FsWaveSegment seg in track.m_Item)
                {
                    if (seg.m_nSlideIndex == m_List.m_nCurrIndex)
                    {
                        if (waveSeg != null)
                        {
                            if (seg.Right > waveSeg.Right)
                            {
                                waveSeg = seg;
                            }
                        }
                        else
                        {
                            waveSeg = seg;
                        }
                    }
                }
            }
            return waveSeg;
        }

        private void RemoveWaveSegGroup(List<int> listSegIndex)
        {
            foreach (int nSegIndex in listSegIndex)
            {
                RemoveWaveSeg(nSegIndex);
            }
        }

        /// <summary>
        /// Removes a segment by index, recording it in history unless bInHistory is set, so a
        /// replay does not add a new entry. Removing the segment that defined the slide end
        /// shortens the slide.
        /// </summary>
        public void RemoveWaveSeg(int nSegIndex, Boolean bInHistory=false)
        {
            FsWaveSegment seg = GetWaveSegBySegIndex(nSegIndex);
            if (!bInHistory)
            {
                m_History.ActionAdd("Remove", seg, 0, 0, 0);
            }
            //remove from m_Item
            int nTrackIndex = seg.m_nTrackIndex;
            int nItemIndex = m_WaveTrack[nTrackIndex].getItemIndex(nSegIndex);
            int nSegPosEnd = seg.posEnd;
            m_WaveTrack[nTrackIndex].Remove(nItemIndex);

            if (nSegPosEnd == m_SlideList.GetEnd(m_List.m_nCurrIndex))
            {
                UpdateSlideLen();
            }
            SetToolbar();
        }

        /// <summary>
        /// Creates a segment for nDuration ms of strSrcFile from nSrcPos, placed at nPos on the
        /// timeline, samples its wave, and adds it to the track. A new source file is appended to
        /// m_listSrcFiles, and a segment ending past the slide end lengthens the slide. History is
        /// skipped when bInHistory is set.
        /// </summary>
        public void InsertWaveSeg(int nTrackIndex, int nSegIndex, String strSrcFile, int nPos, int nDuration, int nSrcPos = 0, int nVolPercent = 100, Boolean bInHistory = false)
        {
            FsWaveSegment seg = LoadWaveSeg(nSegIndex);
            seg.Parent = m_WaveTrack[nTrackIndex].Parent;

            // Pixel placement shares boundary pixels with neighbours, as in doZoom.
            seg.Left = LenToWidth(nPos - m_SlideList.GetPos(m_List.m_nCurrIndex)) - 1;
            int nRight = LenToWidth(nPos + nDuration - m_SlideList.GetPos(m_List.m_nCurrIndex)) - 1;
            seg.Width = nRight - seg.Left + 1;

            // The sampler is told whether the source is the project file.
            int bIsFs = (strSrcFile == m_listSrcFiles[0] ? 1 : 0);

            // One sample per 64 ms; for example 6400 ms gives 100 samples.
            Int16[] samples = new Int16[nDuration / 64];
            GetWaveSamples(strSrcFile, samples, 
                nSrcPos, nSrcPos + nDuration, 
                nDuration / 64, bIsFs);

            m_WaveTrack[nTrackIndex].Add(seg, nSegIndex, 
                m_List.m_nCurrIndex, nTrackIndex, 
                nPos, nPos + nDuration, 
                samples, strSrcFile, 
                nSrcPos, nSrcPos + nDuration, nVolPercent);
            seg.Visible = true;

            bool bIsNewFile = (m_listSrcFiles.IndexOf(strSrcFile) >= 0 ? false : true);
            if (bIsNewFile)
            {
                m_listSrcFiles.Add(strSrcFile);
            }

            if (seg.posEnd > m_SlideList.GetEnd(m_List.m_nCurrIndex))
            {
                UpdateSlideLen(seg);
            }
            if (!bInHistory)
            {
                m_History.ActionAdd("Insert", seg, 0, 0, 0);
            }
            SetToolbar();
        }

        /// <summary>
        /// Splits a segment at nSplitPos, or at the player position when -1, into two segments that
        /// keep the source file, volume and contiguous source ranges. The original is then removed.
        /// Both the pixel split and the time split must fall strictly inside the segment. It does
        /// nothing during a seek and pauses playback first.
        /// </summary>
        public void SplitWaveSeg(int nSegIndex, int nSplitPos = -1, Boolean bInHistory = false)
        {

            Cursor.Current = Cursors.WaitCursor;

            if (m_bSeeking)
            {
                return;
            }
            if (fsPlayer.PlayState == 1)
            {
                cmdPlay.PerformClick();
            }

            FsWaveSegment seg = GetWaveSegBySegIndex(nSegIndex);
            int nTrackIndex = seg.m_nTrackIndex;
            int nSlideIndex = m_List.m_nCurrIndex;

            int nSplitLineLeft = 0;
            if (nSplitPos == -1)
            {
                nSplitLineLeft = lineRed.Left - seg.Left;
                nSplitPos = fsPlayer.GetPos();

                // Align the split time to the 64 ms grid.
                nSplitPos -= nSplitPos % 64;
            }
            else
            {
                nSplitPos -= nSplitPos % 64;
                // Pixel offset of the split inside the segment, computed the same way as segment
                // Left values.
                nSplitLineLeft = LenToWidth(nSplitPos - m_SlideList.GetPos(m_List.m_nCurrIndex)) - 1 - seg.Left;
            }

            if (nSplitLineLeft <= 0 || nSplitLineLeft >= seg.Width - 1)
            {
                MessageBox.Show("Split line is out of range!");
                return;
            }

            if (nSplitPos <= seg.pos || nSplitPos >= seg.posEnd)
            {
                MessageBox.Show("Split position is out of range!");
                return;
            }

            if (!bInHistory)
            {
                m_History.ActionAdd("Split", seg, 0, 0, nSplitPos);
            }

            // split samples
            int nSplitIndex = (int)((long)seg.m_Samples.Length * (nSplitPos - seg.pos) / seg.Duration);
            Int16[] leftSamples = seg.m_Samples.Take(nSplitIndex).ToArray();
            Int16[] rightSamples = seg.m_Samples.Skip(nSplitIndex).ToArray();

            // split
            CWaveTrack waveTrack = m_WaveTrack[nTrackIndex];

            int nNewSegIndex = 0;
            // Track 0 reserves 2k for slide k's first segment, so new pieces start at 2 × (Rows+1)
            // until MaxSegIndex is past that range; then MaxSegIndex + 2 is used.
            if (nTrackIndex == 0 && waveTrack.MaxSegIndex <= 2 * m_List.Rows())
            {
                nNewSegIndex = 2 * (m_List.Rows() + 1);
            }
            else
            {
                nNewSegIndex = waveTrack.MaxSegIndex + 2;
            }

            FsWaveSegment leftSeg = LoadWaveSeg(nNewSegIndex);
            leftSeg.Left = seg.Left;
            leftSeg.Width = nSplitLineLeft + 1;
            leftSeg.Parent = waveTrack.Parent;
            // The left piece keeps the original source start and ends at the matching source
            // offset.
            waveTrack.Add(leftSeg, nNewSegIndex, nSlideIndex, nTrackIndex, seg.pos, nSplitPos, leftSamples, seg.m_strSrcFile, seg.m_nSrcPos, seg.m_nSrcPos + nSplitPos - seg.pos, seg.m_nVolPercent);

            // The right piece's index uses MaxSegIndex read after the left piece was added.
            FsWaveSegment rightSeg = LoadWaveSeg(waveTrack.MaxSegIndex + 2);
            // Left and right share the split pixel, so their widths add up to the original width
            // plus one.
            rightSeg.Left = seg.Left + nSplitLineLeft;
            rightSeg.Width = seg.Width - nSplitLineLeft;
            rightSeg.Parent = waveTrack.Parent;
            waveTrack.Add(rightSeg, rightSeg.m_nSegIndex, nSlideIndex, nTrackIndex, nSplitPos, seg.posEnd, rightSamples, seg.m_strSrcFile, seg.m_nSrcPos + nSplitPos - seg.pos, seg.m_nSrcPosEnd, seg.m_nVolPercent);
            waveTrack.Remove(waveTrack.getItemIndex(seg.m_nSegIndex));

            leftSeg.Visible = true;
            rightSeg.Visible = true;

            SetToolbar();

            Cursor.Current = Cursors.Default;
        }

        // Merge wavesegment that separated by nSplitPos;
        public void MergeWaveSeg(int nDstSegIndex, int nSplitPos, int nTrackIndex)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Joins a current-slide segment ending at nSplitPos with the next segment in the list,
            // undoing a split. The right segment must start where the left ends on both the
            // timeline and the source, with the same file and volume. The widths overlap by the
            // shared pixel.
            CWaveTrack targetTrack = m_WaveTrack[nTrackIndex];
            FsWaveSegment leftSeg = null, rightSeg = null;
            foreach (FsWaveSegment seg in targetTrack.m_Item)
            {
                if (leftSeg != null)
                {
                    rightSeg = seg;
                    break;
                }
                if (seg.m_nSlideIndex == m_List.m_nCurrIndex && seg.posEnd == nSplitPos)
                {
                    leftSeg = seg;
                }
            }
            if (leftSeg == null)
            {
                MessageBox.Show("Failed to find left waveSeg!");
                return;
            }
            if (rightSeg == null ||
                rightSeg.m_nSlideIndex != m_List.m_nCurrIndex ||
                rightSeg.pos != leftSeg.posEnd ||
                rightSeg.m_strSrcFile != leftSeg.m_strSrcFile ||
                rightSeg.m_nSrcPos != leftSeg.m_nSrcPosEnd ||
                rightSeg.m_nVolPercent != leftSeg.m_nVolPercent
                )
            {
                MessageBox.Show("Failed to find right waveSeg!");
                return;
            }

            // merge samples
            Int16[] samples = new Int16[leftSeg.m_Samples.Length + rightSeg.m_Samples.Length];
            Array.Copy(leftSeg.m_Samples, samples, leftSeg.m_Samples.Length);
            Array.Copy(rightSeg.m_Samples, 0, samples, leftSeg.m_Samples.Length, rightSeg.m_Samples.Length);

            // merge
            FsWaveSegment newSeg = LoadWaveSeg(nDstSegIndex);
            newSeg.Left = leftSeg.Left;
            newSeg.Width = leftSeg.Width + rightSeg.Width - 1;
            newSeg.Parent = targetTrack.Parent;
            m_WaveTrack[nTrackIndex].Add(newSeg, nDstSegIndex, m_List.m_nCurrIndex, nTrackIndex, leftSeg.pos, rightSeg.posEnd, samples, leftSeg.m_strSrcFile, leftSeg.m_nSrcPos, rightSeg.m_nSrcPosEnd, leftSeg.m_nVolPercent);
            newSeg.Visible = true;

            // remove leftSeg, rightSeg
            targetTrack.Remove(targetTrack.getItemIndex(leftSeg.m_nSegIndex));
            targetTrack.Remove(targetTrack.getItemIndex(rightSeg.m_nSegIndex));

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Shifts a segment by nPosDiff ms and records the move unless bInHistory is set. With
        /// bHasMoved the segment is already in place, as after a drag, so only the history entry is
        /// written.
        /// </summary>
        public void MoveWaveSeg(int nSegIndex, int nPosDiff, bool bHasMoved = false, bool bInHistory = false)
        {
            FsWaveSegment seg = GetWaveSegBySegIndex(nSegIndex);
            if (!bInHistory)
            {
                m_History.ActionAdd("Move", seg, nPosDiff, 0, 0);
            }

            SetToolbar();
            if (bHasMoved)
            {
                return;
            }
            seg.SetPosBoth(seg.pos + nPosDiff);
            seg.Left = LenToWidth(seg.pos - m_SlideList.GetPos(m_List.m_nCurrIndex)) - 1;

            UpdateSlideLen();
        }

        /// <summary>
        /// Changes a segment's volume by nVolDiff percentage points and redraws it. A missing
        /// segment or a result below 0 is ignored.
        /// </summary>
        public void VolAdjust(int nSegIndex, int nVolDiff, bool bInHistory = false)
        {
            FsWaveSegment seg = GetWaveSegBySegIndex(nSegIndex);
            if (seg == null || seg.m_nVolPercent + nVolDiff < 0)
            {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            seg.m_nVolPercent += nVolDiff;
            seg.DrawWave();
            if (!bInHistory)
            {
                m_History.ActionAdd("VolAdjust", seg, 0, nVolDiff, 0);
            }
            SetToolbar();

            Cursor.Current = Cursors.Default;
        }

        private void panelTrack_MouseDown(object sender, MouseEventArgs e)
        {
            // A click on empty track space selects that track, deselects the other, and clears all
            // segment selections.
            int nIndex = sender == m_TrackBody[0] ? 0 : 1;

            for (int i = 0; i < m_WaveTrack.Length; i++)
            {
                m_WaveTrack[i].DeSelectAll();
                if (i == nIndex)
                {
                    ToggleTrack(i, true, false);
                }
                else
                {
                    ToggleTrack(i, false, true);
                }
            }
        }

        /// <summary>
        /// New segment control wired to the drag and menu handlers, at Top 1 inside its track.
        /// Callers set its position, width and parent.
        /// </summary>
        private FsWaveSegment LoadWaveSeg(int nSegIndex)
        {
            FsWaveSegment waveSeg = new FsWaveSegment();
            waveSeg.MouseDown += new MouseEventHandler(waveSeg_OnCanvasMouseDown);
            waveSeg.MouseMove += new MouseEventHandler(waveSeg_OnCanvasMouseMove);
            waveSeg.MouseUp += new MouseEventHandler(waveSeg_OnCanvasMouseUp);
            waveSeg.m_nSegIndex = nSegIndex;
            waveSeg.Left = 0;
            waveSeg.Top = 1;

            return waveSeg;
        }

        /// <summary>
        /// Last-resort exit when the play list cannot be built. It waits for any seek, pauses,
        /// backdates the heartbeat, stops the player, deletes the temp folder and ends the process
        /// without saving.
        /// </summary>
        private void ForceClose()
        {
            while (m_bSeeking)
            {
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
            }
            ExecStop(false);
            tmrTouchReg.Enabled = false;
            FsRegistry.SaveSetting("configure", "touchTime", DateTime.Now.AddSeconds(-10).ToString("yyyy/M/d HH:mm:ss"));

            fsPlayer.Stop();
            // delete temp folder
            Global.FsDeleteFolder(m_strAdvTmpFolder);
            Environment.Exit(0);
        }

        /// <summary>
        /// True if a selected current-slide segment contains the pointer with the same margins
        /// SplitTrack uses, so the Split item is enabled only when a split would happen.
        /// </summary>
        private bool IsSplittable()
        {
            foreach (CWaveTrack track in m_WaveTrack)
            {
                foreach (FsWaveSegment seg in track.m_Item)
                {
                    if (seg.m_nSlideIndex == m_List.m_nCurrIndex &&
                        seg.Selected &&
                        lineRed.Left > seg.Left + 1 &&
                        lineRed.Left < seg.Right - 2
                        )
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        private bool IsAnyOneSelected()
        {
            foreach (CWaveTrack track in m_WaveTrack)
            {
                foreach (FsWaveSegment seg in track.m_Item)
                {
                    if (seg.m_nSlideIndex == m_List.m_nCurrIndex && seg.Selected)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Interaction items need remapping only if some exist or were deleted, and the frame list
        /// either ends at a different source position than the last slide or maps any range
        /// anywhere but onto itself.
        /// </summary>
        private bool NeedChangeInteIndex()
        {
            if (m_InteList.Count() + m_InteList.DelCount() == 0)
            {
                return false;
            }

            if (m_frameSegList.m_Item[m_frameSegList.Count - 1].m_nSrcPosEnd != Convert.ToInt32(m_List.GetEnd(m_List.Rows() - 1)))
            {
                return true;
            }

            foreach (CFrameSeg seg in m_frameSegList.m_Item)
            {
                if (seg.m_nPos != seg.m_nSrcPos || seg.m_nPosEnd != seg.m_nSrcPosEnd)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Remaps interaction items onto the new timeline by walking items and frame segments
        /// together; both are assumed sorted by position. Items in a normal frame segment shift by
        /// posEnd − srcEnd, and items in a cut source range are dropped. Example: segment at
        /// 5001–9000 from source 8001–12000 moves an item at 10000 to 7000. An empty result becomes
        /// one placeholder item at -1.
        /// </summary>
        private bool SaveInteIndex(String strDstFile)
        {
            if (m_InteList.Count() == 0)
            {
                m_InteList.Save(strDstFile);
                return true;
            }
            List<CInteItem> orgList = new List<CInteItem>();
            m_InteList.GetInteAry(orgList);
            List<CInteItem> newList = new List<CInteItem>();
            int i = 0;
            int j = 0;

            // traverse orgList & FrameArray, compute new inteList
            do
            {
                CFrameSeg frameSeg = m_frameSegList.m_Item[j];
                CInteItem inte = orgList[i];
                // Held-frame segments have no source range to map, so skip to the next segment.
                if (frameSeg.m_nSrcPos == frameSeg.m_nSrcPosEnd)
                {
                    j++;
                    continue;
                }
                // 1-ms bridge across a source jump: only an item at the last source ms before the
                // jump target is kept, and earlier ones fall in the cut.
                if (frameSeg.m_nPos + 1== frameSeg.m_nPosEnd)
                {
                    if (inte.m_nPos >= frameSeg.m_nSrcPosEnd)
                    {
                        j++;
                        continue;
                    }
                    if (inte.m_nPos < frameSeg.m_nSrcPosEnd - 1)
                    {
                        i++;
                        continue;
                    }
                    int nDiff = frameSeg.m_nPosEnd - frameSeg.m_nSrcPosEnd;
                    CInteItem insert = new CInteItem();
                    insert.m_nPos = inte.m_nPos + nDiff;
                    insert.m_strTitle = inte.m_strTitle;
                    newList.Add(insert);
                    i++;
                    continue;
                }

                // Past this segment's source range, so move to the next segment.
                if (inte.m_nPos >= frameSeg.m_nSrcPosEnd)
                {
                    j++;
                    continue;
                }
                // Before this segment's source start, meaning inside cut material, so drop the
                // item.
                if (inte.m_nPos < frameSeg.m_nSrcPos)
                {
                    i++;
                    continue;
                }
                int nDiff2 = frameSeg.m_nPosEnd - frameSeg.m_nSrcPosEnd;
                CInteItem insert2 = new CInteItem();
                insert2.m_nPos = inte.m_nPos + nDiff2;
                insert2.m_strTitle = inte.m_strTitle;
                newList.Add(insert2);
                i++;
            } while (i < orgList.Count && j < m_frameSegList.Count);

            if (newList.Count == 0)
            {
                CInteItem add = new CInteItem();
                add.m_nPos = -1;
                newList.Add(add);
            }
            CInteList newInteList = new CInteList();
            newInteList.LoadAry(newList, m_SlideList.Duration);
            newInteList.Save(strDstFile);

            return true;
        }

        /// <summary>
        /// Copies title, positions, date, URL and end of each list row into the edited timeline.
        /// </summary>
        private void InitSlideList()
        {
            m_SlideList.RemoveAll();
            for (int i = 0; i < m_List.Rows(); i++)
            {
                FspIndex fi = m_List.item(i);
                m_SlideList.Add(fi.Title, fi.Pos.ToString(), fi.RecDate, fi.Url, fi.PosEnd);
            }
        }

        private void SetCtrlsEnabled(Boolean bEnable)
        {
            // Only the cursor changes; controls stay enabled.
            if (bEnable)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
            }
        }

        /// <summary>
        /// Rebuilds everything the player needs from the current edit. It writes PlayList.txt,
        /// merges track 0 and track 1 into audio lists, and derives m_frameSegList mapping the
        /// edited timeline onto source frames. It then cuts the timeline into audio pieces in which
        /// track 2 overrides track 1, and packs both lists into native buffers for fsPlayer. It
        /// returns false if the frame list is not continuous.
        /// </summary>
        private unsafe Boolean SetPlayList(bool bMute = false)
        {
            using (StreamWriter file = new StreamWriter(m_strAdvTmpFolder + "\\PlayList.txt", false, Encoding.Default))
            {
                for (int i = 0; i < m_listSrcFiles.Count; i++)
                {
                    // S lines list source files with a 0-based index; A lines below write
                    // fileIndex in the same numbering.
                    file.WriteLine("S, " + i.ToString() + ", " + m_listSrcFiles[i]);
                }
                // merge wave segments
                int j = 0;
                CAudioSegList[] audioSegList = new CAudioSegList[] { new CAudioSegList(), new CAudioSegList() };
                for (int i = 0; i < m_List.Rows(); i++)
                {
                    // A slide never opened and without a URL plays its original range of the
                    // project file, file index 1, unchanged.
                    if (!m_listHasInitSlides[i] && m_List.GetUrl(i) == "")
                    {
                        audioSegList[0].Add(m_SlideList.GetPos(i), m_SlideList.GetEnd(i), 
                            1, Convert.ToInt32(m_List.GetPos(i)), Convert.ToInt32(m_List.GetEnd(i)),
                            m_nVolPercent, 0, -1, -1);
                        continue;
                    }
                    // j continues across slides, so track-0 items must be ordered by slide.
                    while (j < m_WaveTrack[0].Count)
                    {
                        FsWaveSegment fseg = m_WaveTrack[0].m_Item[j];
                        if (fseg.m_nSlideIndex != i)
                        {
                            break;
                        }
                        audioSegList[0].Add(fseg.pos, fseg.posEnd, 
                            m_listSrcFiles.IndexOf(fseg.m_strSrcFile) + 1,
                            fseg.m_nSrcPos, fseg.m_nSrcPosEnd, fseg.m_nVolPercent, 0, -1, -1);
                        j++;
                    }
                }
                audioSegList[0].Optimize();
                // All track-2 segments, tagged with their track index.
                for (j = 0; j < m_WaveTrack[1].m_Item.Count; j++)
                {
                    FsWaveSegment fseg = m_WaveTrack[1].m_Item[j];
                    audioSegList[1].Add(fseg.pos, fseg.posEnd,
                        m_listSrcFiles.IndexOf(fseg.m_strSrcFile) + 1, 
                        fseg.m_nSrcPos, fseg.m_nSrcPosEnd, fseg.m_nVolPercent, fseg.m_nTrackIndex, -1, -1);
                }
                audioSegList[1].Optimize();

                // combine seg from audioseglist[0] with slideList and audioSegList[1]
                m_frameSegList.m_Item.Clear();

                // Before the first audio segment
                if (audioSegList[0].m_Item[0].m_nPos > 0)
                {
                    // Before the first track-1 audio, the frame holds source position 0.
                    m_frameSegList.Add(
                        0, audioSegList[0].m_Item[0].m_nPos,
                        0, 0, -1);
                }

                int nCount = 0;
                foreach (CAudioSeg audioSeg in audioSegList[0].m_Item)
                {
                    // Each track-1 piece maps frames one-to-one with its audio.
                    m_frameSegList.Add(
                        audioSeg.m_nPos, audioSeg.m_nPosEnd,
                        audioSeg.m_nSrcPos, audioSeg.m_nSrcPosEnd, -1);
                    if (nCount < audioSegList[0].Count - 1)
                    {
                        CAudioSeg nextAudioSeg = audioSegList[0].m_Item[nCount + 1];
                        if (audioSeg.m_nPosEnd < nextAudioSeg.m_nPos)
                        {
                            // A gap between pieces holds the last source frame. If a slide starts
                            // inside the gap, the gap is split there so that slide starts on its
                            // own frame segment.
                            m_frameSegList.Add(
                                audioSeg.m_nPosEnd, nextAudioSeg.m_nPos,
                                audioSeg.m_nSrcPosEnd, audioSeg.m_nSrcPosEnd, -1);
                            for (int i = 1; i < m_SlideList.Count; i++) {
                                if (m_SlideList.GetPos(i) > audioSeg.m_nPosEnd && m_SlideList.GetPos(i) < nextAudioSeg.m_nPos) {
                                    m_frameSegList.m_Item[m_frameSegList.Count - 1].m_nPosEnd = m_SlideList.GetPos(i);
                                    m_frameSegList.Add(
                                        m_SlideList.GetPos(i), nextAudioSeg.m_nPos,
                                        audioSeg.m_nSrcPosEnd, audioSeg.m_nSrcPosEnd, -1);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // After the last piece, hold its final frame until the end of the
                        // timeline.
                        if (audioSeg.m_nPosEnd < m_SlideList.Duration)
                        {
                            m_frameSegList.Add(
                                audioSeg.m_nPosEnd, m_SlideList.Duration,
                                audioSeg.m_nSrcPosEnd, audioSeg.m_nSrcPosEnd, -1);
                        }
                    }
                    nCount++;
                }

                // Adjust m_frameSegList for FS_FrameSegment List
                for (int i = m_frameSegList.Count - 1; i >= 1; i--)
                {
                    // Where the source jumps forward between neighbours, the later segment starts
                    // 1 ms later and a 1-ms bridge is inserted between them. Example:
                    // 0–5000/0–5000 then 5000–9000/8000–12000 becomes a bridge 5000–5001/5000–8001
                    // and 5001–9000/8001–12000.
                    if (m_frameSegList.m_Item[i - 1].m_nSrcPosEnd < m_frameSegList.m_Item[i].m_nSrcPos)
                    {
                        m_frameSegList.m_Item[i].m_nPos += 1;
                        m_frameSegList.m_Item[i].m_nSrcPos += 1;
                        m_frameSegList.Add(
                            m_frameSegList.m_Item[i - 1].m_nPosEnd, m_frameSegList.m_Item[i].m_nPos,
                            m_frameSegList.m_Item[i - 1].m_nSrcPosEnd, m_frameSegList.m_Item[i].m_nSrcPos, i);
                    }
                }
                // Likewise bridge from source 0 if the first segment starts elsewhere.
                if (m_frameSegList.m_Item[0].m_nSrcPos != 0)
                {
                    m_frameSegList.m_Item[0].m_nPos += 1;
                    m_frameSegList.m_Item[0].m_nSrcPos += 1;
                    m_frameSegList.Add(
                        0, m_frameSegList.m_Item[0].m_nPos, 
                        0, m_frameSegList.m_Item[0].m_nSrcPos, 0);
                }

                int nPos = 0;
                int nSrcPos = 0;
                foreach (CFrameSeg frameSeg in m_frameSegList.m_Item)
                {
                    // Each frame segment must start exactly where the previous one ended, both on
                    // the timeline and in the source.
                    if (frameSeg.m_nPos != nPos || frameSeg.m_nSrcPos != nSrcPos)
                    {
                        MessageBox.Show("Error occured while checking continuity of frame segments! This program will now exit!");
                        return false;
                    }
                    nPos = frameSeg.m_nPosEnd;
                    nSrcPos = frameSeg.m_nSrcPosEnd;
                }

                // Before sending PlayList to OCX, we have to compute acSegment in each position
                int x, y;
                int nTrackIndex = 0;
                int nItemIndex = 0;
                int nStartPos = 0;
                int nEndPos = 0;
                List<FS_AudioSegment> audioPlayList=new List<FS_AudioSegment>();

                // Sweep the timeline in pieces with one source each. Example: track 1 at 0–10000
                // and track 2 at 3000–5000 give 0–3000 from track 1, 3000–5000 from track 2 and
                // 5000–10000 from track 1, resuming at source offset 5000.
                while (nEndPos < m_SlideList.Duration)
                {
                    getAudioLocation(audioSegList, nStartPos, ref nTrackIndex, ref nItemIndex);
                    nEndPos = getNextAudioSegPos(audioSegList, nStartPos, nTrackIndex, nItemIndex);
                    FS_AudioSegment fsaseg = new FS_AudioSegment();
                    fsaseg.pos = (uint)nStartPos;
                    fsaseg.posEnd = (uint)nEndPos;
                    if (nTrackIndex == -1)
                    {
                        // No audio covers this piece: file index -1 and no source range.
                        fsaseg.fileIndex = -1;
                    }
                    else
                    {
                        fsaseg.fileIndex = audioSegList[nTrackIndex].m_Item[nItemIndex].m_nFileIndex - 1;
                        // Offset into the covering segment, carried over to the source range.
                        x = (int)(fsaseg.pos - audioSegList[nTrackIndex].m_Item[nItemIndex].m_nPos);
                        y = (int)(fsaseg.posEnd - fsaseg.pos);
                        fsaseg.srcPos = (uint)(audioSegList[nTrackIndex].m_Item[nItemIndex].m_nSrcPos + x);
                        fsaseg.srcPosEnd = (uint)(fsaseg.srcPos + y);
                        // Muted seeks keep the pieces but set every volume to 0.
                        fsaseg.volPercent = (bMute ? 0 : audioSegList[nTrackIndex].m_Item[nItemIndex].m_nVolPercent);
                    }
                    audioPlayList.Add(fsaseg);

                    nStartPos = nEndPos;
                }

                // Assigning member of structure 1
                m_FrameSegBuf = new Byte[Marshal.SizeOf(typeof(FS_FrameSegment)) * m_frameSegList.Count];
                m_nFrameSegCount = m_frameSegList.Count;
                fixed (Byte* ptr = m_FrameSegBuf)
                {
                    FS_FrameSegment* p1 = (FS_FrameSegment*)ptr;
                    for (x = 0; x < m_frameSegList.Count; x++)
                    {
                        p1[x].pos = (uint)m_frameSegList.m_Item[x].m_nPos;
                        p1[x].posEnd = (uint)m_frameSegList.m_Item[x].m_nPosEnd;
                        p1[x].srcPos = (uint)m_frameSegList.m_Item[x].m_nSrcPos;
                        p1[x].srcPosEnd = (uint)m_frameSegList.m_Item[x].m_nSrcPosEnd;

                        // determine if is the the first seg for single slide
                        p1[x].isBeginOfSlide = 0;
                        // Flags a frame segment that starts exactly at a slide start.
                        for (y = 0; y < m_SlideList.Count; y++)
                        {
                            if (p1[x].pos == m_SlideList.GetPos(y))
                            {
                                p1[x].isBeginOfSlide = 1;
                                break;
                            }
                        }

                        file.WriteLine("F, " + p1[x].pos.ToString() + ", " + p1[x].posEnd.ToString() + ", " + p1[x].srcPos.ToString() + ", " + p1[x].srcPosEnd.ToString() + ", " + p1[x].isBeginOfSlide.ToString());

                    }
                }
                // Assigning member of structure 2
                m_AudioSegBuf = new Byte[Marshal.SizeOf(typeof(FS_AudioSegment)) * audioPlayList.Count];
                m_nAudioSegCount = audioPlayList.Count;
                fixed (Byte* ptr = m_AudioSegBuf)
                {
                    FS_AudioSegment* p1 = (FS_AudioSegment*)ptr;
                    for (x = 0; x < audioPlayList.Count; x++)
                    {
                        p1[x] = audioPlayList[x];
                        file.WriteLine("A, " + p1[x].pos.ToString() + ", " + p1[x].posEnd.ToString() + ", " + p1[x].fileIndex.ToString() + ", " + p1[x].srcPos.ToString() + ", " + p1[x].srcPosEnd.ToString() + ", " + p1[x].volPercent.ToString());
                    }
                }
            }

            // Prepare file list string
            String strParam = "";
            // Source paths joined with "?" for the player, in m_listSrcFiles order.
            foreach (String strSrcFile in m_listSrcFiles)
            {
                if (strParam == "")
                    strParam = strSrcFile;
                else
                    strParam = strParam + "?" + strSrcFile;
            }
            
            fsPlayer.SetPlayList(strParam,
                m_listSrcFiles.Count,
                ref m_AudioSegBuf[0],
                m_nAudioSegCount,
                ref m_FrameSegBuf[0],
                m_nFrameSegCount);
            return true;
        }

        /// <summary>
        /// Finds the audio segment covering nPos, checking track 2 before track 1 so added clips
        /// override the slide's own audio. If none covers it, both outputs are -1.
        /// </summary>
        private void getAudioLocation(CAudioSegList[] audioSegList, int nPos, ref int nTrackIndex, ref int nItemIndex)
        {
            for (int i = audioSegList.Length - 1; i >= 0; i--)
            {
                for (int j = 0; j < audioSegList[i].m_Item.Count; j++)
                {
                    if (nPos >= audioSegList[i].m_Item[j].m_nPos && nPos < audioSegList[i].m_Item[j].m_nPosEnd)
                    {
                        nTrackIndex = i;
                        nItemIndex = j;
                        return;
                    }
                }
            }
            nTrackIndex = -1;
            nItemIndex = (int)-1;
        }

        /// <summary>
        /// End of the audio piece starting at nCurPos. On silence it is the earliest later start in
        /// either list, or the timeline end. On track 1 it is the segment end or an earlier track-2
        /// start. On track 2 it is the segment end. Only the first later track-2 start in list
        /// order is considered.
        /// </summary>
        private int getNextAudioSegPos(CAudioSegList[] audioSegList, int nCurPos, int nCurTrackIndex, int nCurItemIndex)
        {
            int nNextPos = 0;
            switch (nCurTrackIndex)
            {
                case -1:
                    nNextPos = m_SlideList.Duration;
                    foreach (CAudioSeg seg in audioSegList[0].m_Item)
                    {
                        if (seg.m_nPos > nCurPos)
                        {
                            nNextPos = seg.m_nPos;
                            break;
                        }
                    }
                    foreach (CAudioSeg seg in audioSegList[1].m_Item)
                    {
                        if (seg.m_nPos > nCurPos)
                        {
                            // do not check slideIndex, leave it to next loop of outer
                            if (seg.m_nPos < nNextPos)
                            {
                                nNextPos = seg.m_nPos;
                            }
                            break;
                        }
                    }
                    break;
                case 0:
                    nNextPos = audioSegList[0].m_Item[nCurItemIndex].m_nPosEnd;
                    foreach (CAudioSeg seg in audioSegList[1].m_Item)
                    {
                        if (seg.m_nPos > nCurPos)
                        {
                            // do not check slideIndex, leave it to next loop of outer
                            if (seg.m_nPos < nNextPos)
                            {
                                nNextPos = seg.m_nPos;
                            }
                            break;
                        }
                    }
                    break;
                case 1:
                    nNextPos = audioSegList[1].m_Item[nCurItemIndex].m_nPosEnd;
                    break;
            }
            return nNextPos;
        }

        /// <summary>
        /// Runs the native sampler with the form disabled and a progress window, polling every 100
        /// ms until progress reaches 100. A negative progress reports failure and returns false.
        /// The form's earlier Enabled state is restored on both paths.
        /// </summary>
        private Boolean GetWaveSamples(String strFs, Int16[] samples, int nStartTS, int nEndTS, int nSampleNum, int bIsFS)
        {
            Boolean bEnabled = this.Enabled;

            string strTitle = Lang.GetResource(this.Name, "msgSampleWaves", "Sample Waves");
            string strStatus = Lang.GetResource(this.Name, "msgSampling", "Sampling... (%s%)");
            // Construct a progress window
            frmProgress dlg = new frmProgress(strTitle, strStatus.Replace("%s", "0"));
            dlg.Show(this);

            this.Enabled = false;
            fsWaveSampling(strFs, samples, nStartTS, nEndTS, nSampleNum, bIsFS);

            // While the work in progress on the worker thread,
            // query the AudioEngine for progress info repetitively.

            int progress = 0;

            while (true)
            {
                progress = fsGetWaveSamplingProgress();
                if (progress < 0)
                {
                    this.Enabled = bEnabled;
                    dlg.Close();
                    MessageBox.Show(Lang.GetResource(this.Name, "msgSamplingFailure", "Failed to sample waves!"));
                    return false;
                }

                dlg.SetProgress(progress);
                dlg.SetStatus(strStatus.Replace("%s", progress.ToString()));

                // Process any Windows message
                Application.DoEvents();

                System.Threading.Thread.Sleep(100);

                // Check if sampling is finished
                if (progress >= 100)
                {
                    break;
                }
            }
            Application.DoEvents();
            System.Threading.Thread.Sleep(300);

            // Sampling is finished
            // Re-enables this form and dismiss the progress dialog box

            this.Enabled = bEnabled;
            dlg.Close();
            return true;
        }

        /// <summary>
        /// Segment indices are unique across tracks (even on track 0, odd on track 1), so the first
        /// match is the only one. Returns null if absent.
        /// </summary>
        private FsWaveSegment GetWaveSegBySegIndex(int nSegIndex)
        {
            foreach (CWaveTrack track in m_WaveTrack)
            {
                FsWaveSegment seg = track.GetWaveSegBySegIndex(nSegIndex);
                if (seg != null)
                {
                    return seg;
                }
            }
            return null;
        }

        private void panelRuler_Paint(object sender, PaintEventArgs e)
        {
            // Paints the cached ruler image; the bitmap exists only after initLayout.
            if (m_bmpRuler != null)
            {
                e.Graphics.DrawImage(m_bmpRuler, new Point(0, 0));
            }
        }

        private Bitmap m_bmpRuler;
        /// <summary>
        /// Picks the ruler's labelled interval from the table. It walks from the second-largest
        /// unit downward and returns the next larger unit once the pixel spacing falls under 100.
        /// For example, nDuration 4,200,512 over 16383 px fails at 10000 (39 px) and returns 30000.
        /// </summary>
        private int getBigUnit(int nDuration, int nWidth)
        {
            int[] arrUnit = new int[] { 500, 1000, 5000, 10000, 30000, 60000, 300000, 600000, 1800000 };
            for (int i = arrUnit.Length - 2; i >= 0; i--)
            {
                int nLen = nWidth / (nDuration / arrUnit[i]);
                if (nLen < 100)
                {
                    return arrUnit[i + 1];
                }
            }
            return arrUnit[0];
        }

        /// <summary>
        /// Same polling pattern as GetWaveSamples, driving the native render into
        /// m_strAdvTmpFolder. It reuses the buffers from the last SetPlayList, so that call must
        /// come first.
        /// </summary>
        private bool DoFsAdvSave()
        {
            Boolean bEnabled = this.Enabled;

            String strTitle = Lang.GetResource(this.Name, "msgSaveProj", "Save project");
            String strStatus = Lang.GetResource(this.Name, "msgSaving", "Saving... (%s%)");
            // Construct a progress window
            frmProgress dlg = new frmProgress(strTitle, strStatus.Replace("%s", "0"));
            dlg.Show(this);

            // Ask AudioEngine to render playlist to file

            this.Enabled = false;
            // Prepare file list string
            String strParam = "";
            foreach (String strSrcFile in m_listSrcFiles)
            {
                if (strParam == "")
                    strParam = strSrcFile;
                else
                    strParam = strParam + "?" + strSrcFile;
            }

            FsApi.fsAdvSave(m_strAdvTmpFolder, strParam, m_listSrcFiles.Count,
                            ref m_AudioSegBuf[0], m_nAudioSegCount,
                            ref m_FrameSegBuf[0], m_nFrameSegCount, 0 );

            // While the work in progress on the worker thread,
            // query the AudioEngine for progress info repetitively.

            int progress = 0;

            while (true)
            {
                progress = FsApi.fsGetSavePercent();
                if (progress < 0)
                {
                    this.Enabled = bEnabled;
                    dlg.Close();
                    MessageBox.Show(Lang.GetResource(this.Name, "msgSaveFailure", "Failed to save project!"));
                    return false;
                }

                dlg.SetProgress(progress);
                dlg.SetStatus(strStatus.Replace("%s", progress.ToString()));

                // Process any Windows message
                Application.DoEvents();

                System.Threading.Thread.Sleep(100);

                // Check if saving is finished
                if (progress >= 100)
                {
                    break;
                }
            }

            // Saving is finished
            // Re-enables this form and dismiss the progress dialog box

            this.Enabled = bEnabled;
            dlg.Close();
            return true;
        }

        /// <summary>
        /// Notes, zooms and quizzes need remapping under the same conditions as the frame test in
        /// NeedChangeInteIndex, without regard to interaction counts.
        /// </summary>
        private Boolean NeedCheckNotesAndZoomsAndQuizs()
        {
            if (m_frameSegList.m_Item[m_frameSegList.Count - 1].m_nSrcPosEnd != Convert.ToInt32(m_List.GetEnd(m_List.Rows() - 1)))
            {
                return true;
            }

            foreach (CFrameSeg seg in m_frameSegList.m_Item)
            {
                if (seg.m_nPos != seg.m_nSrcPos || seg.m_nPosEnd != seg.m_nSrcPosEnd)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Remaps note times, edited in place, through the frame list. A held-frame segment inserts
        /// time, pushing later starts and ends by its length. A segment shorter than 64 ms marks a
        /// source cut: its source range is removed through ModifyNoteForRemoveSeg and later times
        /// pull back. After each step, later segments' source positions are shifted by the same
        /// amount so they stay comparable with the adjusted notes.
        /// </summary>
        private void ModifyNotes()
        {
            XmlElement notesList = (XmlElement)m_fsp1.XmlDoc.SelectSingleNode("sydeto/project/note");
            if (notesList == null)
            {
                return;
            }

            List<CNoteObject> lstLeft = new List<CNoteObject>();
            List<CNoteObject> lstRight = new List<CNoteObject>();
            List<CNoteObject> lstTop = new List<CNoteObject>();
            List<CNoteObject> lstBottom = new List<CNoteObject>();
            BaseEditWnd.ParseXmlToNote(notesList, m_fsp1.XmlDoc, lstLeft, lstRight, lstTop, lstBottom, "", "", "", false);

            CFrameSegList srcArray = new CFrameSegList();
            foreach (CFrameSeg orgSeg in m_frameSegList.m_Item)
            {
                srcArray.Add(orgSeg.m_nPos, orgSeg.m_nPosEnd, orgSeg.m_nSrcPos, orgSeg.m_nSrcPosEnd, -1);
            }


            for (int i = 0; i < srcArray.Count; i++)
            {
                CFrameSeg curSeg = srcArray.m_Item[i];
                int nDiff = 0;

                if (curSeg.m_nSrcPos == curSeg.m_nSrcPosEnd)
                {
                    nDiff = curSeg.m_nPosEnd - curSeg.m_nPos;
                    for (int j = lstLeft.Count - 1; j >= 0; j--)
                    {
                        CNoteObject note = lstLeft[j];
                        // Boundary rules: an end exactly at the hold point shifts only without an
                        // end animation, and a start there shifts only with a start animation.
                        if (note.m_nEndTime > curSeg.m_nSrcPosEnd || (note.m_nEndTime == curSeg.m_nSrcPosEnd && note.m_EndAni == TypeOfNoteAni.None))
                        {
                            note.m_nEndTime += nDiff;
                        }
                        if (note.m_nStartTime > curSeg.m_nSrcPosEnd || (note.m_nStartTime == curSeg.m_nSrcPosEnd && note.m_StartAni != TypeOfNoteAni.None))
                        {
                            note.m_nStartTime += nDiff;
                        }
                    }
                }
                else if (curSeg.m_nPosEnd - curSeg.m_nPos < 64)
                {
                    // Collapse the bridge. For example 5000–5001/5000–8001 becomes
                    // 5000–5000/5000–8000, so nDiff is -3000 and the next segment is re-anchored
                    // to start at 5000/8000.
                    int nTmpDiff = curSeg.m_nPosEnd - curSeg.m_nPos;
                    curSeg.m_nPosEnd = curSeg.m_nPos;
                    curSeg.m_nSrcPosEnd -= nTmpDiff;

                    nDiff = -(curSeg.m_nSrcPosEnd - curSeg.m_nSrcPos);
                    NoteEditUtility.ModifyNoteForRemoveSeg(lstLeft, curSeg.m_nSrcPos, curSeg.m_nSrcPosEnd);
                    if (i + 1 < srcArray.Count)
                    {
                        CFrameSeg nextSeg = srcArray.m_Item[i + 1];
                        nextSeg.m_nSrcPos = curSeg.m_nSrcPosEnd;
                        nextSeg.m_nPos = curSeg.m_nPosEnd;
                    }
                }
                // Later segments move by nDiff so their source positions use the adjusted times;
                // continuing the example, 8000–12000 becomes 5000–9000.
                for (int j = i + 1; j < srcArray.Count; j++)
                {
                    CFrameSeg nextSeg = srcArray.m_Item[j];
                    nextSeg.m_nSrcPos += nDiff;
                    nextSeg.m_nSrcPosEnd += nDiff;
                   
                }
            }

            // The notes element is rewritten from the first parsed list.
            notesList.RemoveAll();
            BaseEditWnd.DumpNoteToXml(m_fsp1.XmlDoc, lstLeft, notesList,
                                    false, false, -1);
        }

        /// <summary>
        /// Remaps zoom times with the same walk as ModifyNotes. Times after a hold point shift by
        /// its length. Times inside a cut snap to the cut start, or are dropped if the next zoom
        /// already sits there. Times after the cut pull back.
        /// </summary>
        private void ModifyZooms()
        {
            if (m_fsp1.ZoomList.Count == 0)
            {
                return;
            }
            List<ZoomPosInfo> zoomList = new List<ZoomPosInfo>();
            foreach (ZoomPosInfo zoom in m_fsp1.ZoomList)
            {
                zoomList.Add(new ZoomPosInfo(zoom));
            }

            CFrameSegList srcArray = new CFrameSegList();
            foreach (CFrameSeg orgSeg in m_frameSegList.m_Item)
            {
                srcArray.Add(orgSeg.m_nPos, orgSeg.m_nPosEnd, orgSeg.m_nSrcPos, orgSeg.m_nSrcPosEnd, -1);
            }


            for (int i = 0; i < srcArray.Count; i++)
            {
                CFrameSeg curSeg = srcArray.m_Item[i];
                int nDiff = 0;

                if (curSeg.m_nSrcPos == curSeg.m_nSrcPosEnd)
                {
                    nDiff = curSeg.m_nPosEnd - curSeg.m_nPos;
                    foreach (ZoomPosInfo zoom in zoomList)
                    {
                        if (zoom.nTime > curSeg.m_nSrcPos)
                        {
                            zoom.nTime += nDiff;
                        }
                    }
                }
                else if (curSeg.m_nPosEnd - curSeg.m_nPos < 64)
                {
                    int nTmpDiff = curSeg.m_nPosEnd - curSeg.m_nPos;
                    curSeg.m_nPosEnd = curSeg.m_nPos;
                    curSeg.m_nSrcPosEnd -= nTmpDiff;

                    nDiff = -(curSeg.m_nSrcPosEnd - curSeg.m_nSrcPos);

                    // Walked backwards so the next zoom has already been processed before the
                    // duplicate check.
                    for (int j = zoomList.Count - 1; j >= 0; j--)
                    {
                        ZoomPosInfo zoom = zoomList[j];
                        if (curSeg.m_nSrcPos <= zoom.nTime && zoom.nTime < curSeg.m_nSrcPosEnd)
                        {
                            if (j < zoomList.Count - 1 && zoomList[j + 1].nTime == curSeg.m_nSrcPos)
                            {
                                zoomList.RemoveAt(j);
                            }
                            else
                            {
                                zoom.nTime = curSeg.m_nSrcPos;
                            }
                        }
                        else if (zoom.nTime >= curSeg.m_nSrcPosEnd)
                        {
                            zoom.nTime += nDiff;
                        }
                    }
                    if (i + 1 < srcArray.Count)
                    {
                        CFrameSeg nextSeg = srcArray.m_Item[i + 1];
                        nextSeg.m_nSrcPos = curSeg.m_nSrcPosEnd;
                        nextSeg.m_nPos = curSeg.m_nPosEnd;
                    }
                }
                for (int j = i + 1; j < srcArray.Count; j++)
                {
                    CFrameSeg nextSeg = srcArray.m_Item[j];
                    nextSeg.m_nSrcPos += nDiff;
                    nextSeg.m_nSrcPosEnd += nDiff;

                }
            }
            m_fsp1.ZoomList.Clear();
            m_fsp1.ZoomList.AddRange(zoomList);
        }

        /// <summary>
        /// Remaps quiz times with the same walk and rules as ModifyZooms and rewrites the quiz
        /// element in the project XML.
        /// </summary>
        private void ModifyQuizs()
        {
            XmlElement quizList = (XmlElement)m_fsp1.XmlDoc.SelectSingleNode("sydeto/project/quiz");
            if (quizList == null) return;

            List<QuizInfo> quizs= new List<QuizInfo>();
            Helper.ParseXmlToQuiz(quizList, m_fsp1.XmlDoc, quizs);
            if (quizs.Count == 0) return;

            List<QuizInfo> newQuizs = new List<QuizInfo>();
            foreach (QuizInfo quiz in quizs)
            {
                newQuizs.Add(new QuizInfo(quiz));
            }

            CFrameSegList srcArray = new CFrameSegList();
            foreach (CFrameSeg orgSeg in m_frameSegList.m_Item)
            {
                srcArray.Add(orgSeg.m_nPos, orgSeg.m_nPosEnd, orgSeg.m_nSrcPos, orgSeg.m_nSrcPosEnd, -1);
            }
            for (int i = 0; i < srcArray.Count; i++)
            {
                CFrameSeg curSeg = srcArray.m_Item[i];
                int nDiff = 0;

                if (curSeg.m_nSrcPos == curSeg.m_nSrcPosEnd)
                {
                    nDiff = curSeg.m_nPosEnd - curSeg.m_nPos;
                    foreach (QuizInfo quiz in newQuizs)
                    {
                        if (quiz.m_nQuizTime > curSeg.m_nSrcPos)
                        {
                            quiz.m_nQuizTime += nDiff;
                        }
                    }
                }
                else if (curSeg.m_nPosEnd - curSeg.m_nPos < 64)
                {
                    int nTmpDiff = curSeg.m_nPosEnd - curSeg.m_nPos;
                    curSeg.m_nPosEnd = curSeg.m_nPos;
                    curSeg.m_nSrcPosEnd -= nTmpDiff;

                    nDiff = -(curSeg.m_nSrcPosEnd - curSeg.m_nSrcPos);

                    for (int j = newQuizs.Count - 1; j >= 0; j--)
                    {
                        QuizInfo quiz = newQuizs[j];
                        if (curSeg.m_nSrcPos <= quiz.m_nQuizTime && quiz.m_nQuizTime < curSeg.m_nSrcPosEnd)
                        {
                            if (j < newQuizs.Count - 1 && newQuizs[j + 1].m_nQuizTime == curSeg.m_nSrcPos)
                            {
                                newQuizs.RemoveAt(j);
                            }
                            else
                            {
                                quiz.m_nQuizTime = curSeg.m_nSrcPos;
                            }
                        }
                        else if (quiz.m_nQuizTime >= curSeg.m_nSrcPosEnd)
                        {
                            quiz.m_nQuizTime += nDiff;
                        }
                    }
                    if (i + 1 < srcArray.Count)
                    {
                        CFrameSeg nextSeg = srcArray.m_Item[i + 1];
                        nextSeg.m_nSrcPos = curSeg.m_nSrcPosEnd;
                        nextSeg.m_nPos = curSeg.m_nPosEnd;
                    }
                }
                for (int j = i + 1; j < srcArray.Count; j++)
                {
                    CFrameSeg nextSeg = srcArray.m_Item[j];
                    nextSeg.m_nSrcPos += nDiff;
                    nextSeg.m_nSrcPosEnd += nDiff;

                }
            }
            quizs.Clear();
            quizs.AddRange(newQuizs);

            quizList.RemoveAll();
            Helper.DumpQuizToXml(m_fsp1.XmlDoc, quizs, quizList);
        }
    }
}
