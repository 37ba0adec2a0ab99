/* Stands in for gdi32.dll: device caps of the one screen (its size from user32's current mode, 32 bpp, 96 dpi)
   and plain region handles. */
#include "win.h"

BOOL EnumDisplaySettingsW(const WCHAR *device, DWORD mode, DEVMODEW *dm); /* libuser32 */

int GetDeviceCaps(HANDLE hdc, int index)
{
    DEVMODEW dm = { 0 };

    switch (index) {
    case 8:  /* HORZRES */
    case 10: /* VERTRES */
        EnumDisplaySettingsW(NULL, (DWORD)-1, &dm);
        return index == 8 ? dm.dmPelsWidth : dm.dmPelsHeight;
    case 12: /* BITSPIXEL */
        return 32;
    case 88: /* LOGPIXELSX */
    case 90: /* LOGPIXELSY */
        return 96;
    }
    return 0;
}

static LONG_PTR g_objects = 0x100;

HANDLE CreateRectRgn(int left, int top, int right, int bottom)
{
    return (HANDLE)__sync_add_and_fetch(&g_objects, 1);
}

int CombineRgn(HANDLE dest, HANDLE src1, HANDLE src2, int mode)
{
    return 2; /* SIMPLEREGION */
}

BOOL DeleteObject(HANDLE obj)
{
    return TRUE;
}
