/* Stands in for user32.dll: one fixed primary monitor (the Xvfb default 1280x1024, 32 bpp, 60 Hz) whose mode
   ChangeDisplaySettingsEx may change, a table for window longs, messages delivered to Mono's windows (see
   "messages" below) and plain answers for other window and hook calls. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <pthread.h>
#include <stddef.h>
#include <stdio.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/un.h>
#include <unistd.h>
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

/* The X display (the one Mono shows the windows on) through a connection of our own, held locked while used. */
static struct {
    void *(*open)(const char *);
    unsigned long (*root)(void *);
    int (*tree)(void *, unsigned long, unsigned long *, unsigned long *, unsigned long **, unsigned int *);
    int (*name)(void *, unsigned long, char **);
    int (*free)(void *);
    int (*pointer)(void *, unsigned long, unsigned long *, unsigned long *, int *, int *, int *, int *, unsigned *);
    int (*translate)(void *, unsigned long, unsigned long, int, int, int *, int *, unsigned long *);
    int (*geometry)(void *, unsigned long, unsigned long *, int *, int *, unsigned *, unsigned *, unsigned *, unsigned *);
    int (*keymap)(void *, char *);
    unsigned char (*keycode)(void *, unsigned long);
    int (*indicators)(void *, unsigned, unsigned *);
    int (*flush)(void *);
} x;
static const char *x_names[] = { "XOpenDisplay", "XDefaultRootWindow", "XQueryTree", "XFetchName", "XFree", "XQueryPointer",
    "XTranslateCoordinates", "XGetGeometry", "XQueryKeymap", "XKeysymToKeycode", "XkbGetIndicatorState", "XFlush" };
static pthread_mutex_t g_xlock = PTHREAD_MUTEX_INITIALIZER;

static void *x_lock(void)
{
    static void *d;
    void *lib;
    size_t i;

    pthread_mutex_lock(&g_xlock);
    for (i = 0; !d && (lib = dlopen("libX11.so.6", RTLD_LAZY)) && i < sizeof(x_names) / sizeof(*x_names); i++)
        if (!(((void **)&x)[i] = dlsym(lib, x_names[i])))
            return NULL;
    return d || !x.flush ? d : (d = x.open(NULL));
}

/* The pointer on the X display (0,0 without one). */
BOOL GetCursorPos(POINT *pt)
{
    unsigned long root, child;
    int wx, wy;
    unsigned mask;
    void *d = x_lock();

    pt->x = pt->y = 0;
    if (d)
        x.pointer(d, x.root(d), &root, &child, &pt->x, &pt->y, &wx, &wy, &mask);
    pthread_mutex_unlock(&g_xlock);
    return TRUE;
}

BOOL GetPhysicalCursorPos(POINT *pt)
{
    return GetCursorPos(pt);
}

/* ---- window longs: a table per (hwnd, index) ---- */

#define GWL_WNDPROC -4

static LONG_PTR mono_proc(HANDLE hwnd, DWORD msg, LONG_PTR wparam, LONG_PTR lparam);
static void serve(HANDLE hwnd);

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

/* Called with an int or with a pointer (the window procedure, GWL_WNDPROC): only that one keeps all bits. A window's
   first procedure is Mono's own (mono_proc); once another is set, other processes can send to the window. */
LONG_PTR SetWindowLongW(HANDLE hwnd, int index, LONG_PTR value)
{
    struct wlong *l;
    LONG_PTR old;
    int first;
    if (index != GWL_WNDPROC)
        value = (int)value;
    pthread_mutex_lock(&g_lock);
    first = !find_long(hwnd, index, 0);
    l = find_long(hwnd, index, 1);
    old = first && index == GWL_WNDPROC ? (LONG_PTR)mono_proc : l->value;
    l->value = value;
    pthread_mutex_unlock(&g_lock);
    if (first && index == GWL_WNDPROC)
        serve(hwnd);
    return old;
}

typedef LONG_PTR (*WNDPROC)(HANDLE, DWORD, LONG_PTR, LONG_PTR);

