/*
 * Declares a slice of the PowerPoint COM object model as embedded interfaces that share the full
 * model's GUIDs. Navigation runs from Application to Presentations and the active Presentation,
 * then down through Slides, Slide, Shapes, Shape, TextFrame and TextRange to reach content. A show
 * is driven through SlideShowSettings.Run, SlideShowWindow and SlideShowView. Application joins
 * _Application's properties with EApplication_Event, whose delegates carry the presentation or
 * window that each event concerns. The file also declares the empty stdole IPictureDisp type that
 * pictures are handed to the host as.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
#pragma warning disable 1591

    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using Microsoft.Office.Core;
    using stdole;

    /// <summary>
    /// RGB is the default member; the int stores red in the low byte, then green, then blue, so
    /// pure red is 255 and pure blue is 0xFF0000.
    /// </summary>
    [Guid("91493452-5A91-11CF-8700-00AA0060263B"), DefaultMember("RGB"), TypeIdentifier, ComImport]
    public interface ColorFormat
    {
        [DispId(0)]
        int RGB { [DispId(0)] get; [param: In, MarshalAs(UnmanagedType.I4)] [DispId(0)] set; }
    }

    /// <summary>
    /// A normal editing window; Selection gives what is selected there, and Activate brings the
    /// window forward.
    /// </summary>
    [DefaultMember("Caption"), Guid("91493457-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface DocumentWindow
    {
        // Properties
        [DispId(0x7d3)]
        Selection Selection { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x7d3)] get; }
        // Methods
        [DispId(2015)]
        void Activate();
    }

    // Delegate EApplication_PresentationCloseEventHandler
    [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.EApplication_PresentationCloseEventHandler")]
    public delegate void EApplication_PresentationCloseEventHandler([In, MarshalAs(UnmanagedType.Interface)] Presentation Pres);

    // Delegate EApplication_PresentationOpenEventHandler
    [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.EApplication_PresentationOpenEventHandler")]
    public delegate void EApplication_PresentationOpenEventHandler([In, MarshalAs(UnmanagedType.Interface)] Presentation Pres);

    // Delegate EApplication_SlideShowBeginEventHandler
    [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.EApplication_SlideShowBeginEventHandler")]
    public delegate void EApplication_SlideShowBeginEventHandler([In, MarshalAs(UnmanagedType.Interface)] SlideShowWindow Wn);

    // Delegate EApplication_SlideShowEndEventHandler
    [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.EApplication_SlideShowEndEventHandler")]
    public delegate void EApplication_SlideShowEndEventHandler([In, MarshalAs(UnmanagedType.Interface)] Presentation Pres);

    // Delegate EApplication_SlideShowNextSlideEventHandler
    [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.EApplication_SlideShowNextSlideEventHandler")]
    public delegate void EApplication_SlideShowNextSlideEventHandler([In, MarshalAs(UnmanagedType.Interface)] SlideShowWindow Wn);

    // Delegate EApplication_WindowActivateEventHandler
    [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.EApplication_WindowActivateEventHandler")]
    public delegate void EApplication_WindowActivateEventHandler([In, MarshalAs(UnmanagedType.Interface)] Presentation Pres, [In, MarshalAs(UnmanagedType.Interface)] DocumentWindow Wn);

    // Interface Microsoft.Office.Interop.PowerPoint.Font
    [Guid("91493495-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface Font
    {
        /// <summary>
        /// Font size in points.
        /// </summary>
        [DispId(0x7de)]
        float Size { [DispId(0x7de)] get; [param: In, MarshalAs(UnmanagedType.R4)] [DispId(0x7de)] set; }
    }

    /// <summary>
    /// Slide size in points, 72 to the inch: a 10 by 7.5 inch slide reads 720 wide and 540 high.
    /// </summary>
    [Guid("91493466-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface PageSetup
    {
        // Properties
        [DispId(0x7d4)]
        float SlideHeight { [DispId(0x7d4)] get; [param: In, MarshalAs(UnmanagedType.R4)] [DispId(0x7d4)] set; }
        [DispId(0x7d5)]
        float SlideWidth { [DispId(0x7d5)] get; [param: In, MarshalAs(UnmanagedType.R4)] [DispId(0x7d5)] set; }
    }

    [Guid("91493442-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface _Application
    {
        /// <summary>
        /// All open presentations; Count is 0 when none is open.
        /// </summary>
        Presentations Presentations { [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// The editing window with focus; show windows are reached through SlideShowWindows
        /// instead.
        /// </summary>
        DocumentWindow ActiveWindow { [return: MarshalAs(UnmanagedType.Interface)] get; }
        Presentation ActivePresentation { [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// One window per running show; Count is 0 when no show runs.
        /// </summary>
        SlideShowWindows SlideShowWindows { [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Gives the command bars that AddIn uses to find the Standard bar and the menu bar.
        /// </summary>
        CommandBars CommandBars { [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// "major.minor", for example "12.0" for 2007 and "14.0" for 2010.
        /// </summary>
        string Version { [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Native handle of the main window as an int; widen it to IntPtr for Win32 calls.
        /// </summary>
        int HWND { get; }
    }

    /// <summary>
    /// Managed-only, as ComVisible(false) keeps it; SlideShowBegin and SlideShowNextSlide pass the
    /// show window, while SlideShowEnd passes the presentation whose show ended.
    /// </summary>
    [ComVisible(false), TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.EApplication_Event")]
    public interface EApplication_Event
    {
        /// <summary>
        /// Fires with both the presentation and the editing window that became active.
        /// </summary>
        event EApplication_WindowActivateEventHandler WindowActivate;
        event EApplication_PresentationCloseEventHandler PresentationClose;
        event EApplication_PresentationOpenEventHandler PresentationOpen;
        event EApplication_SlideShowBeginEventHandler SlideShowBegin;
        event EApplication_SlideShowNextSlideEventHandler SlideShowNextSlide;
        event EApplication_SlideShowEndEventHandler SlideShowEnd;
    }

    /// <summary>
    /// Shares _Application's GUID, so one host object cast to this type exposes both the properties
    /// and the events; AddIn takes its host as this type.
    /// </summary>
    [Guid("91493442-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface Application : _Application, EApplication_Event
    {
    }

    [Guid("9149349D-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface Presentation
    {
        string FullName { [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// msoTrue (-1) means there are no unsaved changes; setting it to msoTrue marks the
        /// presentation as not needing a save.
        /// </summary>
        MsoTriState Saved { get; [param: In] set; }
        /// <summary>
        /// Every slide of the presentation, in order.
        /// </summary>
        Slides Slides { [return: MarshalAs(UnmanagedType.Interface)] get; }
        PageSetup PageSetup { [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Settings used when a show starts from this presentation.
        /// </summary>
        SlideShowSettings SlideShowSettings { [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// A DocumentProperties collection reached late-bound, as the PIA's object type is.
        /// </summary>
        dynamic BuiltInDocumentProperties { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// FileFormat and EmbedTrueTypeFonts may be left out; the only format declared here is
        /// ppSaveAsPNG (18).
        /// </summary>
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, Optional] PpSaveAsFileType FileFormat, [In, Optional] MsoTriState EmbedTrueTypeFonts);
    }

    [Guid("91493462-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface Presentations : System.Collections.IEnumerable
    {
        int Count { get; }
    }

    /// <summary>
    /// The window of one running show: View drives the show, Presentation is what is being shown,
    /// and HWND is the native handle.
    /// </summary>
    [Guid("91493453-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface SlideShowWindow
    {
        SlideShowView View { [return: MarshalAs(UnmanagedType.Interface)] get; }
        Presentation Presentation { [return: MarshalAs(UnmanagedType.Interface)] get; }
        int HWND { get; }
        /// <summary>
        /// Position in points.
        /// </summary>
        float Left { get; [param: In] set; }
        /// <summary>
        /// Pairs with Left and is also in points.
        /// </summary>
        float Top { get; [param: In] set; }
        /// <summary>
        /// Brings the show window to the front.
        /// </summary>
        void Activate();
    }

    /// <summary>
    /// Running show windows; with two shows open the valid indexes are 1 and 2, and 0 is out of
    /// range.
    /// </summary>
    [Guid("91493456-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface SlideShowWindows : System.Collections.IEnumerable
    {
        int Count { get; }
        /// <summary>
        /// One-based.
        /// </summary>
        [DispId(0)]
        SlideShowWindow this[[In] int Index] { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0)] get; }
    }

    /// <summary>
    /// Drives a running show: moving through slides, exiting, and setting the pointer's type and
    /// colour.
    /// </summary>
    [Guid("91493459-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface SlideShowView
    {
        /// <summary>
        /// Colour of the pointer, set through its RGB value.
        /// </summary>
        ColorFormat PointerColor { [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Switches between the arrow (1) and the pen (2).
        /// </summary>
        PpSlideShowPointerType PointerType { get; [param: In] set; }
        /// <summary>
        /// Only running (1) and done (5) are declared, so any other state the host reports reads as
        /// an unnamed enum value.
        /// </summary>
        PpSlideShowState State { get; [param: In] set; }
        /// <summary>
        /// Position of the current slide in the show, one-based.
        /// </summary>
        int CurrentShowPosition { get; }
        /// <summary>
        /// The slide on screen now.
        /// </summary>
        Slide Slide { [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Index is the slide's position in the presentation, counted from 1; ResetSlide may be
        /// left out.
        /// </summary>
        void GotoSlide([In] int Index, [In, Optional] MsoTriState ResetSlide);
        void Exit();
    }

    /// <summary>
    /// Set ShowType before calling Run, because Run starts the show with the settings as they stand
    /// at that moment.
    /// </summary>
    [Guid("9149345A-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface SlideShowSettings
    {
        /// <summary>
        /// Only ppShowTypeSpeaker (1), the full-screen presenter mode, is declared.
        /// </summary>
        PpSlideShowType ShowType { get; [param: In] set; }
        /// <summary>
        /// Starts the show, or returns the window of the one already running.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        SlideShowWindow Run();
    }

    /// <summary>
    /// Slides of a presentation; the indexer takes a one-based position, so the last slide is
    /// this[Count].
    /// </summary>
    [Guid("91493469-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface Slides : System.Collections.IEnumerable
    {
        int Count { get; }
        [DispId(0)]
        Slide this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0)] get; }
    }

    /// <summary>
    /// One slide: Shapes holds its content, SlideShowTransition says how it enters a show, and
    /// Master is the layout it follows.
    /// </summary>
    [Guid("9149346A-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface Slide
    {
        Shapes Shapes { [return: MarshalAs(UnmanagedType.Interface)] get; }
        SlideShowTransition SlideShowTransition { [return: MarshalAs(UnmanagedType.Interface)] get; }
        Master Master { [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [Guid("91493471-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface SlideShowTransition
    {
        /// <summary>
        /// Only none (0), cut (257) and appear (3844) are named; any other effect reads back as an
        /// unnamed value.
        /// </summary>
        PpEntryEffect EntryEffect { get; [param: In] set; }
        /// <summary>
        /// Transition length in seconds (PowerPoint 2010 and later).
        /// </summary>
        float Duration { get; [param: In] set; }
    }

    /// <summary>
    /// What is selected in a document window; SlideRange lists the selected slides.
    /// </summary>
    [Guid("91493454-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface Selection
    {
        SlideRange SlideRange { [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// Selected slides; with only slide 4 selected, Count is 1 and SlideIndex is 4.
    /// </summary>
    [Guid("9149346B-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface SlideRange : System.Collections.IEnumerable
    {
        int Count { get; }
        /// <summary>
        /// Index of the first slide in the range; one-based.
        /// </summary>
        int SlideIndex { get; }
    }

    /// <summary>
    /// Content of one slide; HasTitle is msoTrue (-1) when the slide has a title placeholder, and
    /// Title should only be read in that case.
    /// </summary>
    [Guid("91493475-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface Shapes : System.Collections.IEnumerable
    {
        int Count { get; }
        MsoTriState HasTitle { get; }
        Shape Title { [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Index is a VARIANT, either a one-based position or a shape name.
        /// </summary>
        [DispId(0)]
        Shape this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0)] get; }
    }

    /// <summary>
    /// Check that HasTextFrame is msoTrue (-1) before reading TextFrame, since pictures and lines
    /// have none.
    /// </summary>
    [Guid("91493479-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface Shape
    {
        MsoTriState HasTextFrame { get; }
        TextFrame TextFrame { [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// A frame can exist with no text in it; HasText tells the two cases apart.
    /// </summary>
    [Guid("91493484-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface TextFrame
    {
        MsoTriState HasText { get; }
        TextRange TextRange { [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [Guid("9149348F-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface TextRange
    {
        /// <summary>
        /// Text as typed; line breaks come as control characters.
        /// </summary>
        string Text { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Top of the text's bounds in points.
        /// </summary>
        float BoundTop { get; }
        /// <summary>
        /// Formatting of the whole range, such as its size.
        /// </summary>
        Font Font { [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// Height in points.
    /// </summary>
    [Guid("9149347A-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface Master
    {
        float Height { get; }
    }

    /// <summary>
    /// Entry effects as numbers the host defines; only three are named here.
    /// </summary>
    [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.PpEntryEffect")]
    public enum PpEntryEffect
    {
        ppEffectNone = 0,
        ppEffectCut = 257,
        ppEffectAppear = 3844
    }

    [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.PpSlideShowPointerType")]
    public enum PpSlideShowPointerType
    {
        ppSlideShowPointerArrow = 1,
        ppSlideShowPointerPen = 2
    }

    /// <summary>
    /// Show states; only two are named.
    /// </summary>
    [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.PpSlideShowState")]
    public enum PpSlideShowState
    {
        ppSlideShowRunning = 1,
        ppSlideShowDone = 5
    }

    [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.PpSlideShowType")]
    public enum PpSlideShowType
    {
        ppShowTypeSpeaker = 1
    }

    /// <summary>
    /// Save formats; only PNG is named.
    /// </summary>
    [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType")]
    public enum PpSaveAsFileType
    {
        ppSaveAsPNG = 18
    }

#pragma warning restore 1591
}

namespace stdole
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The OLE picture an icon callback hands to the host.
    /// </summary>
    [ComImport, Guid("7BF80981-BF32-101A-8BBB-00AA00300CAB")]
    public interface IPictureDisp
    {
    }
}
