/*
 * Stand-in for FmtConvert.dll: upgrades old projects (DalvoTro 5-8 media.fs / .ecm) to the current
 * .ecm and writes the older E7 media.fs for export. Old files are taken to be the stand-in
 * container (common.h) with an older version; conversion rewrites the version. Work is done within
 * the start call; GetConvertTime then reports the end (-1) or a failure (-2).
 */
#include "common.h"

#include <stdlib.h>

static int m_convert = -1;

static int convert(const wchar16 *src, const wchar16 *dst, int version)
{
    char *s = w2path(src), *d = w2path(dst);
    int r = ecm_convert(s, d, version, -1, 0);

    free(s);
    free(d);
    m_convert = r == 0 ? -1 : -2;
    return r == 0;
}

EXPORT int E8Upgrade(const wchar16 *src, const wchar16 *dst) { return convert(src, dst, ECM_VERSION); }
EXPORT int E7Upgrade(const wchar16 *src, const wchar16 *dst) { return convert(src, dst, ECM_VERSION); }
EXPORT int P6Upgrade(const wchar16 *src, const wchar16 *dst) { return convert(src, dst, ECM_VERSION); }
EXPORT int P5Upgrade(const wchar16 *src, const wchar16 *dst) { return convert(src, dst, ECM_VERSION); }
EXPORT int E9DowngradeE7(const wchar16 *src, const wchar16 *dst) { return convert(src, dst, 0x0700); }
EXPORT int StopConvert(void) { return 1; }
EXPORT int GetConvertTime(void) { return m_convert; }

EXPORT int GetFsLength(const wchar16 *fileName)
{
    char *p = w2path(fileName);
    ecm e;
    int r = ecm_load(p, &e, 0) == 0 ? (int)e.duration : 0;

    ecm_free(&e);
    free(p);
    return r;
}

EXPORT int GetP5FileHeaderDim(const wchar16 *fileName, int *width, int *height)
{
    char *p = w2path(fileName);
    ecm e;
    int r = ecm_load(p, &e, 0) == 0;

    if (r) {
        *width = e.width;
        *height = e.height;
    }
    ecm_free(&e);
    free(p);
    return r;
}

EXPORT int GetExtendDataFromProjectEx(const wchar16 *project, const wchar16 *fsp, const wchar16 *csrPic,
                                      const wchar16 *photo, const wchar16 *inteIndex)
{
    char *p = w2path(project), *f[6] = { w2path(fsp), w2path(csrPic), w2path(photo), w2path(inteIndex), "", "" };
    int i, r = ecm_extract(p, f);

    for (i = 0; i < 4; i++)
        free(f[i]);
    free(p);
    return r;
}

EXPORT int verifyWholeFsFile_6_to_8(const wchar16 *fileName)
{
    char *p = w2path(fileName);
    int r = ecm_verify(p);

    free(p);
    return r;
}

EXPORT int TryFix_7_to_8(const wchar16 *strSrc, const wchar16 *strDst)
{
    char *s = w2path(strSrc), *d = w2path(strDst);
    int r = ecm_fix(s, d) == 0;

    free(s);
    free(d);
    return r;
}

EXPORT int IsTryFixFinish_7_to_8(void) { return 1; }
EXPORT void CloseTryFixThread_7_to_8(void) {}