LONG_PTR CallWindowProcW(void *proc, HANDLE hwnd, DWORD msg, LONG_PTR wparam, LONG_PTR lparam)
{
    return proc ? ((WNDPROC)proc)(hwnd, msg, wparam, lparam) : 0;
}

/* ---- messages ----
   Post/SendMessage run the window's procedure (mono_proc, or the one SetWindowLong set) on the thread that owns
   the window: Control.FromHandle(hwnd).BeginInvoke/Invoke of a MethodInvoker over run_posted/run_sent, called
   through Mono's embedding API in the running mono. A window of another process (FindWindow finds it by its title
   in X) is sent to through the socket that a window listens on once its procedure is set; WM_COPYDATA's data is
   copied across. Posted messages wait in one queue: the suite's programs have one UI thread. */

#define WM_COPYDATA 0x4A

typedef struct { LONG_PTR dwData; DWORD cbData; void *lpData; } COPYDATASTRUCT;

static struct {
    void *(*domain_get)(void);
    void *(*attach)(void *domain, void **dummy);
    void *(*image)(const char *name);
    void *(*corlib)(void);
    void *(*cls)(void *image, const char *ns, const char *name);
    void *(*method)(void *cls, const char *name, int nargs);
    void *(*type)(void *cls);
    void *(*typeobj)(void *domain, void *type);
    void *(*invoke)(void *method, void *obj, void **args, void **exc);
    void *(*unbox)(void *obj);
    unsigned (*gc_new)(void *obj, int pinned);
    void *(*gc_target)(unsigned handle);
    void *(*object_new)(void *domain, void *cls);
    void (*object_init)(void *obj);
} mono;
static const char *mono_names[] = { "mono_domain_get", "mono_threads_attach_coop", "mono_image_loaded",
    "mono_get_corlib", "mono_class_from_name", "mono_class_get_method_from_name", "mono_class_get_type",
    "mono_type_get_object", "mono_runtime_invoke", "mono_object_unbox",
    "mono_gchandle_new", "mono_gchandle_get_target", "mono_object_new", "mono_runtime_object_init" };
static void *m_fromHandle, *m_invokeRequired, *m_invoke, *m_beginInvoke, *m_wndProc, *m_getDelegate, *m_handle;
static void *c_invoker, *c_control;
static void *g_domain;

/* Finds Mono and the methods once. 1: ready, on a thread Mono knows; -1: on a thread it does not know (the
   engine's, which posts through adopted() below); 0: no Mono or no window yet. */
static int mono_enter(void)
{
    static int ready;
    void *swf, *ctl, *d = NULL;
    size_t i;

    pthread_mutex_lock(&g_lock);
    for (i = 0; !mono.object_init && i < sizeof(mono_names) / sizeof(*mono_names); i++)
        ((void **)&mono)[i] = dlsym(RTLD_DEFAULT, mono_names[i]);
    if (mono.object_init && (d = mono.domain_get()))
        g_domain = d;
    if (d && !ready && (swf = mono.image("System.Windows.Forms"))) {
        ctl = mono.cls(swf, "System.Windows.Forms", "Control");
        m_fromHandle = mono.method(ctl, "FromHandle", 1);
        m_invokeRequired = mono.method(ctl, "get_InvokeRequired", 0);
        m_invoke = mono.method(ctl, "Invoke", 1);
        m_beginInvoke = mono.method(ctl, "BeginInvoke", 1);
        m_wndProc = mono.method(mono.cls(swf, "System.Windows.Forms", "NativeWindow"), "WndProc", 4);
        c_invoker = mono.cls(swf, "System.Windows.Forms", "MethodInvoker");
        m_handle = mono.method(ctl, "get_Handle", 0);
        c_control = ctl;
        m_getDelegate = mono.method(mono.cls(mono.corlib(), "System.Runtime.InteropServices", "Marshal"),
                                    "GetDelegateForFunctionPointer", 2);
        ready = 1;
    }
    pthread_mutex_unlock(&g_lock);
    return !ready ? 0 : d ? 1 : -1;
}

