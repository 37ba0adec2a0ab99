/*
 * Declares a part of Office's shared COM object model as embedded interfaces that carry the type
 * library's GUIDs, so the runtime treats them as the full interop types. Command bar work runs
 * from CommandBars to a CommandBar, then to its Controls collection, then to single controls,
 * buttons or popups. A button also exposes a Click event through a managed-only event interface.
 * Document properties are read through an indexer and a VARIANT value. Ribbon markup is supplied
 * through GetCustomUI and refreshed through IRibbonUI.
 */
namespace Microsoft.Office.Core
{
#pragma warning disable 1591

    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using Microsoft.Office.Core;

    /// <summary>
    /// A loaded COM add-in as the host sees it; ProgId is its only declared member, and AddIn
    /// builds a button's OnAction string from it.
    /// </summary>
    [ComImport, Guid("000C033A-0000-0000-C000-000000000046"), TypeIdentifier, DefaultMember("Description")]
    public interface COMAddIn : _IMsoDispObj
    {
        // Properties
        [DispId(3)]
        string ProgId { [return: MarshalAs(UnmanagedType.BStr)] [DispId(3)] get; }
    }

    /// <summary>
    /// A toolbar or menu bar: Controls reaches what sits on it, FindControl searches by optional
    /// type, id, tag and visibility, and Visible shows or hides the whole bar.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("000C0304-0000-0000-C000-000000000046")]
    public interface CommandBar : _IMsoOleAccDispObj, IAccessible
    {
        [DispId(0x60040003)]
        CommandBarControls Controls { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x60040003)] get; }
        // Methods
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60040007)]
        CommandBarControl FindControl([In, Optional, MarshalAs(UnmanagedType.Struct)] object Type, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Id, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Tag, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Visible, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Recursive);
        /// <summary>
        /// AddIn sets this to true on the Standard bar before it adds its button.
        /// </summary>
        [DispId(0x6004001E)]
        bool Visible { [DispId(0x6004001E)] get; [param: In, MarshalAs(UnmanagedType.VariantBool)] [DispId(0x6004001E)] set; }
    }

    /// <summary>
    /// Base of every control on a bar; passing Type.Missing as Temporary to Delete leaves that
    /// argument at the host's default.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("000C0308-0000-0000-C000-000000000046")]
    public interface CommandBarControl : _IMsoOleAccDispObj, IAccessible
    {
        // Methods
        [DispId(0x60040007)]
        void Delete([In, Optional, MarshalAs(UnmanagedType.Struct)] object Temporary);
    }

    /// <summary>
    /// Controls of one bar, enumerable with foreach; the indexer takes a VARIANT, so either a
    /// position or a caption string fits.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("000C0306-0000-0000-C000-000000000046")]
    public interface CommandBarControls : _IMsoDispObj, System.Collections.IEnumerable
    {
        /// <summary>
        /// Each argument is an optional VARIANT; AddIn passes a control type, Type.Missing for Id
        /// and the caption as Parameter, and leaves Before and Temporary out.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60030000)]
        CommandBarControl Add([In, Optional, MarshalAs(UnmanagedType.Struct)] object Type, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Id, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Parameter, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Before, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Temporary);
        /// <summary>
        /// A caption that no control carries makes the get throw, which is why AddIn wraps each
        /// lookup in its own try block.
        /// </summary>
        [DispId(0)]
        CommandBarControl this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// A control that opens its own CommandBar of child controls; AddIn deletes such popups from
    /// the menu bar by caption.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("000C030A-0000-0000-C000-000000000046")]
    public interface CommandBarPopup : CommandBarControl, _IMsoOleAccDispObj, IAccessible
    {
        [DispId(0x60040003)]
        string Caption { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60040003)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x60040003)] set; }
        /// <summary>
        /// Redeclared with the base's dispatch id 0x60040007, so calling it on a popup reaches the
        /// same host member as CommandBarControl.Delete.
        /// </summary>
        [DispId(0x60040007)]
        new void Delete([In, Optional, MarshalAs(UnmanagedType.Struct)] object Temporary);
        /// <summary>
        /// Holds what runs when the control is chosen, as a string the host interprets.
        /// </summary>
        [DispId(0x6004001A)]
        string OnAction { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x6004001A)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x6004001A)] set; }
        /// <summary>
        /// Free text kept on the control; FindControl can search by it.
        /// </summary>
        [DispId(0x60040023)]
        string Tag { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60040023)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x60040023)] set; }
        [DispId(0x60040029)]
        bool Visible { [DispId(0x60040029)] get; [param: In, MarshalAs(UnmanagedType.VariantBool)] [DispId(0x60040029)] set; }
        /// <summary>
        /// The bar of child controls that this popup opens.
        /// </summary>
        [DispId(0x60050000)]
        CommandBar CommandBar { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x60050000)] get; }
    }

    /// <summary>
    /// Empty base that carries only identity, so the interfaces deriving from it match the type
    /// library's inheritance.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("000C0300-0000-0000-C000-000000000046")]
    public interface _IMsoDispObj
    {
    }

    /// <summary>
    /// Declared empty; its GUID alone lets the Office interfaces that extend it line up with the
    /// accessibility interface.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("618736E0-3C3D-11CF-810C-00AA00389B71")]
    public interface IAccessible
    {
    }

    [ComImport, TypeIdentifier, Guid("000C0301-0000-0000-C000-000000000046")]
    public interface _IMsoOleAccDispObj : IAccessible
    {
    }

    /// <summary>
    /// Index is a bar name such as "Standard"; ActiveMenuBar is the bar holding the menus.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("000C0302-0000-0000-C000-000000000046")]
    public interface CommandBars : _IMsoDispObj, System.Collections.IEnumerable
    {
        /// <summary>
        /// The bar currently holding the menus; AddIn removes its popups from here.
        /// </summary>
        [DispId(0x60030001)]
        CommandBar ActiveMenuBar { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x60030001)] get; }
        [DispId(0)]
        CommandBar this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// Property and method half of a button; CommandBarButton adds the Click event and reuses this
    /// GUID.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("000C030E-0000-0000-C000-000000000046")]
    public interface _CommandBarButton : CommandBarControl, _IMsoOleAccDispObj, IAccessible
    {
        [DispId(0x60040003)]
        string Caption { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60040003)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x60040003)] set; }
        /// <summary>
        /// False leaves the button on the bar but not clickable.
        /// </summary>
        [DispId(0x60040009)]
        bool Enabled { [DispId(0x60040009)] get; [param: In, MarshalAs(UnmanagedType.VariantBool)] [DispId(0x60040009)] set; }
        [DispId(0x6004001A)]
        string OnAction { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x6004001A)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x6004001A)] set; }
        [DispId(0x60040023)]
        string Tag { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60040023)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x60040023)] set; }
        [DispId(0x60040029)]
        bool Visible { [DispId(0x60040029)] get; [param: In, MarshalAs(UnmanagedType.VariantBool)] [DispId(0x60040029)] set; }
        /// <summary>
        /// Takes the button face from the picture on the clipboard.
        /// </summary>
        [DispId(0x6005000B)]
        void PasteFace();
        /// <summary>
        /// Picks a value from MsoButtonStyle; AddIn uses msoButtonIcon (1), so only the pasted face
        /// shows.
        /// </summary>
        [DispId(0x6005000F)]
        MsoButtonStyle Style { [DispId(0x6005000F)] get; [param: In] [DispId(0x6005000F)] set; }
    }

    /// <summary>
    /// Event view kept on the .NET side; ComVisible(false) hides it from COM clients.
    /// </summary>
    [ComVisible(false), TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core._CommandBarButtonEvents_Event")]
    public interface _CommandBarButtonEvents_Event
    {
        /// <summary>
        /// Handlers receive the clicked button and a by-ref CancelDefault flag; setting it to true
        /// asks the host to skip its own action.
        /// </summary>
        event _CommandBarButtonEvents_ClickEventHandler Click;
    }

    /// <summary>
    /// Shares _CommandBarButton's GUID, so a control from Controls.Add cast to this type gives the
    /// button properties and the Click event together.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("000C030E-0000-0000-C000-000000000046")]
    public interface CommandBarButton : _CommandBarButton, _CommandBarButtonEvents_Event
    {
    }

    /// <summary>
    /// Index is a property name such as "author"; a name the document lacks throws.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("2DF8D04D-5BFA-101B-BDE5-00AA0044DE52")]
    public interface DocumentProperties : _IMsoDispObj, System.Collections.IEnumerable
    {
        [DispId(0)]
        DocumentProperty this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// One named property; Value is a VARIANT, so callers cast the object to the type they expect,
    /// such as string for a text property.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("2DF8D04E-5BFA-101B-BDE5-00AA0044DE52")]
    public interface DocumentProperty : _IMsoDispObj
    {
        [DispId(0)]
        object Value { [return: MarshalAs(UnmanagedType.Struct)] [DispId(0)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [DispId(0)] set; }
    }

    /// <summary>
    /// Passed into ribbon callbacks; Id is the id that the firing control has in the ribbon markup.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("000C0395-0000-0000-C000-000000000046")]
    public interface IRibbonControl
    {
        // Properties
        [DispId(1)]
        string Id { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] get; }
    }

    [ComImport, TypeIdentifier, Guid("000C0396-0000-0000-C000-000000000046")]
    public interface IRibbonExtensibility
    {
        /// <summary>
        /// The host calls this with a ribbon id and loads the returned string as ribbon XML.
        /// </summary>
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCustomUI([In, MarshalAs(UnmanagedType.BStr)] string RibbonID);
    }

    /// <summary>
    /// Handed to the markup's onLoad callback; it has to be kept in order to refresh the ribbon
    /// later.
    /// </summary>
    [ComImport, Guid("000C03A7-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface IRibbonUI
    {
        /// <summary>
        /// Makes the host call every control's callbacks again.
        /// </summary>
        [DispId(1)]
        void Invalidate();
        /// <summary>
        /// Re-queries the callbacks of the one control whose markup id matches ControlID.
        /// </summary>
        [DispId(2)]
        void InvalidateControl([In, MarshalAs(UnmanagedType.BStr)] string ControlID);
    }

    /// <summary>
    /// Members are listed by name, not by value; AddIn uses msoButtonIcon (1).
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoButtonStyle")]
    public enum MsoButtonStyle
    {
        // Fields
        msoButtonAutomatic = 0,
        msoButtonCaption = 2,
        msoButtonIcon = 1,
        msoButtonIconAndCaption = 3,
        msoButtonIconAndCaptionBelow = 0xb,
        msoButtonIconAndWrapCaption = 7,
        msoButtonIconAndWrapCaptionBelow = 15,
        msoButtonWrapCaption = 14
    }

    /// <summary>
    /// Values for the Type argument of Controls.Add; a plain button is msoControlButton (1) and a
    /// popup is msoControlPopup (10).
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoControlType")]
    public enum MsoControlType
    {
        // Fields
        msoControlActiveX = 0x16,
        msoControlAutoCompleteCombo = 0x1a,
        msoControlButton = 1,
        msoControlButtonDropdown = 5,
        msoControlButtonPopup = 12,
        msoControlComboBox = 4,
        msoControlCustom = 0,
        msoControlDropdown = 3,
        msoControlEdit = 2,
        msoControlExpandingGrid = 0x10,
        msoControlGauge = 0x13,
        msoControlGenericDropdown = 8,
        msoControlGraphicCombo = 20,
        msoControlGraphicDropdown = 9,
        msoControlGraphicPopup = 11,
        msoControlGrid = 0x12,
        msoControlLabel = 15,
        msoControlLabelEx = 0x18,
        msoControlOCXDropdown = 7,
        msoControlPane = 0x15,
        msoControlPopup = 10,
        msoControlSpinner = 0x17,
        msoControlSplitButtonMRUPopup = 14,
        msoControlSplitButtonPopup = 13,
        msoControlSplitDropdown = 6,
        msoControlSplitExpandingGrid = 0x11,
        msoControlWorkPane = 0x19
    }

    /// <summary>
    /// msoTrue is -1, not 1, matching VARIANT_BOOL, and msoCTrue (1) is a separate member, so
    /// compare with msoTrue or msoFalse rather than testing for a positive number.
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoTriState")]
    public enum MsoTriState
    {
        // Fields
        msoCTrue = 1,
        msoFalse = 0,
        msoTriStateMixed = -2,
        msoTriStateToggle = -3,
        msoTrue = -1
    }

    // Delegate _CommandBarButtonEvents_ClickEventHandler
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core._CommandBarButtonEvents_ClickEventHandler")]
    public delegate void _CommandBarButtonEvents_ClickEventHandler([In, MarshalAs(UnmanagedType.Interface)] CommandBarButton Ctrl, [In, Out] ref bool CancelDefault);
#pragma warning restore 1591
}
