using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using NoteEditEngine;
using NoteEditEngine.Notes;
using SydeTo;
using Xunit;

public class SydeToModelTests
{
    private static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "sydeto_test_" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        return dir;
    }

    private const string Fsp9 =
        "<sydeto ver=\"9.0.1\"><project><configure><title>Lesson</title><photo>photo.gif</photo>" +
        "<sound volume=\"80\" bitrate=\"64\" repeat=\"1\">BGM.fsa</sound></configure><duration>20000</duration>" +
        "<index><item title=\"one\" pos=\"0\" recDate=\"d\" url=\"\" /><item title=\"two\" pos=\"10000\" recDate=\"d\" url=\"\" /></index>" +
        "<note><item start=\"1000\" end=\"4000\"><text>a</text></item><item start=\"4000\" end=\"6000\" />" +
        "<item start=\"5500\" end=\"7000\" /><item start=\"9000\" end=\"10000\" pauseVideo=\"1\"><text>b</text></item></note>" +
        "<zoom><item time=\"500\" left=\"1\" top=\"2\" width=\"30\" height=\"40\" duration=\"700\" /></zoom></project></sydeto>";

    [Fact]
    public void ProjectFspLoadChangeSave()
    {
        string dir = NewFolder();
        string file = Path.Combine(dir, "project.fsp");
        File.WriteAllText(file, Fsp9);

        ProjectFsp fsp = new ProjectFsp();
        Assert.True(fsp.Load(file));
        Assert.Equal("Lesson", fsp.Title);
        Assert.Equal("BGM.fsa", fsp.SoundFile);
        Assert.Equal("80", fsp.SoundVolume);
        Assert.Equal(20000, fsp.Duration);
        Assert.Equal(10000, fsp.IndexList[1].Pos);
        Assert.Equal(40, fsp.ZoomList[0].rcZoomPos.Height);
        Assert.Equal("", fsp.MaxScreenSize);

        fsp.Title = "Renamed";
        fsp.MaxScreenSize = "800x600";
        fsp.Duration = 25000;
        fsp.AddIndex("three", "20000", "d", "", "", "", false);
        string copy = Path.Combine(dir, "media.ecm._tmp", "media.rec.tmp");
        Assert.True(fsp.Save(copy));
        Assert.Equal(file, fsp.FileName);

        ProjectFsp back = new ProjectFsp();
        Assert.True(back.Load(copy, false, "project/"));
        Assert.Equal("Renamed", back.Title);
        Assert.Equal("800x600", back.MaxScreenSize);
        Assert.Equal(25000, back.Duration);
        Assert.Equal(3, back.IndexList.Count);
        Assert.Equal(20000, back.IndexList[2].Pos);
        Assert.NotNull(back.XmlDoc.SelectSingleNode("sydeto/project/note/item/text"));
        Assert.Equal("9.0.1", ProjectFsp.GetFspVer(copy));
        Assert.Equal("", ProjectFsp.GetFspVer(Path.Combine(dir, "missing.fsp")));
    }

    [Fact]
    public void ProjectFspConvertsVersion5()
    {
        string file = Path.Combine(NewFolder(), "project.fsp");
        File.WriteAllText(file, "<sydeto ver=\"5.0.0\"><configure><title>Old</title></configure><index><item title=\"x\" pos=\"0\" /></index></sydeto>");

        ProjectFsp fsp = new ProjectFsp();
        Assert.True(fsp.Load(file, true, ""));
        fsp.Version = "9.0.1";
        Assert.True(fsp.Save(""));

        ProjectFsp back = new ProjectFsp();
        Assert.True(back.Load(file));
        Assert.Equal("Old", back.Title);
        Assert.Single(back.IndexList);
        Assert.Equal("9.0.1", ProjectFsp.GetFspVer(file));
    }

    [Fact]
    public void AddSplitPosKeepsOrderWithoutDuplicates()
    {
        List<int> split = new List<int>();
        foreach (int pos in new int[] { 30, 10, 20, 10, 0 })
        {
            Helper.Add_SplitPos(split, pos);
        }
        Assert.Equal(new int[] { 0, 10, 20, 30 }, split.ToArray());
    }

    [Fact]
    public void CGridSplitUndoRedo()
    {
        ListView lv = new ListView();
        for (int i = 0; i < 6; i++)
        {
            lv.Columns.Add("c" + i);
        }
        CGrid grid = new CGrid();
        grid.m_ListView = lv;
        grid.m_nDuration = 20000;
        grid.Append("one", "0", "d");
        grid.Update();
        grid.UpdateTotalSegInfo();

        // Split the slide at 5000: the first row now ends there.
        grid.Insert(1, "two", "5000", "d", "", "20000");
        Assert.Equal(2, grid.Rows());
        Assert.Equal("5000", grid.GetEnd(0));

        grid.Undo();
        Assert.Equal(1, grid.Rows());
        Assert.Equal("20000", grid.GetEnd(0));

        grid.Redo();
        Assert.Equal(2, grid.Rows());
        Assert.Equal("5000", grid.GetEnd(0));

        // A cut inside the first row shortens it and maps edited time past the cut.
        grid.SelectedRow = 0;
        grid.RemoveSeg(2000, 3000);
        Assert.Equal(4000, grid.GetRemoveSegLen(0));
        Assert.Equal(3500, grid.FsPosToSrcPos(2500));
        grid.Undo();
        Assert.Equal(5000, grid.GetRemoveSegLen(0));

        // One past the last row is not a row: nothing is removed.
        Assert.False(grid.Delete(grid.Rows()));
        Assert.Equal(2, grid.Rows());

        // A cut from inside the first row to the end of the second leaves nothing of the second.
        grid.RemoveSeg(4000, 20000);
        Assert.Equal(0, grid.GetRemoveSegLen(1));
        grid.Undo();

        // Removing the last row merges it into the first, which becomes the current row.
        Assert.True(grid.Remove(1));
        Assert.Equal(0, grid.m_nCurrIndex);
        Assert.Equal("20000", grid.GetEnd(0));
    }

    [Fact]
    public void NotesRetimedWhenSegmentRemoved()
    {
        string file = Path.Combine(NewFolder(), "project.fsp");
        File.WriteAllText(file, Fsp9);
        ProjectFsp fsp = new ProjectFsp();
        Assert.True(fsp.Load(file, false, "project/"));

        // The editor's save step: parse, cut [5000,8000), rewrite the notes, save.
        XmlElement notesList = (XmlElement)fsp.XmlDoc.SelectSingleNode("sydeto/project/note");
        List<CNoteObject> notes = new List<CNoteObject>();
        BaseEditWnd.ParseXmlToNote(notesList, fsp.XmlDoc, notes, new List<CNoteObject>(), new List<CNoteObject>(), new List<CNoteObject>(), "", "", "", false);
        NoteEditUtility.ModifyNoteForRemoveSeg(notes, 5000, 8000);
        notesList.RemoveAll();
        BaseEditWnd.DumpNoteToXml(fsp.XmlDoc, notes, notesList, false, false, -1);
        Assert.True(fsp.Save(""));

        ProjectFsp back = new ProjectFsp();
        Assert.True(back.Load(file));
        List<NotePauseVideoInfo> info = new List<NotePauseVideoInfo>();
        back.ExportNotePauseVideoInfo(info);
        Assert.Equal(3, info.Count);
        Assert.Equal(new int[] { 1000, 4000 }, new int[] { info[0].m_nBeginTime, info[0].m_nEndTime });
        Assert.Equal(new int[] { 4000, 5000 }, new int[] { info[1].m_nBeginTime, info[1].m_nEndTime });
        Assert.Equal(new int[] { 6000, 7000 }, new int[] { info[2].m_nBeginTime, info[2].m_nEndTime });
        Assert.True(info[2].m_bPauseVideo);
        Assert.Equal("b", back.XmlDoc.SelectSingleNode("sydeto/project/note/item[3]/text").InnerText);
    }
}
