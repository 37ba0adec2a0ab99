/*
 * Stand-in for fsVideoConvert.dll: imports a video as a project container of the given size and
 * duration, and merges a video and an audio file into one. No frames or samples are converted.
 * Work is done within the call; the progress calls report 100.
 */
#include "common.h"

#include <stdlib.h>

static int m_import = 100, m_merge = 100;

EXPORT int fsImportVideo(const wchar16 *strVideoPath, const wchar16 *strExePath, const wchar16 *fileName,
                         int nWidth, int nHeight, int nDuration)
{
    char *p = w2path(fileName);
    ecm e;

    ecm_init(&e);
    e.version = ECM_VERSION;
    e.duration = nDuration > 0 ? nDuration : 0;
    ecm_add_kf(&e, 0, nWidth, nHeight);
    m_import = ecm_save(p, &e) == 0 ? 100 : -1;
    ecm_free(&e);
    free(p);
    return m_import == 100;
}

EXPORT int GetImportVideoProgress(void) { return m_import; }

EXPORT int fsMergeAVFile(const wchar16 *wszFsvPath, const wchar16 *wszFsaPath, const wchar16 *wszFsPath,
                         int nAudioBitrate)
{
    char *v = w2path(wszFsvPath), *d = w2path(wszFsPath);
    ecm e;

    m_merge = -1;
    if (ecm_load(v, &e, 0) == 0) {
        e.audiokbps = nAudioBitrate;
        if (ecm_save(d, &e) == 0)
            m_merge = 100;
    }
    ecm_free(&e);
    free(v);
    free(d);
    return m_merge == 100;
}

EXPORT int GetMergeAVProgress(void) { return m_merge; }
