/* Stands in for user32.dll: one fixed primary monitor (the Xvfb default 1280x1024, 32 bpp, 60 Hz) whose mode
   ChangeDisplaySettingsEx may change, a table for window longs, and plain answers for window, message and hook
   calls. Mono's WinForms windows are not native windows, so no message reaches them from here. */
#include <pthread.h>
#include <string.h>
#include "win.h"

typedef struct {
    DWORD cbSize;
    RECT rcMonitor, rcWork;
    DWORD dwFlags;
    WCHAR szDevice[32];
} MONITORINFOEXW;

_Static_assert(sizeof(MONITORINFOEXW) == 104, "MONITORINFOEXW");

#define MONITOR 1
#define DM_PELSWIDTH 0x00080000
#define DM_PELSHEIGHT 0x00100000

static int g_width = 1280, g_height = 1024;
static const int g_modes[][2] = {
    { 800, 600 }, { 1024, 768 }, { 1280, 720 }, { 1280, 800 }, { 1280, 1024 }, { 1366, 768 }, { 1600, 900 }, { 1920, 1080 }
};

/* ---- display and monitor ---- */

HANDLE GetDC(HANDLE hwnd)
{
    return (HANDLE)1;
}

HANDLE MonitorFromPoint(POINT pt, DWORD flags)
{
    if (flags == 0 && (pt.x < 0 || pt.y < 0 || pt.x >= g_width || pt.y >= g_height))
        return NULL; /* MONITOR_DEFAULTTONULL */
    return (HANDLE)MONITOR;
}

BOOL GetMonitorInfoW(HANDLE monitor, MONITORINFOEXW *mi)
{
    RECT rc = { 0, 0, g_width, g_height };

    if (monitor != (HANDLE)MONITOR)
        return FALSE;
    mi->rcMonitor = rc;
    mi->rcWork = rc;
    mi->dwFlags = 1; /* MONITORINFOF_PRIMARY */
    if (mi->cbSize >= sizeof(MONITORINFOEXW))
        a2w("\\\\.\\DISPLAY1", mi->szDevice, 32);
    return TRUE;
}

typedef BOOL (*MONITORENUMPROC)(HANDLE, HANDLE, RECT *, LONG_PTR);

BOOL EnumDisplayMonitors(HANDLE hdc, const RECT *clip, MONITORENUMPROC proc, LONG_PTR data)
{
    RECT rc = { 0, 0, g_width, g_height };
    return proc((HANDLE)MONITOR, hdc, &rc, data);
}

static void fill_mode(DEVMODEW *dm, int width, int height)
{
    dm->dmSpecVersion = 0x0401;
    dm->dmSize = sizeof(DEVMODEW);
    dm->dmFields = 0x7C0000 | 0xA0; /* bits, width, height, flags, frequency; position, orientation */
    dm->dmPosition.x = 0;
    dm->dmPosition.y = 0;
    dm->dmDisplayOrientation = 0;
    dm->dmBitsPerPel = 32;
    dm->dmPelsWidth = width;
    dm->dmPelsHeight = height;
    dm->dmDisplayFlags = 0;
    dm->dmDisplayFrequency = 60;
}

/* ENUM_CURRENT_SETTINGS (-1) and ENUM_REGISTRY_SETTINGS (-2) give the current mode; 0, 1, ... the mode list. */
BOOL EnumDisplaySettingsW(const WCHAR *device, DWORD mode, DEVMODEW *dm)
{
    if (mode == (DWORD)-1 || mode == (DWORD)-2)
        fill_mode(dm, g_width, g_height);
    else if (mode < sizeof(g_modes) / sizeof(g_modes[0]))
        fill_mode(dm, g_modes[mode][0], g_modes[mode][1]);
    else
        return FALSE;
    return TRUE;
}

int ChangeDisplaySettingsExW(const WCHAR *device, DEVMODEW *dm, HANDLE hwnd, DWORD flags, void *param)
{
    if (dm && (dm->dmFields & DM_PELSWIDTH))
        g_width = dm->dmPelsWidth;
    if (dm && (dm->dmFields & DM_PELSHEIGHT))
        g_height = dm->dmPelsHeight;
    return 0; /* DISP_CHANGE_SUCCESSFUL */
}

/* One monitor at 96 dpi: logical and physical points are the same. */
BOOL PhysicalToLogicalPointForPerMonitorDPI(HANDLE hwnd, POINT *pt) { return TRUE; }
BOOL LogicalToPhysicalPointForPerMonitorDPI(HANDLE hwnd, POINT *pt) { return TRUE; }
BOOL PhysicalToLogicalPoint(HANDLE hwnd, POINT *pt) { return TRUE; }
BOOL LogicalToPhysicalPoint(HANDLE hwnd, POINT *pt) { return TRUE; }

