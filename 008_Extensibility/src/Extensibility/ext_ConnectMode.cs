/*
 * Names the int codes passed as OnConnection's ConnectMode to tell how the add-in was loaded;
 * members are listed out of numeric order, so ext_cm_Startup is 1 though it is listed fifth.
 */
namespace Extensibility
{
#pragma warning disable 1591

    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using Microsoft.Office.Core;

    // Enum ext_ConnectMode

    [Guid("289E9AF1-4973-11D1-AE81-00A0C90F26F4")]
    [TypeIdentifier("ac0714f2-3d04-11d1-ae7d-00a0c90f26f4", "Extensibility.ext_ConnectMode")]
    public enum ext_ConnectMode : int
    {
        ext_cm_AfterStartup = 0x0,
        ext_cm_CommandLine = 0x3,
        ext_cm_External = 0x2,
        ext_cm_Solution = 0x4,
        ext_cm_Startup = 0x1,
        ext_cm_UISetup = 0x5,
    }
#pragma warning restore 1591
}
