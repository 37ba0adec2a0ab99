/*
 * Stand-in for ImageMagicWrapper.dll, thumbnails for the E7 export: creates the thumbnail folder
 * beside the media file; no image is drawn. ThumbTime then reports the end (-1).
 */
#include "common.h"

#include <stdio.h>
#include <stdlib.h>
#include <string.h>

EXPORT int ThumbCreate2(const char *strFs, const char *strThumbList, const char *strDir, int nWidth, int nHeight)
{
    char *fs = a2path(strFs), *dir = a2path(strDir), *slash = strrchr(fs, '/');
    char *p = malloc(strlen(fs) + strlen(dir) + 2);
    int r;

    if (slash)
        *slash = 0;
    if (dir[0] == '/' || !slash)
        strcpy(p, dir);
    else
        sprintf(p, "%s/%s", fs, dir);
    r = make_dirs(p) == 0;
    free(p);
    free(dir);
    free(fs);
    return r;
}

EXPORT int ThumbTime(void) { return -1; }