/* A thread Mono does not know posts and sends through a short thread that Mono adopts (as a native callback's
   thread) and forgets when it ends: an idle thread Mono knows would hold up its exit. */
struct call { HANDLE hwnd; DWORD msg; LONG_PTR wparam, lparam, result; int send; };
BOOL PostMessageW(HANDLE hwnd, DWORD msg, LONG_PTR wparam, LONG_PTR lparam);
LONG_PTR SendMessageW(HANDLE hwnd, DWORD msg, LONG_PTR wparam, LONG_PTR lparam);
static LONG_PTR post_mouse(void);

static void *adopted(void *arg)
{
    struct call *c = arg;
    void *dummy;
    mono.attach(g_domain, &dummy);
    c->result = c->send == 2 ? post_mouse()
                : c->send ? SendMessageW(c->hwnd, c->msg, c->wparam, c->lparam)
                          : PostMessageW(c->hwnd, c->msg, c->wparam, c->lparam);
    return NULL;
}

static LONG_PTR by_adopted(HANDLE hwnd, DWORD msg, LONG_PTR wparam, LONG_PTR lparam, int send)
{
    struct call c = { hwnd, msg, wparam, lparam, 0, send };
    pthread_t t;
    if (pthread_create(&t, NULL, adopted, &c) == 0)
        pthread_join(t, NULL);
    return c.result;
}

/* The Mono control whose handle is hwnd, or NULL (not a window of this process). */
static void *control(HANDLE hwnd)
{
    void *args[1] = { &hwnd }, *exc = NULL, *ctl = mono.invoke(m_fromHandle, NULL, args, &exc);
    return exc ? NULL : ctl;
}

/* fn runs on the control's thread: now and waited for (wait), or queued behind its pending messages. */
static int on_owner_thread(void *ctl, void (*fn)(void), int wait)
{
    void *args[2] = { &fn, mono.typeobj(g_domain, mono.type(c_invoker)) }, *exc = NULL, *dlg;

    dlg = mono.invoke(m_getDelegate, NULL, args, &exc);
    if (!dlg || exc)
        return FALSE;
    args[0] = dlg;
    mono.invoke(wait ? m_invoke : m_beginInvoke, ctl, args, &exc);
    return !exc;
}

/* Mono's window procedure: the one every window starts with. */
static LONG_PTR mono_proc(HANDLE hwnd, DWORD msg, LONG_PTR wparam, LONG_PTR lparam)
{
    void *args[4] = { &hwnd, &msg, &wparam, &lparam }, *exc = NULL, *r = NULL;
    if (mono_enter() > 0)
        r = mono.invoke(m_wndProc, NULL, args, &exc);
    return r && !exc ? *(LONG_PTR *)mono.unbox(r) : 0;
}

struct msg { HANDLE hwnd; DWORD msg; LONG_PTR wparam, lparam, result; struct msg *next; };
static struct msg *g_posted, **g_posted_end = &g_posted, *g_sent;
static pthread_mutex_t g_send_lock = PTHREAD_MUTEX_INITIALIZER;

static LONG_PTR dispatch(struct msg *m)
{
    struct wlong *l;
    WNDPROC proc;
    pthread_mutex_lock(&g_lock);
    l = find_long(m->hwnd, GWL_WNDPROC, 0);
    proc = l && l->value ? (WNDPROC)l->value : mono_proc;
    pthread_mutex_unlock(&g_lock);
    return proc(m->hwnd, m->msg, m->wparam, m->lparam);
}

static void run_posted(void)
{
    struct msg *m;
    for (;;) {
        pthread_mutex_lock(&g_lock);
        if ((m = g_posted) && !(g_posted = m->next))
            g_posted_end = &g_posted;
        pthread_mutex_unlock(&g_lock);
        if (!m)
            return;
        dispatch(m);
        free(m);
    }
}

static void run_sent(void)
{
    g_sent->result = dispatch(g_sent);
}

