/*
 * Stand-in for fsOptimize.dll: compression of the .ecm and its exports (MP4, WMV, MP3). Nothing is
 * re-encoded from a recording: compression copies the container and marks it optimized; exports
 * are black video / silence of the project's duration and size made by Debian's ffmpeg, with the
 * MP4's keyframes at the project's keyframes. Work is done within the start call; the progress
 * calls then report the end (-1).
 */
#include "common.h"

#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static int m_optimize = -1, m_xvid = -1, m_mp4 = -1, m_wmv = -1, m_video2wmv = -1, m_mp3 = -1;

EXPORT int GetOptimizeLevel(const wchar16 *src)
{
    char *p = w2path(src);
    ecm e;
    int r = 0;

    if (ecm_load(p, &e, 0) == 0)
        r = e.optimized;
    ecm_free(&e);
    free(p);
    return r;
}

static int compress(const wchar16 *src, const wchar16 *dst, int level)
{
    char *s = w2path(src), *d = w2path(dst);
    int r = ecm_convert(s, d, -1, level, 0);

    free(s);
    free(d);
    return r;
}

/* -1 done, -2 the file could not be opened. */
EXPORT int Optimize(const wchar16 *src, const wchar16 *dst)
{
    m_optimize = compress(src, dst, 1) == 0 ? -1 : -2;
    return 1;
}

EXPORT int OptimizedFrameTime(void) { return m_optimize; }
EXPORT int StopOptimize(void) { return 1; }

EXPORT int XvidStart(const wchar16 *src, const wchar16 *dst)
{
    m_xvid = -1;
    return compress(src, dst, 2) == 0;
}

EXPORT int XvidTime(void) { return m_xvid; }
EXPORT int XvidStop(void) { return 1; }

/* Project duration (or endTime), size and keyframe list ("-force_key_frames" seconds). */
static int project_media(const wchar16 *fs, int endTime, uint32_t *ms, int *w, int *h, char **keys)
{
    char *p = w2path(fs);
    ecm e;
    uint32_t i;
    int n = 0;

    if (ecm_load(p, &e, 0)) {
        free(p);
        return -1;
    }
    *ms = (endTime > 0 && (uint32_t)endTime < e.duration) ? (uint32_t)endTime : e.duration;
    if (*w <= 0 || *h <= 0) {
        *w = e.width;
        *h = e.height;
    }
    if (*w <= 0 || *h <= 0) {
        *w = 320;
        *h = 240;
    }
    *w &= ~1;
    *h &= ~1;
    *keys = malloc(e.nkf * 16 + 1);
    (*keys)[0] = 0;
    for (i = 0; i < e.nkf; i++)
        if (e.kf[i].pos <= *ms)
            n += sprintf(*keys + n, "%s%.3f", n ? "," : "", e.kf[i].pos / 1000.0);
    ecm_free(&e);
    free(p);
    return 0;
}

static int export_video(const wchar16 *fs, const char *out, int *w, int *h, int endTime)
{
    uint32_t ms;
    char *keys;
    int r;

    if (project_media(fs, endTime, &ms, w, h, &keys))
        return -1;
    r = make_blank_media(out, *w, *h, ms, keys);
    free(keys);
    return r;
}

/* Writes <outFolder>/media.mp4; -1 done, -2 conversion error. */
EXPORT int fs2mp4(const wchar16 *strFileName, const wchar16 *strProjFolder, const wchar16 *strDstFileName,
                  const wchar16 *strExecPath, int *nWidth, int *nHeight, int *nPro, int nFreeTag,
                  int nRealCursor, int nCursorYellowBG, int nCursorRedBorder, const wchar16 *strBGMFile,
                  int nBGMVolume, int nBGMBitrate, int bBGMRepeat, int nQPMin, int nQPMax, int nEndTime)
{
    char *folder = w2path(strDstFileName);
    char *out = malloc(strlen(folder) + 16);

    sprintf(out, "%s/media.mp4", folder);
    m_mp4 = export_video(strFileName, out, nWidth, nHeight, nEndTime) == 0 ? -1 : -2;
    free(out);
    free(folder);
    return 1;
}

EXPORT int getFs2mp4Status(void) { return m_mp4; }
EXPORT int stopFs2mp4(void) { return 1; }
EXPORT void SetLanguageInFsOptimize(const wchar16 *strLanguage) {}

EXPORT int Fs2WMV(const wchar16 *strFsPath, const wchar16 *strProjFolder, const wchar16 *strWMVPath,
                  int nRealCursor, int nCursorYellowBG, int nCursorRedBorder, const wchar16 *strBGMFile,
                  int nBGMVolume, int nBGMBitrate, int bBGMRepeat)
{
    char *out = w2path(strWMVPath);
    int w = 0, h = 0;

    m_wmv = export_video(strFsPath, out, &w, &h, 0) == 0 ? -1 : -2;
    free(out);
    return m_wmv == -1;
}

EXPORT int Fs2WMVTime(void) { return m_wmv; }
EXPORT int StopFs2WMV(void) { return 1; }

EXPORT int FsVideo2WMV(const wchar16 *strFsPath, const wchar16 *strWMVPath)
{
    char *out = w2path(strWMVPath);
    int w = 160, h = 120;

    m_video2wmv = export_video(strFsPath, out, &w, &h, 0) == 0 ? -1 : -2;
    free(out);
    return m_video2wmv == -1;
}

EXPORT int FsVideo2WMVTime(void) { return m_video2wmv; }
EXPORT int StopFsVideo2WMV(void) { return 1; }

/* The caller polls Fs2Mp3FrameTime until -1, so the end is reported whatever happened. */
EXPORT int Fs2Mp3(const wchar16 *strFsName, const wchar16 *strMp3Name)
{
    char *fs = w2path(strFsName), *out = w2path(strMp3Name);
    ecm e;
    int r = -1;

    if (ecm_load(fs, &e, 0) == 0)
        r = make_blank_media(out, 0, 0, e.duration, NULL);
    ecm_free(&e);
    free(fs);
    m_mp3 = -1;
    free(out);
    return r == 0;
}

EXPORT int Fs2Mp3FrameTime(void) { return m_mp3; }
EXPORT int StopFs2Mp3(void) { return 1; }

/* 1 with the camera video's smallest size when the project holds camera video, else 0. */
EXPORT int GetVideoMinDim(const wchar16 *strFsPath, int *nWidth, int *nHeight)
{
    char *p = w2path(strFsPath);
    ecm e;
    int r = 0;

    if (ecm_load(p, &e, 0) == 0 && e.videoattr) {
        *nWidth = (e.videoattr & 1) ? 160 : (e.videoattr & 2) ? 240 : 320;
        *nHeight = *nWidth * 3 / 4;
        r = 1;
    }
    ecm_free(&e);
    free(p);
    return r;
}

EXPORT void SetVideoAreaInMp4(int nWidth, int nHeight, int nTop, int nLeft) {}
EXPORT void SetCustomBitrate(int nCustomBitrate) {}
