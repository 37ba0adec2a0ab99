/* Shared by the Windows stand-ins in this folder: the Win32 types they pass and UTF-16 helpers. */
#ifndef WIN_H
#define WIN_H

#include <stdint.h>
#include <stdlib.h>

typedef int BOOL;
typedef uint32_t DWORD;
typedef uint16_t WCHAR;
typedef intptr_t LONG_PTR;
typedef void *HANDLE;

#define TRUE 1
#define FALSE 0

typedef struct { int left, top, right, bottom; } RECT;
typedef struct { int x, y; } POINT;

typedef struct {
    WCHAR dmDeviceName[32];
    short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
    DWORD dmFields;
    POINT dmPosition;
    DWORD dmDisplayOrientation, dmDisplayFixedOutput;
    short dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
    WCHAR dmFormName[32];
    short dmLogPixels;
    DWORD dmBitsPerPel, dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency;
    DWORD dmICMMethod, dmICMIntent, dmMediaType, dmDitherType, dmReserved1, dmReserved2;
    DWORD dmPanningWidth, dmPanningHeight;
} DEVMODEW;
_Static_assert(sizeof(DEVMODEW) == 220, "DEVMODEW");

/* The Windows version the stand-ins report: 10.0.19045. */
#define WIN_MAJOR 10
#define WIN_MINOR 0
#define WIN_BUILD 19045

static inline size_t wlen(const WCHAR *w)
{
    size_t n = 0;
    while (w[n])
        n++;
    return n;
}

/* UTF-16 to a new UTF-8 string (free it). */
static inline char *w2u(const WCHAR *w)
{
    size_t n = wlen(w), i, o = 0;
    char *s = malloc(n * 3 + 1);
    for (i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c < 0x80)
            s[o++] = c;
        else if (c < 0x800) {
            s[o++] = 0xC0 | c >> 6;
            s[o++] = 0x80 | (c & 0x3F);
        } else if (c < 0x10000) {
            s[o++] = 0xE0 | c >> 12;
            s[o++] = 0x80 | (c >> 6 & 0x3F);
            s[o++] = 0x80 | (c & 0x3F);
        } else {
            s[o++] = 0xF0 | c >> 18;
            s[o++] = 0x80 | (c >> 12 & 0x3F);
            s[o++] = 0x80 | (c >> 6 & 0x3F);
            s[o++] = 0x80 | (c & 0x3F);
        }
    }
    s[o] = 0;
    return s;
}

/* ASCII text into a UTF-16 buffer of n characters, always ended. */
static inline void a2w(const char *s, WCHAR *w, size_t n)
{
    size_t i;
    for (i = 0; i + 1 < n && s[i]; i++)
        w[i] = (unsigned char)s[i];
    if (n)
        w[i] = 0;
}

#endif