BOOL PostMessageW(HANDLE hwnd, DWORD msg, LONG_PTR wparam, LONG_PTR lparam)
{
    void *ctl;
    struct msg *m;
    BOOL ok = FALSE;
    int in = mono_enter();
    if (in < 0)
        return (BOOL)by_adopted(hwnd, msg, wparam, lparam, 0);
    if (in && (ctl = control(hwnd))) {
        m = calloc(1, sizeof(*m));
        *m = (struct msg){ hwnd, msg, wparam, lparam };
        pthread_mutex_lock(&g_lock);
        *g_posted_end = m;
        g_posted_end = &m->next;
        pthread_mutex_unlock(&g_lock);
        ok = on_owner_thread(ctl, run_posted, 0);
    }
    return ok;
}

static int io_all(int fd, void *buf, size_t n, int out)
{
    ssize_t r;
    while (n) {
        if ((r = out ? write(fd, buf, n) : read(fd, buf, n)) < 0 && errno == EINTR)
            continue;
        if (r <= 0)
            return FALSE;
        buf = (char *)buf + r;
        n -= r;
    }
    return TRUE;
}

/* The socket a window of this X display listens on (abstract namespace: gone with its process). */
static socklen_t sock_name(struct sockaddr_un *a, HANDLE hwnd)
{
    const char *d = getenv("DISPLAY");
    memset(a, 0, sizeof(*a));
    a->sun_family = AF_UNIX;
    return offsetof(struct sockaddr_un, sun_path) + 1 +
           snprintf(a->sun_path + 1, sizeof(a->sun_path) - 1, "user32%s/%lx", d ? d : "", (unsigned long)hwnd);
}

struct request { DWORD msg; LONG_PTR wparam, lparam; DWORD len; };

static LONG_PTR send_remote(struct msg *m)
{
    struct sockaddr_un a;
    socklen_t n = sock_name(&a, m->hwnd);
    struct request r = { m->msg, m->wparam, m->lparam, 0 };
    COPYDATASTRUCT *cd = (COPYDATASTRUCT *)m->lparam;
    LONG_PTR result = 0;
    int fd = socket(AF_UNIX, SOCK_STREAM, 0);

    if (m->msg == WM_COPYDATA && cd) {
        r.lparam = cd->dwData;
        r.len = cd->cbData;
    }
    if (connect(fd, (struct sockaddr *)&a, n) == 0 && io_all(fd, &r, sizeof(r), 1) &&
        (!r.len || io_all(fd, cd->lpData, r.len, 1)))
        io_all(fd, &result, sizeof(result), 0);
    close(fd);
    return result;
}

LONG_PTR SendMessageW(HANDLE hwnd, DWORD msg, LONG_PTR wparam, LONG_PTR lparam)
{
    struct msg m = { hwnd, msg, wparam, lparam }, *outer;
    void *ctl = NULL, *exc = NULL, *r;
    int in = mono_enter();

    if (in < 0)
        return by_adopted(hwnd, msg, wparam, lparam, 1);
    if (!in || !(ctl = control(hwnd)))
        m.result = send_remote(&m);
    else if ((r = mono.invoke(m_invokeRequired, ctl, NULL, &exc)) && !*(char *)mono.unbox(r))
        m.result = dispatch(&m);
    else {
        pthread_mutex_lock(&g_send_lock);
        outer = g_sent;
        g_sent = &m;
        on_owner_thread(ctl, run_sent, 1);
        g_sent = outer;
        pthread_mutex_unlock(&g_send_lock);
    }
    return m.result;
}

/* Messages from other processes, one connection each: WM_COPYDATA gets its COPYDATASTRUCT and data here. */
static void *listen_thread(void *arg)
{
    HANDLE hwnd = ((void **)arg)[0];
    int fd = (int)(LONG_PTR)((void **)arg)[1], c;
    struct request r;
    COPYDATASTRUCT cd;
    LONG_PTR result;

    free(arg);
    while ((c = accept(fd, NULL, NULL)) >= 0 || errno == EINTR) {
        if (c < 0)
            continue;
        cd = (COPYDATASTRUCT){ 0 };
        if (io_all(c, &r, sizeof(r), 0) && r.len < (1u << 26) && (cd.lpData = malloc(r.len + 1)) &&
            (r.msg != WM_COPYDATA || io_all(c, cd.lpData, r.len, 0))) {
            cd.dwData = r.lparam;
            cd.cbData = r.len;
            result = SendMessageW(hwnd, r.msg, r.wparam, r.msg == WM_COPYDATA ? (LONG_PTR)&cd : r.lparam);
            io_all(c, &result, sizeof(result), 1);
        }
        free(cd.lpData);
        close(c);
    }
    return NULL;
}

