/*
 * Stand-in for fshook.dll, the global hotkey (F9/F10/F12) and mouse-click hook: no key or click
 * is caught and no message posted. The hook is held once per process: InstallMessageHook returns
 * 1 when it takes it and 0 while it is held, which the callers use as their single-instance test.
 */
#include "common.h"

static int m_held;

EXPORT short EnableHotKey(int hotkey) { return 1; }

EXPORT short InstallMessageHook(void *hWnd, int bCheckMouseClick)
{
    if (m_held)
        return 0;
    m_held = 1;
    return 1;
}

EXPORT short UnInstallMessageHook(void)
{
    m_held = 0;
    return 1;
}
