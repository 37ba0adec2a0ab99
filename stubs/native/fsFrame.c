/*
 * Stand-in for fsFrame.dll: thumbnails of a project at given times. No frame is decoded or drawn;
 * the handle is a token that FsFrameCancel frees.
 */
#include "common.h"

#include <stdlib.h>

EXPORT void *CreateFsFrame(const wchar16 *strFsPath, int nThumbWidth, int nThumbHeight, const wchar16 *strNotReadyText)
{
    return calloc(1, 16);
}

EXPORT void *FsFrameSetTime(void *pFsFrame, const int *nTimestamps, int nCount) { return pFsFrame; }
EXPORT void *FsFrameGetFrame(void *pFsFrame, void *hdc, int nTimestamp) { return NULL; }

EXPORT void *FsFrameCancel(void *pFsFrame)
{
    free(pFsFrame);
    return NULL;
}
