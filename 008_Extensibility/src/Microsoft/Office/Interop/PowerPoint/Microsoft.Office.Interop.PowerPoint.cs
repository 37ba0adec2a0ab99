namespace Microsoft.Office.Interop.PowerPoint
{
#pragma warning disable 1591

    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using Microsoft.Office.Core;
    using stdole;

    [Guid("91493452-5A91-11CF-8700-00AA0060263B"), DefaultMember("RGB"), TypeIdentifier, ComImport]
    public interface ColorFormat
    {
        /// <summary>
        /// RGB is a packed color integer that can be read and written directly.
        /// </summary>
        [DispId(0)]
        int RGB { [DispId(0)] get; [param: In, MarshalAs(UnmanagedType.I4)] [DispId(0)] set; }
    }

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
        [DispId(0x7de)]
        float Size { [DispId(0x7de)] get; [param: In, MarshalAs(UnmanagedType.R4)] [DispId(0x7de)] set; }
    }

    [Guid("91493466-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, ComImport]
    public interface PageSetup
    {
        // Properties
        [DispId(0x7d4)]
        float SlideHeight { [DispId(0x7d4)] get; [param: In, MarshalAs(UnmanagedType.R4)] [DispId(0x7d4)] set; }
        [DispId(0x7d5)]
        float SlideWidth { [DispId(0x7d5)] get; [param: In, MarshalAs(UnmanagedType.R4)] [DispId(0x7d5)] set; }
    }

#pragma warning restore 1591
}