static void serve(HANDLE hwnd)
{
    struct sockaddr_un a;
    socklen_t n = sock_name(&a, hwnd);
    int fd = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0);
    void **arg = malloc(2 * sizeof(void *));
    pthread_t t;

    mono_enter(); /* called from the window's thread: notes its domain for the threads that post */
    arg[0] = hwnd;
    arg[1] = (void *)(LONG_PTR)fd;
    if (bind(fd, (struct sockaddr *)&a, n) || listen(fd, 8) || pthread_create(&t, NULL, listen_thread, arg)) {
        close(fd);
        free(arg);
        return;
    }
    pthread_detach(t);
}

/* ---- windows ---- */

static unsigned long find_titled(void *d, unsigned long w, const char *title, int depth)
{
    unsigned long root, parent, *child = NULL, found = 0;
    unsigned int n = 0, i;
    char *name = NULL;

    if (!x.tree(d, w, &root, &parent, &child, &n))
        return 0;
    if (depth && x.name(d, w, &name) && name && strcmp(name, title) == 0)
        found = n ? child[0] : w;
    if (name)
        x.free(name);
    for (i = 0; !found && i < n && depth < 8; i++)
        found = find_titled(d, child[i], title, depth + 1);
    if (child)
        x.free(child);
    return found;
}

/* By title only (Mono gives its windows no class name): the X window with that name, whose first child is the
   window Mono hands out as the form's handle. */
HANDLE FindWindowW(const WCHAR *cls, const WCHAR *name)
{
    unsigned long found = 0;
    char *title;
    void *d;

    if (name && (d = x_lock())) {
        title = w2u(name);
        found = find_titled(d, x.root(d), title, 0);
        free(title);
    }
    pthread_mutex_unlock(&g_xlock);
    return (HANDLE)found;
}

/* The region (gdi32's rectangles, through GetRegionData of libgdi32 in this library's folder) becomes the shape of
   the window's top-level X window; no region takes the shape away. */
typedef struct { short x, y; unsigned short width, height; } XRectangle;

int SetWindowRgn(HANDLE hwnd, HANDLE rgn, BOOL redraw)
{
    static DWORD (*get)(HANDLE, DWORD, DWORD *);
    static void (*shape_rects)(void *, unsigned long, int, int, int, XRectangle *, int, int, int);
    static void (*shape_mask)(void *, unsigned long, int, int, int, unsigned long, int);
    unsigned long w = (unsigned long)hwnd, root, parent = 0, *child;
    unsigned n, i;
    Dl_info info;
    char path[4096], *slash;
    DWORD size, *data;
    RECT *r;
    XRectangle *xr;
    void *d, *ext;

    if (!get && dladdr((void *)SetWindowRgn, &info) && strlen(info.dli_fname) < sizeof(path) - 16) {
        strcpy(path, info.dli_fname);
        strcpy((slash = strrchr(path, '/')) ? slash + 1 : path, "libgdi32.so");
        get = (DWORD (*)(HANDLE, DWORD, DWORD *))dlsym(dlopen(path, RTLD_LAZY), "GetRegionData");
        if ((ext = dlopen("libXext.so.6", RTLD_LAZY))) {
            shape_rects = (void (*)(void *, unsigned long, int, int, int, XRectangle *, int, int, int))
                dlsym(ext, "XShapeCombineRectangles");
            shape_mask = (void (*)(void *, unsigned long, int, int, int, unsigned long, int))dlsym(ext, "XShapeCombineMask");
        }
    }
    if ((d = x_lock()) && get && shape_rects && shape_mask) {
        while (x.tree(d, w, &root, &parent, &child, &n)) { /* up to the top-level window */
            if (child)
                x.free(child);
            if (parent == root)
                break;
            w = parent;
        }
        size = rgn ? get(rgn, 0, NULL) : 0;
        data = size ? malloc(size) : NULL;
        if (data && get(rgn, size, data)) {
            n = data[2], r = (RECT *)(data + 8), xr = malloc((n + 1) * sizeof(XRectangle));
            for (i = 0; i < n; i++)
                xr[i] = (XRectangle){ r[i].left, r[i].top, r[i].right - r[i].left, r[i].bottom - r[i].top };
            shape_rects(d, w, 0, 0, 0, xr, n, 0, 0); /* ShapeBounding, ShapeSet, Unsorted */
            free(xr);
        } else
            shape_mask(d, w, 0, 0, 0, 0, 0);
        free(data);
        x.flush(d);
    }
    pthread_mutex_unlock(&g_xlock);
    return 1;
}

