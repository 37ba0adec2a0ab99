/*
 * Stand-in for fshook.dll, the global hotkey and mouse-click hook. F9..F12 pressed anywhere on the X display
 * are posted to the hooked window as 32777..32780 (WM_APP + the key's number: cut, pen, whiteboard, record/stop)
 * while hot keys are enabled, through the user32 stand-in beside this library. Clicks are not caught. The hook
 * is held once per X display, as Windows holds it once per desktop: InstallMessageHook returns 1 when it takes
 * it and 0 while it is held, by this or another process, which the callers use as their single-instance test.
 * The hold is an abstract Unix socket named after $DISPLAY, so it ends with UnInstallMessageHook or the process.
 */
#define _GNU_SOURCE
#include "common.h"

#include <dlfcn.h>
#include <pthread.h>
#include <stddef.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/un.h>
#include <unistd.h>

#define XK_F9 0xFFC6
#define WM_APP 0x8000

typedef struct {
    int type;
    unsigned long serial;
    int send_event;
    void *display;
    unsigned long window, root, subwindow, time;
    int x, y, x_root, y_root;
    unsigned int state, keycode;
} XKeyEvent;
typedef union { int type; XKeyEvent key; long pad[24]; } XEvent;

static int m_held = -1, m_enabled = 1;
static void *volatile m_hWnd;

static int ignore_error(void *display, void *error) { return 0; }

/* libX11 (the one Mono loaded) and PostMessageW of the user32 stand-in in this library's folder. */
static void *key_thread(void *arg)
{
    Dl_info info;
    char path[4096], *slash;
    void *x = dlopen("libX11.so.6", RTLD_LAZY), *u, *d;
    int (*post)(void *, unsigned, long, long);
    void *(*handler)(void *), *old;
    unsigned char code[4];
    XEvent ev;
    int i;

    if (!x || !dladdr((void *)key_thread, &info) || strlen(info.dli_fname) >= sizeof(path) - 16)
        return NULL;
    strcpy(path, info.dli_fname);
    strcpy((slash = strrchr(path, '/')) ? slash + 1 : path, "libuser32.so");
    if (!(u = dlopen(path, RTLD_LAZY)) || !(post = (int (*)(void *, unsigned, long, long))dlsym(u, "PostMessageW")) ||
        !(d = ((void *(*)(const char *))dlsym(x, "XOpenDisplay"))(NULL)))
        return NULL;
    /* A key another client holds fails with BadAccess: ignored here, not by Mono's handler. */
    handler = (void *(*)(void *))dlsym(x, "XSetErrorHandler");
    old = handler((void *)ignore_error);
    for (i = 0; i < 4; i++) {
        code[i] = ((unsigned char (*)(void *, unsigned long))dlsym(x, "XKeysymToKeycode"))(d, XK_F9 + i);
        ((int (*)(void *, int, unsigned, unsigned long, int, int, int))dlsym(x, "XGrabKey"))(
            d, code[i], 1 << 15, ((unsigned long (*)(void *))dlsym(x, "XDefaultRootWindow"))(d), 1, 1, 1);
    }
    ((int (*)(void *, int))dlsym(x, "XSync"))(d, 0);
    handler(old);
    for (;;) {
        ((int (*)(void *, XEvent *))dlsym(x, "XNextEvent"))(d, &ev);
        for (i = 0; ev.type == 2 && i < 4; i++)
            if (ev.key.keycode == code[i] && m_enabled && m_hWnd)
                post(m_hWnd, WM_APP + 9 + i, 0, 0);
    }
    return NULL;
}

EXPORT short EnableHotKey(int hotkey)
{
    m_enabled = hotkey;
    return 1;
}

EXPORT short InstallMessageHook(void *hWnd, int bCheckMouseClick)
{
    static pthread_t t;
    struct sockaddr_un a = { AF_UNIX };
    const char *disp = getenv("DISPLAY");
    char *dot;

    if (m_held >= 0)
        return 0;
    /* ":57" and ":57.0" are one display: the screen number is dropped from the name. */
    snprintf(a.sun_path + 1, sizeof(a.sun_path) - 1, "fshook%s", disp ? disp : "");
    if ((dot = strrchr(a.sun_path + 1, '.')) && dot > strrchr(a.sun_path + 1, ':'))
        *dot = 0;
    if ((m_held = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0)) < 0)
        return 0;
    if (bind(m_held, (struct sockaddr *)&a, offsetof(struct sockaddr_un, sun_path) + 1 + strlen(a.sun_path + 1))) {
        close(m_held);
        m_held = -1;
        return 0;
    }
    m_hWnd = hWnd;
    if (!t)
        pthread_create(&t, NULL, key_thread, NULL);
    return 1;
}

EXPORT short UnInstallMessageHook(void)
{
    close(m_held);
    m_held = -1;
    m_hWnd = NULL;
    return 1;
}
