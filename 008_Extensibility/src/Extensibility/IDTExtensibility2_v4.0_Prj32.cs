/*
 * Declares the COM add-in connection interface; the host calls its members by dispatch id when the
 * add-in connects, disconnects, sees the add-in list change, finishes startup and begins shutdown.
 */
namespace Extensibility
{
#pragma warning disable 1591

    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using Microsoft.Office.Core;


    // Interface IDTExtensibility2

    [ComImport]
    [GuidAttribute("B65AD801-ABAF-11D0-BB8B-00A0C90F2744")]
    [TypeIdentifier]
    public interface IDTExtensibility2
    {
        /// <summary>
        /// Application and AddInInst arrive as IDispatch objects, and every callback also passes a
        /// by-ref custom array.
        /// </summary>
        [DispId(1)]
        void OnConnection([In, MarshalAs(UnmanagedType.IDispatch)] object Application, [In] ext_ConnectMode ConnectMode, [In, MarshalAs(UnmanagedType.IDispatch)] object AddInInst, [In] ref Array custom);
        [DispId(2)]
        void OnDisconnection([In] ext_DisconnectMode RemoveMode, [In] ref Array custom);
        [DispId(3)]
        void OnAddInsUpdate([In] ref Array custom);
        [DispId(4)]
        void OnStartupComplete([In] ref Array custom);
        [DispId(5)]
        void OnBeginShutdown([In] ref Array custom);
    }
#pragma warning restore 1591
}
