/*
 * Stand-in for fsAdvEdit.dll, the editor's save and audio engine: fsAdvSave builds the new .ecm
 * from the edit's frame segments (its keyframes moved with them, one at each segment start, the
 * new total duration); audio imports write .fsa files (common.h) of the source's duration, taken
 * by Debian's ffprobe, with the source's samples (fsa_add_samples); the wave of a .fsa is the peaks
 * of those samples, any other file (the project's recording) is silent. Work is done within the
 * start call; the progress calls report 100 or -1.
 */
#include "common.h"

#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { uint32_t pos, posEnd; int32_t fileIndex; uint32_t srcPos, srcPosEnd; int32_t volPercent; } FS_AudioSegment;
typedef struct { uint32_t pos, posEnd, srcPos, srcPosEnd; int32_t isBeginOfSlide; } FS_FrameSegment;

static int m_kbps, m_save = 100, m_reencode = 100, m_import = 100;

EXPORT int fsSetAudioBitrate(int nBitrate)
{
    m_kbps = nBitrate;
    return 1;
}

/* srcFiles: "file0?file1..."; the frames come from file0, the project. Writes <tmpFd>/media.fs. */
EXPORT int fsAdvSave(const wchar16 *tmpFd, const wchar16 *srcFiles, int nFileNum,
                     const unsigned char *audioSeg, int audioSegNum,
                     const unsigned char *frameSeg, int nFrameSegNum, int nAudioNoiseSuppressionLevel)
{
    char *dir = w2path(tmpFd), *src = w2path(srcFiles), *out = malloc(strlen(dir) + 16), *q;
    ecm s, d;
    uint32_t j;
    int i, k;

    m_save = -1;
    if ((q = strchr(src, '?')))
        *q = 0;
    sprintf(out, "%s/media.fs", dir);
    if (ecm_load(src, &s, 0) == 0) {
        d = s;
        d.nkf = 0;
        d.kf = NULL;
        d.duration = d.width = d.height = d.freetag = 0;
        for (i = 0; i < nFrameSegNum; i++) {
            FS_FrameSegment f;
            memcpy(&f, frameSeg + i * sizeof(f), sizeof(f));
            k = ecm_kf_at(&s, f.srcPos);
            ecm_add_kf(&d, f.pos, k < 0 ? s.width : s.kf[k].w, k < 0 ? s.height : s.kf[k].h);
            for (j = 0; j < s.nkf; j++)
                if (s.kf[j].pos > f.srcPos && s.kf[j].pos < f.srcPosEnd && f.pos + s.kf[j].pos - f.srcPos < f.posEnd)
                    ecm_add_kf(&d, f.pos + s.kf[j].pos - f.srcPos, s.kf[j].w, s.kf[j].h);
            if (f.posEnd > d.duration)
                d.duration = f.posEnd;
        }
        for (i = 0; i < audioSegNum && nFrameSegNum == 0; i++) {
            FS_AudioSegment a;
            memcpy(&a, audioSeg + i * sizeof(a), sizeof(a));
            if (a.posEnd > d.duration)
                d.duration = a.posEnd;
        }
        if (m_kbps > 0)
            d.audiokbps = m_kbps;
        d.version = d.duration > 0 ? ECM_VERSION : ECM_EMPTY_VERSION;
        if (ecm_save(out, &d) == 0)
            m_save = 100;
        free(s.kf);
        s.kf = d.kf;
        s.nkf = d.nkf;
        ecm_free(&s);
    }
    free(out);
    free(src);
    free(dir);
    return m_save == 100;
}

EXPORT int fsGetSavePercent(void) { return m_save; }

EXPORT int fsAudioReEncode(const wchar16 *strSrcFile, const wchar16 *strDstFile, int nBitRate)
{
    char *s = w2path(strSrcFile), *d = w2path(strDstFile);

    m_reencode = fsa_write(d, fsa_duration(s), nBitRate) == 0 ? 100 : -1;
    free(s);
    free(d);
    return m_reencode == 100;
}

EXPORT int fsGetAudioReEncodeState(void) { return m_reencode; }

static int import(const wchar16 *src, const wchar16 *dst, int minLength)
{
    char *s = w2path(src), *d = w2path(dst);
    uint32_t ms = probe_duration(s);

    if (ms > 0 && (int)ms < minLength)
        ms = minLength;
    ms -= ms % 64;
    m_import = (ms > 0 && fsa_write(d, ms, m_kbps > 0 ? m_kbps : 64) == 0) ? 100 : -1;
    if (m_import == 100)
        fsa_add_samples(d, s);
    free(s);
    free(d);
    return m_import == 100;
}

EXPORT int fsImportWave(const wchar16 *strSrcFile, const wchar16 *strDstFile, int nMinLength)
{
    return import(strSrcFile, strDstFile, nMinLength);
}

EXPORT int fsImportWmv(const wchar16 *strWmvFile, const wchar16 *strFsaFile, int bAudioOnly)
{
    return import(strWmvFile, strFsaFile, 0);
}

EXPORT int GetImportProgress(void) { return m_import; }

/* Each of the nSampleNum steps of the span answers the peak of its samples. */
EXPORT int fsWaveSampling(const wchar16 *strFs, int16_t *samples, int nStartTime, int nEndTime, int nSampleNum, int bIsFs)
{
    char *p = w2path(strFs);
    uint32_t n = 0;
    unsigned char *b = read_file(p, &n);
    long i, k, from, to;
    int v, peak;

    if (!b || n < 12 || memcmp(b, "FSA1", 4) != 0)
        n = 12;
    for (i = 0; i < nSampleNum; i++) {
        from = (nStartTime + (long)(nEndTime - nStartTime) * i / nSampleNum) * FSA_RATE / 1000;
        to = (nStartTime + (long)(nEndTime - nStartTime) * (i + 1) / nSampleNum) * FSA_RATE / 1000;
        for (k = from < 0 ? 0 : from, peak = 0; k < to && 13 + 2 * k < n; k++) {
            v = abs((int16_t)(b[12 + 2 * k] | b[13 + 2 * k] << 8));
            if (v > peak)
                peak = v;
        }
        samples[i] = peak > 32767 ? 32767 : peak;
    }
    free(b);
    free(p);
    return 1;
}

EXPORT int fsGetWaveSamplingProgress(void) { return 100; }

EXPORT int fsaGetDuration(const wchar16 *strFsaFile)
{
    char *p = w2path(strFsaFile);
    int r = fsa_duration(p);

    free(p);
    return r;
}

/* 0 = not constant: the caller transcodes with ffmpeg first; -3 = no such file. */
EXPORT int IsWmvConstFrmRate(const wchar16 *strWmvFile)
{
    char *p = w2path(strWmvFile);
    int r = file_exists(p) ? 0 : -3;

    free(p);
    return r;
}