BOOL InvalidateRect(HANDLE hwnd, const RECT *rc, BOOL erase) { return TRUE; }
BOOL UpdateWindow(HANDLE hwnd) { return TRUE; }
HANDLE GetFocus(void) { return NULL; }
HANDLE GetParent(HANDLE hwnd) { return NULL; }
/* From the X keyboard: 0x8000 while Shift, Ctrl or Alt (either side) is down; the lock keys add 1 while their light is on. */
short GetKeyState(int key)
{
    /* virtual key, left and right X keysyms, indicator bit */
    static const unsigned keys[][4] = { { 0x10, 0xffe1, 0xffe2 }, { 0x11, 0xffe3, 0xffe4 }, { 0x12, 0xffe9, 0xffea },
        { 0x14, 0xffe5, 0, 1 }, { 0x90, 0xff7f, 0, 2 }, { 0x91, 0xff14, 0, 4 } };
    char down[32];
    unsigned i, j, code, lit = 0;
    short state = 0;
    void *d = x_lock();

    for (i = 0; d && i < sizeof(keys) / sizeof(*keys); i++)
        if (keys[i][0] == (unsigned)key) {
            x.keymap(d, down);
            for (j = 1; j < 3; j++)
                if (keys[i][j] && (code = x.keycode(d, keys[i][j])) && down[code / 8] >> code % 8 & 1)
                    state = (short)0x8000;
            if (keys[i][3] && x.indicators(d, 0x100, &lit) == 0 && lit & keys[i][3]) /* XkbUseCoreKbd, Success */
                state |= 1;
        }
    pthread_mutex_unlock(&g_xlock);
    return state;
}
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
/* On the X display; a top-level window is handed out as its first child, the handle Mono gives the form. */
int GetWindowRect(HANDLE hwnd, RECT *rc)
{
    unsigned long root, child;
    unsigned w, h, border, depth;
    int gx, gy, ok = 0;
    void *d = x_lock();

    if (d && hwnd && x.geometry(d, (unsigned long)hwnd, &root, &gx, &gy, &w, &h, &border, &depth) &&
        x.translate(d, (unsigned long)hwnd, root, 0, 0, &gx, &gy, &child)) {
        *rc = (RECT){ gx, gy, gx + (int)w, gy + (int)h };
        ok = 1;
    }
    pthread_mutex_unlock(&g_xlock);
    return ok;
}

HANDLE WindowFromPoint(int px, int py)
{
    unsigned long root, parent, top = 0, *kids = NULL, found = 0;
    unsigned n = 0;
    int dx, dy;
    void *d = x_lock();

    if (d && x.translate(d, x.root(d), x.root(d), px, py, &dx, &dy, &top) && top && x.tree(d, top, &root, &parent, &kids, &n))
        found = n ? kids[0] : top;
    if (kids)
        x.free(kids);
    pthread_mutex_unlock(&g_xlock);
    return (HANDLE)found;
}

HANDLE WindowFromPhysicalPoint(int px, int py)
{
    return WindowFromPoint(px, py);
}

int GetWindowText(HANDLE hwnd, WCHAR *text, int max)
{
    if (max > 0)
        text[0] = 0;
    return 0;
}

