/*
 * Names the int codes passed as OnDisconnection's RemoveMode to say why the add-in is unloading,
 * for example 0 for host shutdown and 1 when the user closed it.
 */
namespace Extensibility
{
#pragma warning disable 1591

    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using Microsoft.Office.Core;

    // Enum ext_DisconnectMode

    [Guid("289E9AF2-4973-11D1-AE81-00A0C90F26F4")]
    [TypeIdentifier("ac0714f2-3d04-11d1-ae7d-00a0c90f26f4", "Extensibility.ext_DisconnectMode")]
    public enum ext_DisconnectMode : int
    {
        ext_dm_HostShutdown = 0x0,
        ext_dm_SolutionClosed = 0x3,
        ext_dm_UISetupComplete = 0x2,
        ext_dm_UserClosed = 0x1,
    }
#pragma warning restore 1591
}
