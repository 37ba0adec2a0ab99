/*
 * Keeps a WinForms ListView of rows (title, length, start, end, URL, date) in step with an
 * undo/redo history and with a map between "Fs" positions and source positions. Edit methods such
 * as Insert, Remove, Move, SetTitle and RemoveSeg record a TAction snapshot through ActionAdd
 * unless m_bAction is set. ActionUndo and ActionRedo set that flag while they replay, so replaying
 * records nothing new. Cut ranges in m_RemoveSegment are split against each row's span by
 * GenerateSegInfo, and UpdateTotalSegInfo turns the kept pieces into m_listTotalSeg, which the
 * position converters read and PrepareFrameSegmentInfo serializes. A start of "-1" marks a row
 * with no span, and such rows are skipped by the position logic.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;

namespace SydeTo
{
   /// <summary>
   /// The row data lives only in the ListView cells and in each item's EditorTag, so every read and
   /// write goes through m_ListView.
   /// </summary>
   public class CGrid
   {
      /// <summary>
      /// Sub-item indices; they match the order in which Append adds the sub-items.
      /// </summary>
      private const int LV_TITLE = 0;
      private const int LV_LEN = 1;
      private const int LV_POS = 2;
      private const int LV_END = 3;
      private const int LV_URL = 4;
      private const int LV_DATE = 5;

      /// <summary>
      /// Used by UpdateRow as the end of the last positioned row.
      /// </summary>
      public int m_nDuration;
      /// <summary>
      /// Row that RemoveSeg and CheckInZoom act on; the SelectedRow setter, MoveUp, MoveDown, Move
      /// and RemoveRow keep it current.
      /// </summary>
      public int m_nCurrIndex;
      public ListView m_ListView;

      private int Max_Steps;
      /// <summary>
      /// Group id of the newest action; actions that share an id are undone and redone together.
      /// </summary>
      private int m_GID;
      /// <summary>
      /// Index of the last action that can be redone, or -1 when the history is empty.
      /// </summary>
      private int m_Top;
      /// <summary>
      /// Index of the last applied action, or -1 when there is nothing to undo; entries from m_Curr
      /// + 1 through m_Top are redoable.
      /// </summary>
      private int m_Curr;
      /// <summary>
      /// True while an action is being replayed, and inside Import; it stops the edit methods from
      /// recording actions.
      /// </summary>
      private bool m_bAction;
      /// <summary>
      /// Cut ranges in source positions. Undo of "removeseg" pops the last entry, so cuts must be
      /// undone in the reverse order they were added.
      /// </summary>
      public List<CSegment> m_RemoveSegment = new List<CSegment>();

      /// <summary>
      /// Swapped as a whole by undo and redo of "zoom" actions.
      /// </summary>
      public List<ZoomPosInfo> m_listZoomPosInfo = new List<ZoomPosInfo>();
      /// <summary>
      /// Restored from an action's m_nCurFsPos when that value is not -1.
      /// </summary>
      public int m_nFsPos = -1;
      List<TAction> m_Action = new List<TAction>();
      /// <summary>
      /// Kept pieces of all rows, in row order, with contiguous pos/posEnd starting at 0; rebuilt
      /// by UpdateTotalSegInfo.
      /// </summary>
      List<FS_FrameSegment> m_listTotalSeg = new List<FS_FrameSegment>();


      /// <summary>
      /// Most methods dereference m_ListView, so it must be assigned before anything other than
      /// construction.
      /// </summary>
      public CGrid()
      {
         ActionReset();
         m_Curr = -1;
      }

      /// <summary>
      /// ActionAdd increments m_GID first, so stepping it back here makes the next action reuse the
      /// current id. Example: the last action got id 5, SetGroup leaves 4, and the next ActionAdd
      /// assigns 5 again, joining that group.
      /// </summary>
      public void SetGroup()
      {
         m_GID--;
      }

      public bool CanUndo()
      {
         return (m_Curr == -1 ? false : true);
      }

      /// <summary>
      /// Walks back from m_Curr while actions carry the same group id as the first one. If
      /// ActionUndo fails, m_Curr is not decremented, so that action counts as still applied.
      /// </summary>
      public void Undo()
      {
         if (!CanUndo())
            return;

         int gid = m_Action[m_Curr].m_gID;
         while (m_Curr >= 0)
         {
            if (m_Action[m_Curr].m_gID != gid)
               return;
            if (!ActionUndo())
               return;
            m_Curr--;
         }
      }

      public bool CanRedo()
      {
         return (m_Top > m_Curr);
      }

      /// <summary>
      /// m_Curr is advanced before ActionRedo because ActionRedo reads m_Action[m_Curr]. The m_Curr
      /// &lt; m_Top test stops the walk at the end of the history.
      /// </summary>
      public void Redo()
      {
         if (!CanRedo())
            return;

         int gid = m_Action[m_Curr + 1].m_gID;
         while (m_Curr < m_Top)
         {
            if (m_Action[m_Curr + 1].m_gID != gid)
               return;
            m_Curr++;
            ActionRedo();
         }
      }

      /// <summary>
      /// Appends a snapshot of row nRow to the history and drops any redo tail. Most callers call
      /// it before they change the row, so the snapshot holds the old state. Insert calls it
      /// afterwards, so for "insert" the snapshot is the new row.
      /// </summary>
      private void ActionAdd(
         string strAction,
         int nRow,
         int nBeginRemoveSeg = 0,
         int nEndRemoveSeg = 0,
         int nInsertBefore = -1,
         int nCurFsPos = -1)
      {
         // Clearing the flag here also ends the suppression that Import sets up before its own
         // Insert call.
         m_bAction = false;

         if (CanRedo())
         {
            // Example: with m_Curr 1 and m_Top 3, the count is 2, which removes entries 2 and 3.
            m_Action.RemoveRange(
               m_Curr + 1,
               m_Top - m_Curr);
         }

         // The new action gets a fresh group id and becomes both the current and the top entry.
         m_GID++;
         m_Curr++;
         m_Top = m_Curr;

         TAction curr = new TAction();
         curr.m_gID = m_GID;
         curr.m_action = strAction;
         curr.m_nRow = nRow;

         curr.m_data = new FspIndex();
         curr.m_data.Title = GetTitle(nRow);
         curr.m_data.Length = GetLen(nRow);
         // GetPos returns "-2" for a row out of range, so a missing row still converts to a
         // number.
         curr.m_data.Pos = Convert.ToInt32(GetPos(nRow));
         curr.m_data.PosEnd = GetEnd(nRow);
         curr.m_data.RecDate = GetDate(nRow);
         curr.m_data.Url = GetUrl(nRow);
         curr.m_removeSegment.m_nBeginSeg = nBeginRemoveSeg;
         curr.m_removeSegment.m_nEndSeg = nEndRemoveSeg;
         curr.m_nCurFsPos = nCurFsPos;

         // Notes, quizzes and subtitles are copied item by item, so later edits to the row leave
         // the snapshot unchanged.
         List<NoteEditEngine.Notes.CNoteObject> listNote = GetNote(nRow);
         if (listNote != null)
         {
            foreach (NoteEditEngine.Notes.CNoteObject noteObj in listNote)
            {
               curr.m_listNote.Add(noteObj.Duplicate());
            }
         }

         List<QuizInfo> listQuizInfo = GetQuiz(nRow);
         if (listQuizInfo != null)
         {
            foreach (QuizInfo info in listQuizInfo)
            {
               curr.m_listQuizInfo.Add(new QuizInfo(info));
            }
         }

         List<SubTitleInfo> listSubTitleInfo = GetSubTitle(nRow);
         if (listSubTitleInfo != null)
         {
            foreach (SubTitleInfo info in listSubTitleInfo)
            {
               curr.m_listSubTitleInfo.Add(new SubTitleInfo(info));
            }
         }

         // Only zoom actions save the zoom list, which is not tied to a row.
         if (strAction == "zoom")
         {
            foreach (ZoomPosInfo info in m_listZoomPosInfo)
            {
               curr.m_listZoomPosInfo.Add(new ZoomPosInfo(info));
            }
         }

         curr.m_nInsertBefore = nInsertBefore;
         m_Action.Add(curr);
      }

      /// <summary>
      /// Applies the inverse of m_Action[m_Curr]. It returns false only when undoing an insert is
      /// refused by Remove, and it ends the list view update and clears the flag before returning.
      /// The edit, note, zoom, quiz and subtitle cases swap the current state into the action, so
      /// the same action can be redone by swapping again.
      /// </summary>
      private bool ActionUndo()
      {
         TAction curr = m_Action[m_Curr];
         m_bAction = true;

         m_ListView.BeginUpdate();

         switch (curr.m_action)
         {
            // A deleted row is put back with bUpdate false, so the preceding positioned row keeps
            // its end and length.
            case "delete":
               Insert(
                  curr.m_nRow,
                  curr.m_data.Title,
                  curr.m_data.Pos.ToString(),
                  curr.m_data.RecDate,
                  curr.m_data.Url,
                  curr.m_data.PosEnd,
                  curr.m_listNote,
                  curr.m_listQuizInfo,
                  curr.m_listSubTitleInfo,
                  false);
               break;
            // A removed row is put back with bUpdate true, so the preceding positioned row's end
            // and length are recomputed through UpdateRow.
            case "remove":
               Insert(
                  curr.m_nRow,
                  curr.m_data.Title,
                  curr.m_data.Pos.ToString(),
                  curr.m_data.RecDate,
                  curr.m_data.Url,
                  curr.m_data.PosEnd,
                  curr.m_listNote,
                  curr.m_listQuizInfo,
                  curr.m_listSubTitleInfo,
                  true);
               break;
            case "insert":
               // Remove in "remove" mode can refuse with a message box, for example when the row
               // has no earlier positioned row.
               if (!Remove(curr.m_nRow, "remove"))
               {
                  m_ListView.EndUpdate();
                  m_bAction = false;
                  return false;
               }
               break;
            case "import":
               Delete(curr.m_nRow);
               break;
            // Exchanges the live title with the stored one, so a second replay restores the other
            // value.
            case "edit":
               {
                  string strTitle;
                  strTitle = GetTitle(curr.m_nRow);
                  SetTitle(curr.m_nRow, curr.m_data.Title, false);
                  curr.m_data.Title = strTitle;
               }
               break;
            // The moved row now sits at nRow - 1, so moving that row down puts it back.
            case "moveup":
               MoveDown(curr.m_nRow - 1);
               break;
            case "movedown":
               MoveUp(curr.m_nRow + 1);
               break;
            case "intentLeft":
               // SetTitle turns a leading "..." into the row's indent flag.
               SetTitle(curr.m_nRow, "..." + curr.m_data.Title, false);
               break;
            case "intentRight":
               // Strips the first three characters before the title is stored.
               SetTitle(curr.m_nRow, curr.m_data.Title.Substring(3), false);
               break;
            // Assumes that the last cut in the list is the one this action added.
            case "removeseg":
               m_RemoveSegment.RemoveAt(m_RemoveSegment.Count - 1);
               UpdateRowLen(curr.m_nRow);
               UpdateTotalSegInfo();
               break;
            // A forward Move leaves the row at nInsertBefore - 1, and a backward Move leaves it at
            // nInsertBefore; these calls move it back. Example: Move(2, 5) leaves it at 4, and
            // Move(4, 2) returns it to 2. Move(5, 1) leaves it at 1, and Move(1, 6) returns it to
            // 5.
            case "move":
               if (curr.m_nRow < curr.m_nInsertBefore)
                  Move(curr.m_nInsertBefore - 1, curr.m_nRow);
               else
                  Move(curr.m_nInsertBefore, curr.m_nRow + 1);
               break;
            case "note":
               {
                  // GetNote returns the row's own list, and SetNote clears that list, so it is
                  // copied first to keep the state being replaced.
                  List<NoteEditEngine.Notes.CNoteObject> listNote = GetNote(curr.m_nRow);
                  List<NoteEditEngine.Notes.CNoteObject> listNote2 = new List<NoteEditEngine.Notes.CNoteObject>();
                  foreach (NoteEditEngine.Notes.CNoteObject noteObj in listNote)
                  {
                     listNote2.Add(noteObj.Duplicate());
                  }

                  SetNote(curr.m_nRow, curr.m_listNote);
                  curr.m_listNote = listNote2;
               }
               break;
            case "zoom":
               {
                  List<ZoomPosInfo> listZoomPosInfo = new List<ZoomPosInfo>();
                  foreach (ZoomPosInfo info in m_listZoomPosInfo)
                  {
                     listZoomPosInfo.Add(new ZoomPosInfo(info));
                  }

                  // The action's list becomes the live list, and the action takes a copy of the
                  // list it replaced.
                  m_listZoomPosInfo = curr.m_listZoomPosInfo;
                  curr.m_listZoomPosInfo = listZoomPosInfo;
               }
               break;
            case "quiz":
               {
                  List<QuizInfo> listQuiz = GetQuiz(curr.m_nRow);
                  List<QuizInfo> listQuiz2 = new List<QuizInfo>();
                  foreach (QuizInfo info in listQuiz)
                  {
                     listQuiz2.Add(new QuizInfo(info));
                  }

                  SetQuiz(curr.m_nRow, curr.m_listQuizInfo);
                  curr.m_listQuizInfo = listQuiz2;
               }
               break;
            case "subtitle":
               {
                  List<SubTitleInfo> listSubTitleInfo = GetSubTitle(curr.m_nRow);
                  List<SubTitleInfo> listSubTitleInfo2 = new List<SubTitleInfo>();
                  foreach (SubTitleInfo info in listSubTitleInfo)
                  {
                     listSubTitleInfo2.Add(new SubTitleInfo(info));
                  }

                  SetSubTitle(curr.m_nRow, curr.m_listSubTitleInfo);
                  curr.m_listSubTitleInfo = listSubTitleInfo2;
               }
               break;
         }

         if (curr.m_nCurFsPos != -1)
         {
            m_nFsPos = curr.m_nCurFsPos;
         }

         m_ListView.EndUpdate();

         m_bAction = false;
         return true;
      }

      /// <summary>
      /// Reapplies m_Action[m_Curr], which Redo has just advanced. A refused Remove is not reported
      /// here.
      /// </summary>
      private void ActionRedo()
      {
         TAction curr = m_Action[m_Curr];
         m_bAction = true;

         m_ListView.BeginUpdate();

         switch (curr.m_action)
         {
            case "insert":
               Insert(
                  curr.m_nRow,
                  curr.m_data.Title,
                  curr.m_data.Pos.ToString(),
                  curr.m_data.RecDate,
                  curr.m_data.Url,
                  curr.m_data.PosEnd,
                  curr.m_listNote,
                  curr.m_listQuizInfo,
                  curr.m_listSubTitleInfo,
                  true);
               break;
            // With m_bAction set, Import takes its early branch: it inserts the row without
            // recording an action and without shifting later rows.
            case "import":
               Import(
                  curr.m_nRow,
                  curr.m_data.Title,
                  curr.m_data.Pos.ToString(),
                  curr.m_data.RecDate,
                  curr.m_data.Url,
                  curr.m_data.PosEnd,
                  curr.m_listNote,
                  curr.m_listQuizInfo,
                  curr.m_listSubTitleInfo);
               break;
            case "remove":
               Remove(curr.m_nRow, "remove");
               break;
            case "delete":
               Delete(curr.m_nRow);
               break;
            case "edit":
               {
                  string strTitle;
                  strTitle = GetTitle(curr.m_nRow);
                  SetTitle(curr.m_nRow, curr.m_data.Title, false);
                  curr.m_data.Title = strTitle;
               }
               break;
            case "moveup":
               MoveUp(curr.m_nRow);
               break;
            case "movedown":
               MoveDown(curr.m_nRow);
               break;
            // Removes the first three characters, which for an indented title is the "..." prefix.
            case "indentLeft":
               SetTitle(curr.m_nRow, curr.m_data.Title.Substring(3), false);
               break;
            case "indentRight":
               SetTitle(curr.m_nRow, "..." + curr.m_data.Title, false);
               break;
            case "removeseg":
               // Adds back the same CSegment object that the action stored when it was created.
               m_RemoveSegment.Add(curr.m_removeSegment);
               UpdateRowLen(curr.m_nRow);
               UpdateTotalSegInfo();
               break;
            case "move":
               Move(curr.m_nRow, curr.m_nInsertBefore);
               break;
            case "note":
               {
                  List<NoteEditEngine.Notes.CNoteObject> listNote = GetNote(curr.m_nRow);
                  List<NoteEditEngine.Notes.CNoteObject> listNote2 = new List<NoteEditEngine.Notes.CNoteObject>();
                  foreach (NoteEditEngine.Notes.CNoteObject noteObj in listNote)
                  {
                     listNote2.Add(noteObj.Duplicate());
                  }

                  SetNote(curr.m_nRow, curr.m_listNote);
                  curr.m_listNote = listNote2;
               }
               break;
            case "zoom":
               {
                  List<ZoomPosInfo> listZoomPosInfo = new List<ZoomPosInfo>();
                  foreach (ZoomPosInfo info in m_listZoomPosInfo)
                  {
                     listZoomPosInfo.Add(new ZoomPosInfo(info));
                  }

                  m_listZoomPosInfo = curr.m_listZoomPosInfo;
                  curr.m_listZoomPosInfo = listZoomPosInfo;
               }
               break;
            case "quiz":
               {
                  List<QuizInfo> listQuiz = GetQuiz(curr.m_nRow);
                  List<QuizInfo> listQuiz2 = new List<QuizInfo>();
                  foreach (QuizInfo info in listQuiz)
                  {
                     listQuiz2.Add(new QuizInfo(info));
                  }

                  SetQuiz(curr.m_nRow, curr.m_listQuizInfo);
                  curr.m_listQuizInfo = listQuiz2;
               }
               break;
            case "subtitle":
               {
                  List<SubTitleInfo> listSubTitleInfo = GetSubTitle(curr.m_nRow);
                  List<SubTitleInfo> listSubTitleInfo2 = new List<SubTitleInfo>();
                  foreach (SubTitleInfo info in listSubTitleInfo)
                  {
                     listSubTitleInfo2.Add(new SubTitleInfo(info));
                  }

                  SetSubTitle(curr.m_nRow, curr.m_listSubTitleInfo);
                  curr.m_listSubTitleInfo = listSubTitleInfo2;
               }
               break;
         }

         if (curr.m_nCurFsPos != -1)
         {
            m_nFsPos = curr.m_nCurFsPos;
         }

         m_ListView.EndUpdate();

         m_bAction = false;
      }

      public void ActionReset()
      {
         // Starting at 0 means the first recorded action gets group id 1.
         m_GID = 0;
         m_Top = -1;
         m_Curr = -1;
         m_bAction = false;
         m_Action.Clear();
      }

      /// <summary>
      /// Append adds the row at the end, and adjacent swaps then bubble it up to nRow. Example:
      /// with 5 rows, Insert at 1 appends at index 5, then swaps 5↔4, 4↔3, 3↔2 and 2↔1. When nRow
      /// is at or past the last index, the row stays at the end.
      /// </summary>
      public void Insert(
         int nRow,
         string strTitle,
         string strPos,
         string strDate,
         string strUrl = "",
         string strEnd = "",
         List<NoteEditEngine.Notes.CNoteObject> listNote = null,
         List<QuizInfo> listQuiz = null,
         List<SubTitleInfo> listSubTitle = null,
         bool bUpdate = true)
      {
         Append(strTitle, strPos, strDate, strUrl, strEnd);

         m_ListView.BeginUpdate();
         if (nRow < (m_ListView.Items.Count - 1))
         {
            for (int j = m_ListView.Items.Count - 1; j > nRow; j--)
            {
               swap(j, j - 1);
            }
         }

         // A null list leaves the row's current list as it is.
         SetNote(nRow, listNote);
         SetQuiz(nRow, listQuiz);
         SetSubTitle(nRow, listSubTitle);

         m_ListView.EndUpdate();

         // Recorded after the row exists, so the "insert" snapshot holds the new row's data.
         if (!m_bAction)
         {
            ActionAdd(
               "insert",
               nRow);
         }

         SelectedRow = nRow;
         m_ListView.Focus();

         // When a row with an empty URL is inserted, the preceding positioned row's end and length
         // are recomputed.
         if (bUpdate && strUrl == "")
         {
            UpdateRow(GetPrevFs(nRow));
         }

         UpdateTotalSegInfo();
      }

      /// <summary>
      /// Inserts a row and shifts every later positioned row by the new row's span. The Insert call
      /// is made with m_bAction set so it records no "insert", and ActionAdd records "import"
      /// instead and clears the flag. Example: a new row 0..3000 has a GetLen of "3000", so a later
      /// row 1000..2000 becomes 4000..5000.
      /// </summary>
      public void Import(
         int nRow,
         string strTitle,
         string strPos,
         string strDate,
         string strUrl = "",
         string strEnd = "",
         List<NoteEditEngine.Notes.CNoteObject> listNote = null,
         List<QuizInfo> listQuiz = null,
         List<SubTitleInfo> listSubTitle = null)
      {
         // Redo replays an import through this path, which only inserts the row.
         if (m_bAction)
         {
            Insert(
               nRow,
               strTitle,
               strPos,
               strDate,
               strUrl,
               strEnd,
               listNote,
               listQuiz,
               listSubTitle,
               false);
            return;
         }

         m_bAction = true;

         Insert(
            nRow,
            strTitle,
            strPos,
            strDate,
            strUrl,
            strEnd,
            listNote,
            listQuiz,
            listSubTitle,
            false);

         ActionAdd(
            "import",
            nRow);

         for (int j = nRow + 1; j < m_ListView.Items.Count; j++)
         {
            ShiftPos(j, Convert.ToInt32(GetLen(nRow)));
         }

         UpdateTotalSegInfo();
      }

      /// <summary>
      /// In "delete" mode, Remove skips the adjacency checks and does not extend the previous row.
      /// </summary>
      public bool Delete(int nRow)
      {

         return Remove(nRow, "delete");
      }

      /// <summary>
      /// In "remove" mode, a positioned row can be removed only when an earlier positioned row ends
      /// exactly where it starts (compared as text). That row then takes over the removed row's
      /// end. Example: a previous row 0..1000 and a removed row 1000..2500 leave the previous row
      /// as 0..2500. Refusals return before anything is recorded.
      /// </summary>
      public bool Remove(int nRow, string op = "remove")
      {

         // Only the upper bound is checked here.
         if (nRow >= m_ListView.Items.Count)
            return false;

         int nFsRow = GetPrevFs(nRow);

         if ((GetPos(nRow) != "-1") && (op == "remove"))
         {
            if (nFsRow == -1)
            {
               MessageBox.Show(Lang.GetResource("frmEditor", "msgRemoveFirstRow", ""));
               return false;
            }

            if (GetEnd(nFsRow) != GetPos(nRow))
            {
               MessageBox.Show(Lang.GetResource("frmEditor", "msgRemoveSave", ""));
               return false;
            }
         }

         // Recorded before the row changes, so the snapshot still holds the removed row for undo.
         if (!m_bAction)
         {
            ActionAdd(
               op,
               nRow);
         }

         if ((GetPos(nRow) != "-1") && (op == "remove"))
         {
            m_ListView.Items[nFsRow].SubItems[LV_END].Text = m_ListView.Items[nRow].SubItems[LV_END].Text;
            // The length cell shows the kept length after cuts, not the raw end minus start.
            m_ListView.Items[nFsRow].SubItems[LV_LEN].Text = FsTime.GetString(GetRemoveSegLen(nFsRow), "sec", false,false) ;
         }

         RemoveRow(nRow);
         UpdateTotalSegInfo();
         return true;
      }

      /// <summary>
      /// Shifts the text and tags of each later row up by one, then drops the last item, so the
      /// ListViewItem objects keep their indices. Selection goes to the row that now sits at nRow,
      /// or to the one before it when the last row was removed.
      /// </summary>
      private void RemoveRow(int nRow)
      {
         m_ListView.BeginUpdate();
         for (int j = nRow; j < (m_ListView.Items.Count - 1); j++)
         {
            for (int i = 0; i < m_ListView.Columns.Count; i++)
            {
               m_ListView.Items[j].SubItems[i].Text = m_ListView.Items[j + 1].SubItems[i].Text;
            }
            m_ListView.Items[j].Tag = m_ListView.Items[j + 1].Tag;
         }
         m_ListView.EndUpdate();

         // Compared against the count before the last item is removed, so this is true only when
         // the removed row was the last one.
         if (nRow == m_ListView.Items.Count - 1 && nRow > 0)
            nRow = nRow - 1;

         SelectedRow = nRow;
         m_nCurrIndex = nRow;
         m_ListView.Items.RemoveAt(m_ListView.Items.Count - 1);
         m_ListView.Focus();
      }

      /// <summary>
      /// A leading "..." in the title becomes EditorTag.bIndent and is not stored in the cell. The
      /// length cell stays empty unless an end is given. Returns the new row count.
      /// </summary>
      public int Append(
         string strTitle,
         string strPos,
         string strDate,
         string strUrl = "",
         string strEnd = "")
      {
         int nRows;
         nRows = m_ListView.Items.Count + 1;

         bool bIndent = false;

         if (strTitle.Length >= 3 &&
             strTitle.Substring(0, 3) == "...")
         {
            bIndent = true;
            strTitle = strTitle.Substring(3);
         }

         ListViewItem lvitem = null;

         lvitem = new ListViewItem(strTitle);
         EditorTag tag = new EditorTag();
         tag.bIndent = bIndent;
         lvitem.Tag = tag;
         lvitem.SubItems.Add("");
         lvitem.SubItems.Add(strPos);
         lvitem.SubItems.Add(strEnd);
         lvitem.SubItems.Add(strUrl);
         lvitem.SubItems.Add(strDate);

         m_ListView.Items.Add(lvitem);

         if (strEnd != "")
         {
            // nRows - 1 is the index of the item just added.
            lvitem.SubItems[LV_LEN].Text = FsTime.GetString(GetRemoveSegLen(nRows - 1), "sec", false, false);
         }

         return m_ListView.Items.Count;
      }

      /// <summary>
      /// Swaps cell contents instead of item objects, so selection and m_nCurrIndex are moved to
      /// the new index by hand.
      /// </summary>
      public void MoveUp(int nRow)
      {
         if (nRow == 0)
            return;

         if (!m_bAction)
         {
            ActionAdd(
               "moveup",
               nRow);
         }

         swap(nRow - 1, nRow);

         m_ListView.Items[nRow - 1].Selected = true;
         m_nCurrIndex = nRow - 1;
         m_ListView.Items[nRow].Selected = false;

         UpdateTotalSegInfo();
      }

      public void MoveDown(int nRow)
      {
         // The last row cannot move down.
         if (nRow == (m_ListView.Items.Count - 1))
            return;

         if (!m_bAction)
         {
            ActionAdd(
               "movedown",
               nRow);
         }

         swap(nRow, nRow + 1);

         m_ListView.Items[nRow + 1].Selected = true;
         m_nCurrIndex = nRow + 1;
         m_ListView.Items[nRow].Selected = false;

         UpdateTotalSegInfo();
      }

      /// <summary>
      /// Exchanges the text of every column and the Tag, so the indent flag, notes, quizzes and
      /// subtitles travel with the row. It returns early when i is negative or j is past the end.
      /// </summary>
      private void swap(int i, int j)
      {
         if (i < 0) return;
         if (j >= m_ListView.Items.Count) return;

         for (int k = 0; k < m_ListView.Columns.Count; k++)
         {
            string s = m_ListView.Items[i].SubItems[k].Text;
            m_ListView.Items[i].SubItems[k].Text = m_ListView.Items[j].SubItems[k].Text;
            m_ListView.Items[j].SubItems[k].Text = s;
         }

         EditorTag tmpTag = (EditorTag)m_ListView.Items[i].Tag;
         m_ListView.Items[i].Tag = m_ListView.Items[j].Tag;
         m_ListView.Items[j].Tag = tmpTag;
      }

      /// <summary>
      /// Bubbles row nRow one step at a time. Moving forward, it ends at nInsertBefore - 1; moving
      /// backward, it ends at nInsertBefore. Selection flags are swapped along with the content.
      /// m_nCurrIndex moves by one step whenever it equals the swap's starting index.
      /// </summary>
      public void Move(int nRow, int nInsertBefore)
      {
         if (!m_bAction)
         {
            ActionAdd(
               "move",
               nRow,
               0,
               0,
               nInsertBefore);
         }

         if (nRow < nInsertBefore)
         {
            for (int i = nRow; i < (nInsertBefore - 1); i++)
            {
               bool bSelected = m_ListView.Items[i].Selected;
               m_ListView.Items[i].Selected = m_ListView.Items[i + 1].Selected;
               m_ListView.Items[i + 1].Selected = bSelected;
               if (m_nCurrIndex == i)
               {
                  m_nCurrIndex = i + 1;
               }
               swap(i, i + 1);
            }
         }
         else
         {
            for (int i = nRow; i >= (nInsertBefore + 1); i--)
            {
               bool bSelected = m_ListView.Items[i].Selected;
               m_ListView.Items[i].Selected = m_ListView.Items[i - 1].Selected;
               m_ListView.Items[i - 1].Selected = bSelected;
               if (m_nCurrIndex == i)
               {
                  m_nCurrIndex = i - 1;
               }
               swap(i, i - 1);
            }
         }

         UpdateTotalSegInfo();
      }

      /// <summary>
      /// Reads the cells directly with no range check, unlike the Get helpers. Title goes through
      /// GetTitle, so an indented row includes the "..." prefix.
      /// </summary>
      public FspIndex item(int nRow)
      {
         FspIndex index = new FspIndex();
         index.Title = GetTitle(nRow);
         index.Pos = Convert.ToInt32(m_ListView.Items[nRow].SubItems[LV_POS].Text);
         index.RecDate = m_ListView.Items[nRow].SubItems[LV_DATE].Text;
         index.Url = m_ListView.Items[nRow].SubItems[LV_URL].Text;
         index.PosEnd = m_ListView.Items[nRow].SubItems[LV_END].Text;
         index.Length = m_ListView.Items[nRow].SubItems[LV_LEN].Text;
         return index;
      }

      /// <summary>
      /// Records an "edit" snapshot without changing anything; call it before changing a title by a
      /// route that does not record.
      /// </summary>
      public void CheckInTitle(int nRow)
      {
         ActionAdd(
            "edit",
            nRow);
      }

      /// <summary>
      /// Records unless a replay is running or bSkipUndo is set, then splits a leading "..." into
      /// the indent flag.
      /// </summary>
      public void SetTitle(int nRow, string strValue, bool bSkipUndo = false)
      {
         if (!m_bAction && !bSkipUndo)
         {
            ActionAdd(
               "edit",
               nRow);
         }

         bool bIndent = false;

         if (strValue.Length >= 3 &&
             strValue.Substring(0, 3) == "...")
         {
            bIndent = true;
            strValue = strValue.Substring(3);
         }

         ((EditorTag)m_ListView.Items[nRow].Tag).bIndent = bIndent;

         m_ListView.Items[nRow].SubItems[LV_TITLE].Text = strValue;
      }


      public string GetTitle(int nRow)
      {
         if (nRow < 0 || nRow >= m_ListView.Items.Count)
         {
            return ("");
         }

         // Adds the "..." back for indented rows, so GetTitle and SetTitle round-trip the same
         // string.
         if (((m_ListView.Items[nRow].Tag is EditorTag) &&
             (((EditorTag)m_ListView.Items[nRow].Tag).bIndent)))
         {

            return ("..." + m_ListView.Items[nRow].SubItems[LV_TITLE].Text);
         }

         return (m_ListView.Items[nRow].SubItems[LV_TITLE].Text);
      }

      /// <summary>
      /// Returns "-2" when there is no list view or the row is out of range, which differs from
      /// "-1" for a row without a span. GetPrevFs and GetNextFs only accept values of 0 or more, so
      /// they skip both.
      /// </summary>
      public string GetPos(int nRow)
      {
         if (((m_ListView == null) ||
             (nRow < 0)) ||
             (nRow >= m_ListView.Items.Count))
         {
            return ("-2");
         }

         return (m_ListView.Items[nRow].SubItems[LV_POS].Text);
      }

      public string GetDate(int nRow)
      {
         if (nRow < 0 || nRow >= m_ListView.Items.Count)
         {
            return ("");
         }
         return (m_ListView.Items[nRow].SubItems[LV_DATE].Text);
      }

      public string GetUrl(int nRow)
      {
         if (nRow < 0 || nRow >= m_ListView.Items.Count)
         {
            return ("");
         }
         return (m_ListView.Items[nRow].SubItems[LV_URL].Text);
      }

      /// <summary>
      /// Raw span end minus start, as text, with "0" for a row out of range or without a span.
      /// Example: start 1000 and end 2500 give "1500". A negative result shows a message but is
      /// still returned.
      /// </summary>
      public string GetLen(int nRow)
      {
         if (nRow < 0 || nRow >= m_ListView.Items.Count)
         {
            return ("0");
         }
         if (GetPos(nRow) == "-1")
         {
            return ("0");
         }

         int n;
         n = Convert.ToInt32(GetEnd(nRow)) - Convert.ToInt32(GetPos(nRow));
         if (n < 0)
         {
            MessageBox.Show(Lang.GetResource("frmEditor", "msgLenError", "").Replace("%s", GetTitle(nRow)));
         }
         return (n.ToString());
      }
      /// <summary>
      /// Returns "-1" for a row out of range.
      /// </summary>
      public string GetEnd(int nRow)
      {
         if (nRow < 0 || nRow >= m_ListView.Items.Count)
         {
            return ("-1");
         }
         return (m_ListView.Items[nRow].SubItems[LV_END].Text);
      }

      /// <summary>
      /// Snapshots the row's notes before a note edit; nCurFsPos is put back into m_nFsPos on undo
      /// and redo.
      /// </summary>
      public void CheckInNote(int nRow, int nCurFsPos = -1)
      {
         ActionAdd(
            "note",
            nRow,
            0,
            0,
            -1,
            nCurFsPos);
      }

      /// <summary>
      /// Returns the row's own list, not a copy.
      /// </summary>
      public List<NoteEditEngine.Notes.CNoteObject> GetNote(int nRow)
      {
         if (nRow < 0 || nRow >= m_ListView.Items.Count)
         {
            return null;
         }

         return ((EditorTag)(m_ListView.Items[nRow].Tag)).listNote;
      }

      /// <summary>
      /// A null list is ignored. Otherwise the row's existing list is cleared and refilled with
      /// duplicates, so the caller's objects are not shared with the row.
      /// </summary>
      public void SetNote(int nRow, List<NoteEditEngine.Notes.CNoteObject> listNote)
      {
         if (nRow < 0 || nRow >= m_ListView.Items.Count || listNote == null)
         {
            return;
         }

         List<NoteEditEngine.Notes.CNoteObject> list = ((EditorTag)(m_ListView.Items[nRow].Tag)).listNote;
         list.Clear();
         foreach (NoteEditEngine.Notes.CNoteObject noteObj in listNote)
         {
            list.Add(noteObj.Duplicate());
         }
      }

      public void CheckInQuiz(int nRow, int nCurFsPos = -1)
      {
         ActionAdd(
            "quiz",
            nRow,
            0,
            0,
            -1,
            nCurFsPos);
      }

      public List<QuizInfo> GetQuiz(int nRow)
      {
         if (nRow < 0 || nRow >= m_ListView.Items.Count)
         {
            return null;
         }

         return ((EditorTag)(m_ListView.Items[nRow].Tag)).listQuiz;
      }

      /// <summary>
      /// Same replace-with-copies rule as SetNote.
      /// </summary>
      public void SetQuiz(int nRow, List<QuizInfo> listQuiz)
      {
         if (nRow < 0 || nRow >= m_ListView.Items.Count || listQuiz == null)
         {
            return;
         }

         List<QuizInfo> list = ((EditorTag)(m_ListView.Items[nRow].Tag)).listQuiz;
         list.Clear();
         foreach (QuizInfo info in listQuiz)
         {
            list.Add(new QuizInfo(info));
         }
      }

      public void CheckInSubTitle(int nRow, int nCurFsPos = -1)
      {
         ActionAdd(
            "subtitle",
            nRow,
            0,
            0,
            -1,
            nCurFsPos);
      }

      public List<SubTitleInfo> GetSubTitle(int nRow)
      {
         if (nRow < 0 || nRow >= m_ListView.Items.Count)
         {
            return null;
         }

         return ((EditorTag)(m_ListView.Items[nRow].Tag)).listSubTitle;
      }

      /// <summary>
      /// Same replace-with-copies rule as SetNote.
      /// </summary>
      public void SetSubTitle(int nRow, List<SubTitleInfo> listSubTitle)
      {
         if (nRow < 0 || nRow >= m_ListView.Items.Count || listSubTitle == null)
         {
            return;
         }

         List<SubTitleInfo> list = ((EditorTag)(m_ListView.Items[nRow].Tag)).listSubTitle;
         list.Clear();
         foreach (SubTitleInfo info in listSubTitle)
         {
            list.Add(new SubTitleInfo(info));
         }
      }

      /// <summary>
      /// Uses m_nCurrIndex as the row and snapshots the whole zoom list.
      /// </summary>
      public void CheckInZoom(int nCurFsPos = -1)
      {
         ActionAdd(
            "zoom",
            m_nCurrIndex,
            0,
            0,
            -1,
            nCurFsPos);
      }

      /// <summary>
      /// Changes each zoom time from a source position to a pos by using the first kept segment
      /// whose source range holds it. Times outside every kept segment stay as they are. Example: a
      /// segment with source 5000..8000 and pos 2000..5000 turns time 6000 into 3000. The list is
      /// then sorted by time, and m_listTotalSeg must already be up to date.
      /// </summary>
      public void AdjustZoomPosForSplit()
      {
         foreach (ZoomPosInfo info in m_listZoomPosInfo)
         {
            foreach (FS_FrameSegment seg in m_listTotalSeg)
            {
               if (seg.srcPos <= info.nTime && info.nTime < seg.srcPosEnd)
               {
                  info.nTime = (int)((long)info.nTime - (long)seg.srcPos + (long)seg.pos);
                  break;
               }
            }
         }

         // sort
         m_listZoomPosInfo.Sort(delegate(ZoomPosInfo x, ZoomPosInfo y)
         {
            return x.nTime.CompareTo(y.nTime);
         }
         );
      }

      public int GetIndexByFsPos(int nFsPos)
      {
         int nPos = FsPosToSrcPos(nFsPos);
         return GetIndexBySrcPos(nPos);
      }

      public int GetIndexBySrcPos(int nPos)
      {
         bool tmpbOverlap = false;
         return GetIndexBySrcPos(nPos, ref tmpbOverlap);
      }

      /// <summary>
      /// Checks only rows with an empty URL and returns the first whose [start, end) holds nPos.
      /// bOverlap is true when nPos is exactly the start. Example: rows 0..1000 and 1000..3000 with
      /// nPos 1000 give row 1 with bOverlap true. If no row matches, it returns the last empty-URL
      /// row, or 0 when there is none.
      /// </summary>
      public int GetIndexBySrcPos(int nPos, ref bool bOverlap)
      {
         int nFsRow = 0;
         int nTarget = -1;

         bOverlap = false;

         for (int i = 0; i < m_ListView.Items.Count; i++)
         {
            if (GetUrl(i) == "")
            {
               nFsRow = i;

               int nTmpPos = Convert.ToInt32(GetPos(i));
               int nTmpEnd = Convert.ToInt32(GetEnd(i));

               if (nPos >= nTmpPos && nPos < nTmpEnd)
               {
                  nTarget = i;
                  bOverlap = (nPos == nTmpPos);
                  break;
               }
            }
         }

         if (nTarget == -1)
         {
            nTarget = nFsRow;
         }

         return nTarget;
      }

      /// <summary>
      /// Piece i spans SplitSeg[i] to SplitSeg[i + 1]. A piece is flagged as removed when its start
      /// lies in [nBeginSeg, nEndSeg); its end is not tested.
      /// </summary>
      public void MarkSegment(
         List<bool> SegmentStatus,
         List<int> SplitSeg,
         int nBeginSeg,
         int nEndSeg)
      {
         for (int i = 0; i < SplitSeg.Count - 1; i++)
         {
            int nTmpBeginSeg;
            nTmpBeginSeg = SplitSeg[i];

            int nTmpEndSeg;
            nTmpEndSeg = SplitSeg[i + 1];

            if (nBeginSeg <= nTmpBeginSeg && nTmpBeginSeg < nEndSeg)
            {
               SegmentStatus[i] = false;
            }
         }
      }

      /// <summary>
      /// Fills SplitSeg with the row's start and end and with both ends of every cut that has an
      /// end inside [start, end]. It then adds one true flag per piece and clears the flags of
      /// pieces that cuts cover. Callers pass new empty lists, because flags are appended. A row
      /// out of range or without a span leaves both lists empty. Example: split points 0, 2000,
      /// 3000 and 10000 with the cut 2000..3000 give the flags true, false, true.
      /// </summary>
      public void GenerateSegInfo(
         int nRow,
         List<bool> SegmentStatus,
         List<int> SplitSeg)
      {
         if (nRow < 0 || nRow >= m_ListView.Items.Count)
         {
            return;
         }

         if (GetPos(nRow) == "-1")
         {
            return;
         }

         int nPos = Convert.ToInt32(GetPos(nRow));
         int nEnd = Convert.ToInt32(GetEnd(nRow));

         Helper.Add_SplitPos(SplitSeg, nPos);
         Helper.Add_SplitPos(SplitSeg, nEnd);
         foreach (CSegment seg in m_RemoveSegment)
         {
            int nTmpBeginSeg;
            int nTmpEndSeg;
            nTmpBeginSeg = seg.m_nBeginSeg;
            nTmpEndSeg = seg.m_nEndSeg;

            if (nPos <= nTmpBeginSeg && nTmpBeginSeg <= nEnd)
            {
               Helper.Add_SplitPos(SplitSeg, nTmpBeginSeg);
               Helper.Add_SplitPos(SplitSeg, nTmpEndSeg);
            }
            else if (nPos <= nTmpEndSeg && nTmpEndSeg <= nEnd)
            {
               Helper.Add_SplitPos(SplitSeg, nTmpBeginSeg);
               Helper.Add_SplitPos(SplitSeg, nTmpEndSeg);
            }
         }

         {
            int i;
            for (i = 0; i < SplitSeg.Count - 1; i++)
            {
               SegmentStatus.Add(true);
            }

            int nTmpBeginSeg;
            int nTmpEndSeg;
            foreach (CSegment seg in m_RemoveSegment)
            {
               nTmpBeginSeg = seg.m_nBeginSeg;
               nTmpEndSeg = seg.m_nEndSeg;

               if (nPos <= nTmpBeginSeg && nTmpBeginSeg <= nEnd)
               {
                  MarkSegment(SegmentStatus, SplitSeg, nTmpBeginSeg, nTmpEndSeg);
               }
               else if (nPos <= nTmpEndSeg && nTmpEndSeg <= nEnd)
               {
                  MarkSegment(SegmentStatus, SplitSeg, nTmpBeginSeg, nTmpEndSeg);
               }
            }
         }
      }

      /// <summary>
      /// Sum of the kept pieces of the row. In the example above it is 2000 + 7000 = 9000; a row
      /// without a span gives 0.
      /// </summary>
      public int GetRemoveSegLen(int nRow)
      {
         int nLen = 0;

         List<int> SplitSeg = new List<int>();
         List<bool> SegmentStatus = new List<bool>();

         GenerateSegInfo(nRow, SegmentStatus, SplitSeg);

         for (int i = 0; i < SegmentStatus.Count; i++)
         {
            if (SegmentStatus[i] == true)
            {
               nLen += (SplitSeg[i + 1] - SplitSeg[i]);
            }
         }

         return nLen;
      }

      /// <summary>
      /// Adds the kept lengths of all earlier rows to a position inside row nRow. Example: earlier
      /// rows keep 9000 and 4000, so a slider position of 500 in row 2 gives 13500. FsPosToSlidePos
      /// subtracts the same sum.
      /// </summary>
      public int SliderPosToFsPos(int nRow, int nSlidePos)
      {
         int nLen = 0;

         for (int i = 0; i < nRow; i++)
         {
            nLen += GetRemoveSegLen(i);
         }

         return nLen + nSlidePos;
      }

      public int FsPosToSlidePos(int nRow, int nFsPos)
      {
         int nLen = 0;

         for (int i = 0; i < nRow; i++)
         {
            nLen += GetRemoveSegLen(i);
         }

         return nFsPos - nLen;
      }

      /// <summary>
      /// Finds the kept segment whose [pos, posEnd) holds nFsPos and keeps the offset into its
      /// source range. Example: pos 2000..5000 with source 5000..8000 maps 3000 to 6000. With
      /// bMarkOut, a value equal to a segment's posEnd maps to its source end. The fallback reads
      /// the last segment, so m_listTotalSeg must not be empty.
      /// </summary>
      public int FsPosToSrcPos(int nFsPos, bool bMarkOut = false)
      {

         foreach (FS_FrameSegment info in m_listTotalSeg)
         {
            if (info.pos <= nFsPos && nFsPos < info.posEnd)
            {
               return (int)((long)(info.srcPos) + nFsPos - (long)(info.pos));
            }
            else if (bMarkOut && nFsPos == info.posEnd)
            {
               return (int)(info.srcPosEnd);
            }
         }

         // out of total seg, should not happen
         FS_FrameSegment info2 = m_listTotalSeg[m_listTotalSeg.Count - 1];
         return (int)(info2.srcPosEnd);
      }

      /// <summary>
      /// The inverse of FsPosToSrcPos. A source position inside a cut gives -1, unless it equals
      /// the last segment's source end. The last-segment read needs a non-empty list.
      /// </summary>
      public int SrcPosToFsPos(int nSrcPos, bool bMarkOut = false)
      {
         foreach (FS_FrameSegment info in m_listTotalSeg)
         {
            if (info.srcPos <= nSrcPos && nSrcPos < info.srcPosEnd)
            {
               return (int)((long)(info.pos) +
                            nSrcPos - (long)(info.srcPos));
            }
            else if (bMarkOut && nSrcPos == info.srcPosEnd)
            {
               return (int)(info.posEnd);
            }
         }

         // out of total seg, should not happen
         FS_FrameSegment info2 = m_listTotalSeg[m_listTotalSeg.Count - 1];
         if (info2.srcPosEnd == nSrcPos)
         {
            return (int)(info2.posEnd);
         }
         else
         {
            return -1;
         }
      }

      /// <summary>
      /// When nTime lies in a removed piece (both ends inclusive), returns the start of the next
      /// kept piece, or -1 when none follows; otherwise it returns nTime unchanged. Example: with
      /// split points 0, 2000, 3000, 10000 and the middle piece removed, 2500 gives 3000. 2000 also
      /// gives 3000, because piece 0 is kept and the removed piece is tested next.
      /// </summary>
      public int FixTimeToVaild_Next(int nRow, int nTime)
      {
         int nTarget = nTime;

         List<int> SplitSeg = new List<int>();
         List<bool> SegmentStatus = new List<bool>();

         GenerateSegInfo(nRow, SegmentStatus, SplitSeg);

         int i = 0;
         bool bBreak = false;
         for (i = 0; i < SegmentStatus.Count; i++)
         {
            if (SegmentStatus[i] == false && SplitSeg[i] <= nTime && nTime <= SplitSeg[i + 1])
            {
               nTarget = -1;
               bBreak = true;
               break;
            }
         }

         if (bBreak)
         {
            for (int j = i; j < SegmentStatus.Count; j++)
            {
               if (SegmentStatus[j] == true)
               {
                  nTarget = SplitSeg[j];
                  break;
               }
            }
         }

         return nTarget;
      }

      /// <summary>
      /// Rebuilds m_listTotalSeg from every row's kept pieces, in order. Each pos starts at the
      /// previous posEnd, beginning at 0, so the pos ranges have no gaps. A piece whose source
      /// start equals the previous piece's source end is merged into it. Example: a row 0..10000
      /// with the cut 2000..3000 gives source 0..2000 at pos 0..2000 and source 3000..10000 at pos
      /// 2000..9000. A next row 10000..15000 extends the second piece to source 3000..15000 at pos
      /// 2000..14000.
      /// </summary>
      public void UpdateTotalSegInfo()
      {
         m_listTotalSeg.Clear();

         int nRows;
         nRows = Rows();

         for (int nRow = 0; nRow < nRows; nRow++)
         {
            List<int> SplitSeg = new List<int>();
            List<bool> SegmentStatus = new List<bool>();

            GenerateSegInfo(nRow, SegmentStatus, SplitSeg);

            for (int i = 0; i < SegmentStatus.Count; i++)
            {
               if (SegmentStatus[i] == true)
               {
                  FS_FrameSegment info;
                  info = new FS_FrameSegment();
                  info.srcPos = (uint)SplitSeg[i];
                  info.srcPosEnd = (uint)SplitSeg[i + 1];

                  if (m_listTotalSeg.Count > 0)
                  {
                     info.pos = m_listTotalSeg[m_listTotalSeg.Count - 1].posEnd;
                  }
                  else
                  {
                     info.pos = 0;
                  }
                  info.posEnd =
                     info.pos + info.srcPosEnd - info.srcPos;

                  if (m_listTotalSeg.Count > 0 && m_listTotalSeg[m_listTotalSeg.Count - 1].srcPosEnd == info.srcPos)
                  {
                     // FS_FrameSegment is used through pointers, so it is a struct and the indexer
                     // yields a copy; the changed copy must be written back into the list.
                     FS_FrameSegment prev = m_listTotalSeg[m_listTotalSeg.Count - 1];
                     prev.srcPosEnd = info.srcPosEnd;
                     prev.posEnd = info.posEnd;
                     m_listTotalSeg.RemoveAt(m_listTotalSeg.Count - 1);
                     m_listTotalSeg.Add(prev);
                  }
                  else
                  {
                     m_listTotalSeg.Add(info);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Copies the segments into an array, marks only the first element with isBeginOfSlide, and
      /// copies the array byte for byte into a buffer of Marshal.SizeOf times the count. Because
      /// the structs are copied, m_listTotalSeg itself keeps no mark. Reading element 0 needs at
      /// least one segment.
      /// </summary>
      public byte[] PrepareFrameSegmentInfo()
      {
         FS_FrameSegment[] lpSegArray = new FS_FrameSegment[m_listTotalSeg.Count];
         int i = 0;
         foreach (FS_FrameSegment info in m_listTotalSeg)
         {
            lpSegArray[i] = info;
            if (i == 0)
            {
               lpSegArray[i].isBeginOfSlide = 1;
            }
            i++;
         }

         int nLen = System.Runtime.InteropServices.Marshal.SizeOf(lpSegArray[0]) * lpSegArray.Length;

         byte[] buffer = new byte[nLen];

         unsafe
         {
            fixed (FS_FrameSegment* p = lpSegArray)
            {
               fixed (byte* target = buffer)
               {
                  FS_FrameSegment* data = (FS_FrameSegment*)target;
                  for (i = 0; i < lpSegArray.Length; ++i)
                  {
                     data[i] = p[i];
                  }
               }
            }
         }

         return buffer;
      }


      public void Update()
      {
         for (int i = 0; i < m_ListView.Items.Count; i++)
         {
            UpdateRow(i);
         }
      }

      /// <summary>
      /// Sets the row's end to the start of the next positioned row, or to m_nDuration when there
      /// is none, then recomputes the length cell from the kept length. Rows without a span are
      /// left alone.
      /// </summary>
      public void UpdateRow(int nRow)
      {
         if ((nRow < 0 || nRow >= m_ListView.Items.Count) || m_ListView.Items[nRow].SubItems[LV_POS].Text == "-1")
         {
            return;
         }

         int nNextFs = GetNextFs(nRow);

         // GetNextFs returns -1 or an index above nRow, so any positive value is a real row.
         if (nNextFs > 0)
         {
            m_ListView.Items[nRow].SubItems[LV_END].Text = m_ListView.Items[nNextFs].SubItems[LV_POS].Text;
         }
         else
         {
            m_ListView.Items[nRow].SubItems[LV_END].Text = m_nDuration.ToString();
         }

         m_ListView.Items[nRow].SubItems[LV_LEN].Text = FsTime.GetString(GetRemoveSegLen(nRow), "sec", false, false);
      }

      public void UpdateRowLen(int nRow)
      {
         if ((nRow < 0 || nRow >= m_ListView.Items.Count) || m_ListView.Items[nRow].SubItems[LV_POS].Text == "-1")
         {
            return;
         }

         m_ListView.Items[nRow].SubItems[LV_LEN].Text = FsTime.GetString(GetRemoveSegLen(nRow), "sec", false, false);

         return;
      }

      /// <summary>
      /// Moves the start and end by nLen; rows whose start is negative, including "-1", are
      /// skipped.
      /// </summary>
      public void ShiftPos(int nRow, int nLen)
      {
         int nCurPos = Convert.ToInt32(GetPos(nRow));

         if (nCurPos < 0)
         {
            return;
         }

         m_ListView.Items[nRow].SubItems[LV_POS].Text = (nCurPos + nLen).ToString();

         int nCurEnd = Convert.ToInt32(GetEnd(nRow));

         m_ListView.Items[nRow].SubItems[LV_END].Text = (nCurEnd + nLen).ToString();
      }

      /// <summary>
      /// Lays out empty-URL rows back to back. Each one starts at the end of the nearest earlier
      /// positioned row, or at 0, and spans its kept length. Rows are processed in order, so that
      /// earlier end has already been rewritten. Example: a first row keeping 9000 becomes 0..9000,
      /// and the next starts at 9000.
      /// </summary>
      public void UpdatePos()
      {
         for (int i = 0; i < m_ListView.Items.Count; i++)
         {
            if (GetUrl(i) == "")
            {
               int nFsRow = GetPrevFs(i);
               int nNewPos = 0;

               if (nFsRow >= 0)
               {
                  nNewPos = Convert.ToInt32(GetEnd(nFsRow));
               }

               int nNewLen = GetRemoveSegLen(i);

               m_ListView.Items[i].SubItems[LV_POS].Text = nNewPos.ToString();
               m_ListView.Items[i].SubItems[LV_END].Text = (nNewPos + nNewLen).ToString();
               m_ListView.Items[i].SubItems[LV_LEN].Text = FsTime.GetString(nNewLen, "sec", false, false);
            }
         }
      }

      /// <summary>
      /// Nearest later row with a non-negative start, or -1.
      /// </summary>
      public int GetNextFs(int nRow)
      {
         int i;

         if (nRow >= m_ListView.Items.Count - 1)
         {
            return -1;
         }

         for (i = nRow + 1; i < m_ListView.Items.Count; i++)
         {
            if (Convert.ToInt32(GetPos(i)) >= 0)
            {
               return i;
            }
         }

         return -1;
      }

      /// <summary>
      /// Nearest earlier row with a non-negative start, or -1.
      /// </summary>
      public int GetPrevFs(int nRow)
      {
         int i;

         if (nRow <= 0)
         {
            return -1;
         }

         for (i = nRow - 1; i >= 0; i--)
         {
            if (Convert.ToInt32(GetPos(i)) >= 0)
            {
               return i;
            }
         }

         return -1;
      }

      public bool Selected(int nRow)
      {
         if (nRow < 0 || nRow >= m_ListView.Items.Count)
         {
            return false;
         }
         return m_ListView.Items[nRow].Selected;
      }
      /// <summary>
      /// Always records the action, even during a replay, then adds the cut. Only the length cell
      /// of row m_nCurrIndex is refreshed before the segment map is rebuilt.
      /// </summary>
      public void RemoveSeg(int nBeginSeg, int nEndSeg)
      {
         ActionAdd(
            "removeseg",
            m_nCurrIndex,
            nBeginSeg,
            nEndSeg);

         CSegment seg;
         seg = new CSegment();
         seg.m_nBeginSeg = nBeginSeg;
         seg.m_nEndSeg = nEndSeg;
         m_RemoveSegment.Add(seg);

         UpdateRowLen(m_nCurrIndex);
         UpdateTotalSegInfo();
      }

      public int Rows()
      {
         return m_ListView.Items.Count;
      }

      /// <summary>
      /// The getter returns the first selected index, or -1 when nothing is selected. The setter
      /// also moves m_nCurrIndex and leaves exactly that row selected, so value must be a valid
      /// index.
      /// </summary>
      public int SelectedRow
      {
         get
         {
            if (m_ListView.SelectedIndices.Count > 0)
            {
               return m_ListView.SelectedIndices[0];
            }

            return -1;
         }

         set
         {
            m_nCurrIndex = value;
            m_ListView.SelectedItems.Clear();
            m_ListView.Items[value].Selected = true;
         }
      }

      /// <summary>
      /// false suspends painting and true resumes it, so the two calls have to be paired.
      /// </summary>
      public bool Redraw
      {
         set
         {
            if (value)
            {
               m_ListView.EndUpdate();
            }
            else
            {
               m_ListView.BeginUpdate();
            }
         }
      }

      public void SetFocus()
      {
         m_ListView.Focus();
      }
   }
}
