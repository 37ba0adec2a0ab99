/*
 * Stand-in for mp4GetKeyframe.dll: lists the keyframe times (seconds, one per line) of an MP4 by
 * Debian's ffprobe. 0 = written.
 */
#include "common.h"

#include <stdlib.h>

EXPORT int mp4GetKeyframeW(const wchar16 *strMp4File, const wchar16 *strKeyTxtFile)
{
    char *mp4 = w2path(strMp4File), *txt = w2path(strKeyTxtFile);
    char *argv[] = { "ffprobe", "-v", "error", "-select_streams", "v:0", "-skip_frame", "nokey",
                     "-show_entries", "frame=pts_time", "-of", "default=nw=1:nk=1", mp4, NULL };
    int r = file_exists(mp4) ? run_tool(argv, txt) : -1;

    free(mp4);
    free(txt);
    return r == 0 ? 0 : -1;
}