/* No pointer is tracked: it rests at 0,0. */
BOOL GetCursorPos(POINT *pt)
{
    pt->x = 0;
    pt->y = 0;
    return TRUE;
}

BOOL GetPhysicalCursorPos(POINT *pt)
{
    return GetCursorPos(pt);
}

/* ---- window longs: a table per (hwnd, index) ---- */

struct wlong { HANDLE hwnd; int index; LONG_PTR value; struct wlong *next; };
static struct wlong *g_longs;
static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;

static struct wlong *find_long(HANDLE hwnd, int index, int add)
{
    struct wlong *l;
    for (l = g_longs; l; l = l->next)
        if (l->hwnd == hwnd && l->index == index)
            return l;
    if (!add)
        return NULL;
    l = calloc(1, sizeof(*l));
    l->hwnd = hwnd;
    l->index = index;
    l->next = g_longs;
    g_longs = l;
    return l;
}

int GetWindowLongW(HANDLE hwnd, int index)
{
    struct wlong *l;
    int value;
    pthread_mutex_lock(&g_lock);
    l = find_long(hwnd, index, 0);
    value = l ? (int)l->value : 0;
    pthread_mutex_unlock(&g_lock);
    return value;
}

/* Called with an int or with a pointer (the window procedure, GWL_WNDPROC -4): only that one keeps all bits. */
LONG_PTR SetWindowLongW(HANDLE hwnd, int index, LONG_PTR value)
{
    struct wlong *l;
    LONG_PTR old;
    if (index != -4)
        value = (int)value;
    pthread_mutex_lock(&g_lock);
    l = find_long(hwnd, index, 1);
    old = l->value;
    l->value = value;
    pthread_mutex_unlock(&g_lock);
    return old;
}

/* The window procedure of a Mono window is managed code, out of reach here. */
LONG_PTR CallWindowProcW(void *proc, HANDLE hwnd, DWORD msg, LONG_PTR wparam, LONG_PTR lparam)
{
    return 0;
}

/* ---- windows and messages: no native windows exist ---- */

BOOL PostMessageW(HANDLE hwnd, DWORD msg, LONG_PTR wparam, LONG_PTR lparam) { return TRUE; }
LONG_PTR SendMessageW(HANDLE hwnd, DWORD msg, LONG_PTR wparam, LONG_PTR lparam) { return 0; }
HANDLE FindWindowW(const WCHAR *cls, const WCHAR *name) { return NULL; }
BOOL InvalidateRect(HANDLE hwnd, const RECT *rc, BOOL erase) { return TRUE; }
BOOL UpdateWindow(HANDLE hwnd) { return TRUE; }
HANDLE GetFocus(void) { return NULL; }
HANDLE GetParent(HANDLE hwnd) { return NULL; }
short GetKeyState(int key) { return 0; }
HANDLE GetForegroundWindow(void) { return NULL; }

typedef BOOL (*WNDENUMPROC)(HANDLE, int);

BOOL EnumWindows(WNDENUMPROC proc, int lparam) { return TRUE; }

DWORD GetWindowThreadProcessId(HANDLE hwnd, DWORD *pid)
{
    if (pid)
        *pid = 0;
    return 0;
}

BOOL SetWindowPos(HANDLE hwnd, HANDLE after, int x, int y, int cx, int cy, DWORD flags) { return TRUE; }
BOOL SetLayeredWindowAttributes(HANDLE hwnd, DWORD key, unsigned char alpha, DWORD flags) { return TRUE; }
HANDLE GetSystemMenu(HANDLE hwnd, BOOL revert) { return (HANDLE)1; }
BOOL EnableMenuItem(HANDLE menu, DWORD item, DWORD enable) { return TRUE; }
int GetWindowRect(HANDLE hwnd, RECT *rc) { return 0; }
int SetWindowRgn(HANDLE hwnd, HANDLE rgn, BOOL redraw) { return 1; }
HANDLE WindowFromPoint(int x, int y) { return NULL; }
HANDLE WindowFromPhysicalPoint(int x, int y) { return NULL; }

int GetWindowText(HANDLE hwnd, WCHAR *text, int max)
{
    if (max > 0)
        text[0] = 0;
    return 0;
}

/* ---- hooks: accepted, never called (no input reaches them) ---- */

static LONG_PTR g_hooks;

HANDLE SetWindowsHookEx(int id, void *proc, HANDLE module, DWORD thread)
{
    return (HANDLE)__sync_add_and_fetch(&g_hooks, 1);
}

BOOL UnhookWindowsHookEx(HANDLE hook) { return TRUE; }
LONG_PTR CallNextHookEx(HANDLE hook, int code, LONG_PTR wparam, LONG_PTR lparam) { return 0; }