/* ---- hooks: the low-level mouse hook (WH_MOUSE_LL) follows the X pointer; the others are never called ----
   A thread polls the pointer; its moves and button changes run the hook procedure on the thread that set the hook
   (as Windows does), through a hidden control made there. */

#define WH_MOUSE_LL 14

typedef LONG_PTR (*HOOKPROC)(int, LONG_PTR, void *);
struct mouse_event { LONG_PTR msg; int x, y; struct mouse_event *next; };
static struct mouse_event *g_mouse, **g_mouse_end = &g_mouse;
static HOOKPROC volatile g_mouse_proc;
static HANDLE g_mouse_hook;
static unsigned g_mouse_ctl; /* GC handle */
static LONG_PTR g_hooks;

static void run_mouse(void)
{
    struct mouse_event *e;
    struct { POINT pt; int data, flags, time, extra; } s = { { 0, 0 } };
    for (;;) {
        pthread_mutex_lock(&g_lock);
        if ((e = g_mouse) && !(g_mouse = e->next))
            g_mouse_end = &g_mouse;
        pthread_mutex_unlock(&g_lock);
        if (!e)
            return;
        s.pt.x = e->x, s.pt.y = e->y;
        if (g_mouse_proc)
            g_mouse_proc(0, e->msg, &s); /* HC_ACTION */
        free(e);
    }
}

static LONG_PTR post_mouse(void)
{
    void *ctl = mono.gc_target(g_mouse_ctl);
    return ctl && on_owner_thread(ctl, run_mouse, 0);
}

static void *mouse_thread(void *arg)
{
    static const unsigned button[3][3] = { { 1 << 8, 0x201, 0x202 }, { 1 << 10, 0x204, 0x205 }, { 1 << 9, 0x207, 0x208 } };
    unsigned long root, child;
    int px = -1, py = -1, nx, ny, wx, wy, i, n;
    unsigned mask = 0, now;
    struct mouse_event *e;
    void *d;

    for (;; usleep(20000)) {
        if (!g_mouse_proc)
            continue;
        d = x_lock();
        i = d && x.pointer(d, x.root(d), &root, &child, &nx, &ny, &wx, &wy, &now);
        pthread_mutex_unlock(&g_xlock);
        if (!i)
            continue;
        for (i = -1, n = 0; i < 3; i++) {
            if (i < 0 ? nx == px && ny == py : !((now ^ mask) & button[i][0]))
                continue;
            e = calloc(1, sizeof(*e));
            *e = (struct mouse_event){ i < 0 ? 0x200 : now & button[i][0] ? button[i][1] : button[i][2], nx, ny };
            pthread_mutex_lock(&g_lock);
            *g_mouse_end = e;
            g_mouse_end = &e->next;
            pthread_mutex_unlock(&g_lock);
            n++;
        }
        px = nx, py = ny, mask = now;
        if (n)
            by_adopted(NULL, 0, 0, 0, 2);
    }
    return NULL;
}

HANDLE SetWindowsHookEx(int id, void *proc, HANDLE module, DWORD thread)
{
    static pthread_t t;
    HANDLE hook = (HANDLE)__sync_add_and_fetch(&g_hooks, 1);
    void *exc = NULL, *ctl;

    if (id == WH_MOUSE_LL && mono_enter() > 0) {
        if (!g_mouse_ctl && (ctl = mono.object_new(g_domain, c_control))) {
            mono.object_init(ctl);
            mono.invoke(m_handle, ctl, NULL, &exc);
            g_mouse_ctl = mono.gc_new(ctl, 0);
        }
        g_mouse_hook = hook;
        g_mouse_proc = (HOOKPROC)proc;
        if (!t)
            pthread_create(&t, NULL, mouse_thread, NULL);
    }
    return hook;
}

BOOL UnhookWindowsHookEx(HANDLE hook)
{
    if (hook && hook == g_mouse_hook)
        g_mouse_proc = NULL;
    return TRUE;
}
LONG_PTR CallNextHookEx(HANDLE hook, int code, LONG_PTR wparam, LONG_PTR lparam) { return 0; }
