/* Stands in for gdi32.dll: device caps of the one screen (its size from user32's current mode, 32 bpp, 96 dpi)
   and rectangle regions. */
#include <pthread.h>
#include <string.h>
#include "win.h"

#define MIN(a, b) ((a) < (b) ? (a) : (b))
#define MAX(a, b) ((a) > (b) ? (a) : (b))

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

/* Regions are lists of rectangles (overlapping where OR joined them); SetWindowRgn (libuser32) reads them back
   through GetRegionData. */
struct rgn { HANDLE h; int n; RECT *r; struct rgn *next; };
static struct rgn *g_rgns;
static LONG_PTR g_objects = 0x100;
static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;

static struct rgn *find_rgn(HANDLE h)
{
    struct rgn *g;
    for (g = g_rgns; g && g->h != h; g = g->next)
        ;
    return g;
}

static void add_rect(struct rgn *g, int l, int t, int r, int b)
{
    if (l >= r || t >= b)
        return;
    g->r = realloc(g->r, (g->n + 1) * sizeof(RECT));
    g->r[g->n++] = (RECT){ l, t, r, b };
}

HANDLE CreateRectRgn(int left, int top, int right, int bottom)
{
    struct rgn *g = calloc(1, sizeof(*g));
    g->h = (HANDLE)__sync_add_and_fetch(&g_objects, 1);
    add_rect(g, left, top, right, bottom);
    pthread_mutex_lock(&g_lock);
    g->next = g_rgns;
    g_rgns = g;
    pthread_mutex_unlock(&g_lock);
    return g->h;
}

/* RGN_AND 1, RGN_OR 2 (XOR 3 taken as OR), RGN_DIFF 4, RGN_COPY 5. */
int CombineRgn(HANDLE dest, HANDLE src1, HANDLE src2, int mode)
{
    struct rgn *d, *a, *b, cur = { 0 }, next;
    RECT x, y;
    int i, j;

    pthread_mutex_lock(&g_lock);
    d = find_rgn(dest), a = find_rgn(src1), b = find_rgn(src2);
    if (!d || !a || (mode != 5 && !b)) {
        pthread_mutex_unlock(&g_lock);
        return 0; /* ERROR */
    }
    for (i = 0; i < a->n; i++)
        for (j = 0, x = a->r[i]; j < (mode == 1 ? b->n : 1); j++) {
            y = mode == 1 ? b->r[j] : x;
            add_rect(&cur, MAX(x.left, y.left), MAX(x.top, y.top), MIN(x.right, y.right), MIN(x.bottom, y.bottom));
        }
    for (j = 0; (mode == 2 || mode == 3) && j < b->n; j++)
        add_rect(&cur, b->r[j].left, b->r[j].top, b->r[j].right, b->r[j].bottom);
    for (j = 0; mode == 4 && j < b->n; j++) { /* each rectangle less b's: the parts above, below, left, right */
        next = (struct rgn){ 0 };
        for (i = 0, y = b->r[j]; i < cur.n; i++) {
            x = cur.r[i];
            add_rect(&next, x.left, x.top, x.right, MIN(x.bottom, y.top));
            add_rect(&next, x.left, MAX(x.top, y.bottom), x.right, x.bottom);
            add_rect(&next, x.left, MAX(x.top, y.top), MIN(x.right, y.left), MIN(x.bottom, y.bottom));
            add_rect(&next, MAX(x.left, y.right), MAX(x.top, y.top), x.right, MIN(x.bottom, y.bottom));
        }
        free(cur.r);
        cur = next;
    }
    free(d->r);
    d->r = cur.r;
    d->n = cur.n;
    pthread_mutex_unlock(&g_lock);
    return cur.n == 0 ? 1 : cur.n == 1 ? 2 : 3; /* NULLREGION, SIMPLEREGION, COMPLEXREGION */
}

typedef struct { DWORD dwSize, iType, nCount, nRgnSize; RECT rcBound; RECT rects[]; } RGNDATA;

/* The rectangles, as Windows gives them (RDH_RECTANGLES); returns the size needed or written, 0 if too small. */
DWORD GetRegionData(HANDLE rgn, DWORD size, RGNDATA *data)
{
    struct rgn *g;
    DWORD need = 0;
    int i;

    pthread_mutex_lock(&g_lock);
    if ((g = find_rgn(rgn)) && (need = sizeof(RGNDATA) + g->n * sizeof(RECT)) <= size && data) {
        *data = (RGNDATA){ 32, 1, g->n, g->n * sizeof(RECT), { 0, 0, 0, 0 } };
        for (i = 0; i < g->n; i++) {
            data->rects[i] = g->r[i];
            if (!i || g->r[i].left < data->rcBound.left) data->rcBound.left = g->r[i].left;
            if (!i || g->r[i].top < data->rcBound.top) data->rcBound.top = g->r[i].top;
            if (!i || g->r[i].right > data->rcBound.right) data->rcBound.right = g->r[i].right;
            if (!i || g->r[i].bottom > data->rcBound.bottom) data->rcBound.bottom = g->r[i].bottom;
        }
    } else if (data)
        need = 0;
    pthread_mutex_unlock(&g_lock);
    return need;
}

BOOL DeleteObject(HANDLE obj)
{
    struct rgn **p, *g;

    pthread_mutex_lock(&g_lock);
    for (p = &g_rgns; *p && (*p)->h != obj; p = &(*p)->next)
        ;
    if ((g = *p)) {
        *p = g->next;
        free(g->r);
        free(g);
    }
    pthread_mutex_unlock(&g_lock);
    return TRUE;
}
