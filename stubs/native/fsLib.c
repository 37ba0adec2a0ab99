/*
 * Stand-in for fsLib.dll, the product's native engine: the .ecm project container (see common.h),
 * verification and repair, the screen recorder, audio devices, the pen overlay and the licence
 * server calls. Nothing is captured: a recording is its clock, its keyframes and the capture size,
 * appended to the .ecm on stop. One plain audio device, its input level MIC_LEVEL (0-100, default
 * 50), and one webcam that draws no preview: a recording with it on marks its size in the .ecm's
 * camera-video attribute. The licence server always refuses: the renew-finished message (1144)
 * goes to the caller's window at once. While recording, the volume meter window gets the input
 * level (message 1143). Both are posted through the user32 stand-in beside this library.
 */
#define _GNU_SOURCE
#include "common.h"

#include <dlfcn.h>
#include <pthread.h>

#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define AUDIO_DEVICE "Microphone"
#define VIDEO_DEVICE "Webcam"

static wchar16 m_audioDevice[256] = u"" AUDIO_DEVICE;
static wchar16 m_videoDevice[256];
static int m_videoAttr;
static int m_volumeScale = 5, m_mixer[2] = { 1, 1 }, m_canvas, m_whiteboard;

static char *m_ecm, *m_fsp;
static int m_state, m_width, m_height, m_nKey;
static long m_startTick, m_keys[4096];

static char *m_testFile, *m_recFsa;
static long m_testStart, m_testLen, m_playStart, m_recStart;
static int m_recKbps;

static int m_removeProgress = 100;

static int load(const wchar16 *path, ecm *e)
{
    char *p = w2path(path);
    int r = ecm_load(p, e, 0);

    free(p);
    return r;
}

EXPORT int CheckAVDevice(void *hwnd, int width, int height, char *lpBuffer)
{
    strcpy(lpBuffer, AUDIO_DEVICE);
    return m_videoDevice[0] ? 3 : 1;
}

EXPORT int CloseAVDevice(void) { return 1; }
EXPORT int OpenVolume(void) { return 1; }
EXPORT int CloseVolume(void) { return 1; }

EXPORT int GetAudioVolume(void)
{
    const char *level = getenv("MIC_LEVEL");

    return level && *level ? atoi(level) : 50;
}

EXPORT int MixerGet(int n) { return (n >= 0 && n < 2) ? m_mixer[n] : 0; }

EXPORT int MixerSet(int n, int v)
{
    if (n < 0 || n > 1)
        return 0;
    m_mixer[n] = v != 0;
    return 1;
}

EXPORT int GetVolumeScale(void) { return m_volumeScale; }

EXPORT int SetVolumeScale(int tick)
{
    m_volumeScale = tick;
    return 1;
}

EXPORT int CreateAudioMixer(char *lpBuffer) { return 1; }
EXPORT int DeleteAudioMixer(void) { return 1; }

EXPORT int fsQueryVideoDevice(wchar16 *deviceStr, int nSize)
{
    put_w(deviceStr, nSize, VIDEO_DEVICE "##video");
    return 1;
}

EXPORT int fsQueryAudioDevice(wchar16 *deviceStr, int nSize)
{
    put_w(deviceStr, nSize, AUDIO_DEVICE "##audio");
    return 1;
}

static int set_device(wchar16 *device, const wchar16 *deviceName)
{
    int i;

    for (i = 0; deviceName && deviceName[i] && i < 255; i++)
        device[i] = deviceName[i];
    device[i] = 0;
    return 1;
}

EXPORT int fsSetVideoDevice(const wchar16 *deviceName) { return set_device(m_videoDevice, deviceName); }
EXPORT int fsSetAudioDevice(const wchar16 *deviceName) { return set_device(m_audioDevice, deviceName); }

EXPORT int fsGetAudioDevice(wchar16 *lpBuffer)
{
    memcpy(lpBuffer, m_audioDevice, sizeof(m_audioDevice));
    return 1;
}

EXPORT int fsResetAVDevice(void)
{
    put_w(m_audioDevice, 256, AUDIO_DEVICE);
    m_videoDevice[0] = 0;
    return 1;
}

/* -1 = cannot open, 0 = not a container. */
EXPORT int GetFileFormatVersion(const wchar16 *fsPath)
{
    ecm e;
    int r = load(fsPath, &e);

    if (r)
        return r == -1 ? -1 : 0;
    r = e.version;
    ecm_free(&e);
    return r;
}

EXPORT int GetECTState(const wchar16 *fsPath)
{
    char *p = w2path(fsPath);
    int r = access(p, R_OK) == 0 ? 0 : -1;

    free(p);
    return r;
}

EXPORT int UnECT(const wchar16 *fsPath, const wchar16 *pwd, const wchar16 *auth) { return 1; }

EXPORT int GetVideoAttribute(const wchar16 *fsFileName)
{
    ecm e;
    int r;

    if (load(fsFileName, &e))
        return 0;
    r = e.videoattr;
    ecm_free(&e);
    return r;
}

EXPORT int ListIndex(const wchar16 *txtFileName, const wchar16 *fsFileName)
{
    char *p = w2path(txtFileName);
    FILE *f = fopen(p, "w");
    ecm e;
    uint32_t i;
    int r = load(fsFileName, &e) == 0;

    free(p);
    if (!f) {
        ecm_free(&e);
        return 0;
    }
    for (i = 0; r && i < e.nkf; i++)
        fprintf(f, "%u\n", e.kf[i].pos);
    fclose(f);
    ecm_free(&e);
    return r;
}

EXPORT int GetLength(const wchar16 *fileName)
{
    ecm e;
    int r;

    if (load(fileName, &e))
        return 0;
    r = e.duration;
    ecm_free(&e);
    return r;
}

EXPORT int verifyFsFile(const wchar16 *fileName)
{
    char *p = w2path(fileName);
    int r = ecm_verify(p);

    free(p);
    return r;
}

EXPORT int verifyWholeFsFile(const wchar16 *fileName) { return verifyFsFile(fileName); }

/* The position of a new keyframe on the 64-ms grid; 0 for a second one in the step of the last. */
EXPORT int AddKeyFrame(int bCancelCap)
{
    long t;

    if (m_state != 1)
        return 0;
    t = now_ms() - m_startTick;
    t -= t % 64;
    if (t < 64)
        t = 64;
    if (m_nKey > 1 && t <= m_keys[m_nKey - 1])
        return 0;
    if (m_nKey < 4096)
        m_keys[m_nKey++] = t;
    return m_keys[0] + t;
}

static void *volatile m_meterWnd;

typedef int (*post_fn)(void *, unsigned, long, long);

/* PostMessageW of the user32 stand-in beside this library, NULL if it is not there. */
static post_fn user32_post(void)
{
    Dl_info info;
    char path[4096], *slash;
    void *lib;

    if (dladdr((void *)user32_post, &info) && strlen(info.dli_fname) < sizeof(path) - 16) {
        strcpy(path, info.dli_fname);
        strcpy((slash = strrchr(path, '/')) ? slash + 1 : path, "libuser32.so");
        if ((lib = dlopen(path, RTLD_LAZY)))
            return (post_fn)dlsym(lib, "PostMessageW");
    }
    return NULL;
}

static void *meter_thread(void *arg)
{
    post_fn post = user32_post();

    for (; post; usleep(200000))
        if (m_meterWnd && m_state == 1)
            post(m_meterWnd, 1143, GetAudioVolume(), 0);
    return NULL;
}

EXPORT int SetVolumeMeter(void *hWnd)
{
    static pthread_t t;

    m_meterWnd = hWnd;
    if (hWnd && !t)
        pthread_create(&t, NULL, meter_thread, NULL);
    return 1;
}

EXPORT int EncoderSetFilename(const wchar16 *projectFileName, const wchar16 *fspFileName,
                              const wchar16 *inteIndexFileName)
{
    char *tmp;

    free(m_ecm);
    free(m_fsp);
    m_ecm = w2path(projectFileName);
    m_fsp = w2path(fspFileName);
    tmp = malloc(strlen(m_ecm) + 8);
    sprintf(tmp, "%s._tmp", m_ecm);
    mkdir(tmp, 0777);
    free(tmp);
    return 1;
}

static int extend(const wchar16 *project, const wchar16 **files, int get)
{
    char *p = w2path(project), *f[6];
    int i, r;

    for (i = 0; i < 6; i++)
        f[i] = w2path(files[i]);
    r = get ? ecm_extract(p, f) : ecm_embed(p, f);
    for (i = 0; i < 6; i++)
        free(f[i]);
    free(p);
    return r;
}

EXPORT int GetExtendDataFromProject(const wchar16 *projectFileName, const wchar16 *fsp,
                                    const wchar16 *csrPic, const wchar16 *photo, const wchar16 *inteIndex,
                                    const wchar16 *bgm, const wchar16 *imageFolder)
{
    const wchar16 *files[6] = { fsp, csrPic, photo, inteIndex, bgm, imageFolder };

    return extend(projectFileName, files, 1);
}

EXPORT int SetExtendDataInProject(const wchar16 *projectFileName, const wchar16 *fsp,
                                  const wchar16 *csrPic, const wchar16 *photo, const wchar16 *inteIndex,
                                  const wchar16 *bgm, const wchar16 *imageFolder)
{
    const wchar16 *files[6] = { fsp, csrPic, photo, inteIndex, bgm, imageFolder };

    return extend(projectFileName, files, 0);
}

EXPORT int GenerateEmptyProject(const wchar16 *projectFileName)
{
    char *p = w2path(projectFileName);
    ecm e;
    int r;

    ecm_init(&e);
    r = ecm_save(p, &e) == 0;
    free(p);
    return r;
}

/* A missing file is empty (NewProject opens a path not yet made). A file there but not readable
 * counts as not empty, so the format checks that follow report it. */
EXPORT int IsEmptyProject(const wchar16 *projectFileName)
{
    char *p = w2path(projectFileName);
    ecm e;
    int r;

    if (ecm_load(p, &e, 0))
        r = !file_exists(p);
    else
        r = (e.version >> 8) == (ECM_EMPTY_VERSION >> 8);
    ecm_free(&e);
    free(p);
    return r;
}

EXPORT int SetCaptureArea(int left, int top, int right, int bottom)
{
    m_width = right - left + 1;
    m_height = bottom - top + 1;
    return 1;
}

EXPORT int SetHardAcceleration(int nLevel) { return 1; }
EXPORT int SetCaptureFrameRate(int frameRate) { return 1; }
EXPORT int EncoderTransparent(void) { return 1; }

/* With the webcam on, the camera-video bit of the profile's video size in project.fsp:
 * 1 = 160x120, 2 = 240x180, 4 = 320x240. */
EXPORT int EncoderInitDevice(void)
{
    static const char *sizes[3] = { "<size>160x120<", "<size>240x180<", "<size>320x240<" };
    uint32_t n;
    char *b = (m_videoDevice[0] && m_fsp) ? (char *)read_file(m_fsp, &n) : NULL, *v = NULL;
    int i;

    m_videoAttr = 0;
    if (b) {
        b[n] = 0;
        v = strstr(b, "<video>");
    }
    v = v ? strstr(v, "<size>") : NULL;
    for (i = 0; v && i < 3; i++)
        if (strncmp(v, sizes[i], 14) == 0)
            m_videoAttr = 1 << i;
    free(b);
    return 1;
}

EXPORT int EncoderQueryDevice(void) { return 1; }
EXPORT int EncoderCloseDevice(void) { return 1; }

/* A missing file is created (with project.fsp) at once, as the engine writes while recording.
 * m_keys[0] holds the start position, the others are ms since the start. */
EXPORT int EncoderStart(int time)
{
    char *f[6] = { m_fsp, "", "", "", "", "" };
    ecm e;

    if (!m_ecm || m_state == 1)
        return 0;
    if (ecm_load(m_ecm, &e, 0)) {
        ecm_init(&e);
        if (ecm_save(m_ecm, &e)) {
            m_state = 3;
            return 0;
        }
        if (file_exists(m_fsp))
            ecm_embed(m_ecm, f);
    }
    m_keys[0] = e.duration;
    ecm_free(&e);
    m_nKey = 1;
    m_startTick = now_ms();
    m_state = 1;
    return 1;
}

/* Appends the recorded time and its keyframes. */
EXPORT int EncoderStop(int skipTime)
{
    long len;
    ecm e;
    int i;

    if (m_state != 1)
        return 0;
    len = now_ms() - m_startTick;
    len -= len % 64;
    if (len <= m_keys[m_nKey - 1] && m_nKey > 1)
        len = m_keys[m_nKey - 1] + 64;
    if (len < 64)
        len = 64;
    if (ecm_load(m_ecm, &e, 0))
        ecm_init(&e);
    e.version = ECM_VERSION;
    e.videoattr |= m_videoAttr;
    ecm_add_kf(&e, m_keys[0], m_width, m_height);
    for (i = 1; i < m_nKey; i++)
        ecm_add_kf(&e, m_keys[0] + m_keys[i], m_width, m_height);
    e.duration = m_keys[0] + len;
    ecm_save(m_ecm, &e);
    ecm_free(&e);
    m_state = ecm_verify(m_ecm) ? 0 : 3;
    return m_state == 0;
}

EXPORT int EncoderNoop(void) { return 1; }
EXPORT int EncoderState(void) { return m_state; }

EXPORT void EnableRecSystemAudio(int bEnable) {}
EXPORT void fsSetVistaMethodCaptureAudio(int bEnable) {}
EXPORT void fsSetAudioSuppressionLevel(int nLevel) {}

/* No request is made: the finish message goes to hWnd at once, wParam 1 (server reached), and
 * GetRenewDateResult gives the refusal. */
EXPORT void CheckRenewDate(void *hWnd, const char *server, const char *object)
{
    post_fn post = user32_post();

    if (post && hWnd)
        post(hWnd, 1144, 1, 0);
}

/* The server's answer is a refusal: licence revoked, no dates, no message. */
EXPORT void GetRenewDateResult(wchar16 *renewDate, wchar16 *vMsg, int *vKey, wchar16 *expireDate)
{
    renewDate[0] = 0;
    vMsg[0] = 0;
    expireDate[0] = 0;
    *vKey = -1;
}

EXPORT void GetUrlEncodedComputerName(char *name)
{
    char host[256] = "";
    int i, o = 0;

    gethostname(host, sizeof(host) - 1);
    for (i = 0; host[i] && o < 1000; i++) {
        unsigned char c = host[i];
        if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || strchr("-_.~", c))
            name[o++] = c;
        else
            o += sprintf(name + o, "%%%02X", c);
    }
    name[o] = 0;
}

/* The test recording is silence: 32 kHz mono 16-bit raw for the time between start and stop. */
EXPORT int StartTestRecordAudio(const wchar16 *fileName)
{
    free(m_testFile);
    m_testFile = w2path(fileName);
    m_testStart = now_ms();
    return 1;
}

EXPORT int StopTestRecordAudio(void)
{
    long ms;
    char *pcm;
    int r;

    if (!m_testStart)
        return 0;
    ms = now_ms() - m_testStart;
    m_testStart = 0;
    pcm = calloc(ms * 64 + 2, 1);
    r = write_file(m_testFile, pcm, ms * 64) == 0;
    free(pcm);
    return r;
}

EXPORT int GetTestRecordTime(void) { return m_testStart ? now_ms() - m_testStart : 0; }

EXPORT void PlayTestAudio(const wchar16 *fileName)
{
    char *p = w2path(fileName);
    struct stat st;

    m_testLen = stat(p, &st) == 0 ? st.st_size / 64 : 0;
    m_playStart = now_ms();
    free(p);
}

EXPORT int StopTestAudio(void)
{
    m_playStart = 0;
    return 1;
}

EXPORT int GetPlayTestTime(void)
{
    long t = now_ms() - m_playStart;

    return (!m_playStart || t >= m_testLen) ? -1 : t;
}

EXPORT int IsSupportedPath(const wchar16 *fileName) { return 1; }

/* The next keyframe after nCurPos whose size differs from the one before it, -1 if none. */
EXPORT int fsFindNextResChangeIndexPos(const wchar16 *fileName, int nCurPos)
{
    ecm e;
    uint32_t i;
    int r = -1;

    if (load(fileName, &e))
        return -1;
    for (i = 1; i < e.nkf && r < 0; i++)
        if ((int)e.kf[i].pos > nCurPos && (e.kf[i].w != e.kf[i - 1].w || e.kf[i].h != e.kf[i - 1].h))
            r = e.kf[i].pos;
    ecm_free(&e);
    return r;
}

EXPORT int StartDraw(void) { return 1; }
EXPORT int EndDraw(void) { return 1; }
EXPORT int SetPenAttr(int weight, int color) { return 1; }
EXPORT int CreateCanvas(void) { m_canvas = 1; return 1; }
EXPORT int DeleteCanvas(void) { m_canvas = 0; return 1; }
EXPORT int CreateWhiteboard(void) { m_whiteboard = 1; return 1; }
EXPORT int DeleteWhiteboard(void) { m_whiteboard = 0; return 1; }
EXPORT int CanvasEnabled(void) { return m_canvas; }
EXPORT int WhiteboardEnabled(void) { return m_whiteboard; }

EXPORT int GetAudioBitrate(const wchar16 *fileName)
{
    ecm e;
    int r;

    if (load(fileName, &e))
        return 0;
    r = e.audiokbps;
    ecm_free(&e);
    return r;
}

EXPORT int GetKeyframeDim(const wchar16 *fileName, int ts, int *width, int *height)
{
    ecm e;
    int i;

    if (load(fileName, &e))
        return 0;
    i = ts < 0 ? -1 : ecm_kf_at(&e, ts);
    *width = i < 0 ? (int)e.width : (int)e.kf[i].w;
    *height = i < 0 ? (int)e.height : (int)e.kf[i].h;
    ecm_free(&e);
    return 1;
}

EXPORT int GetFileHeaderDim(const wchar16 *fileName, int *width, int *height)
{
    ecm e;

    if (load(fileName, &e))
        return 0;
    *width = e.width;
    *height = e.height;
    ecm_free(&e);
    return 1;
}

EXPORT int SetFreeTag(const wchar16 *fileName)
{
    char *p = w2path(fileName);
    ecm e;
    int r = 0;

    if (ecm_load(p, &e, 0) == 0) {
        e.freetag = 1;
        r = ecm_save(p, &e) == 0;
    }
    ecm_free(&e);
    free(p);
    return r;
}

EXPORT int GetFreeTag(const wchar16 *fileName)
{
    ecm e;
    int r;

    if (load(fileName, &e))
        return 0;
    r = e.freetag;
    ecm_free(&e);
    return r;
}

/* Frames are taken as keyframes: the next after / the last before nSrcPos, -1 if none. */
EXPORT int GetNextFrameTs(const wchar16 *fsPath, int nSrcPos)
{
    ecm e;
    uint32_t i;
    int r = -1;

    if (load(fsPath, &e))
        return -1;
    for (i = 0; i < e.nkf && r < 0; i++)
        if ((int)e.kf[i].pos > nSrcPos)
            r = e.kf[i].pos;
    ecm_free(&e);
    return r;
}

EXPORT int GetPrevFrameTs(const wchar16 *fsPath, int nSrcPos)
{
    ecm e;
    uint32_t i;
    int r = -1;

    if (load(fsPath, &e))
        return -1;
    for (i = 0; i < e.nkf; i++)
        if ((int)e.kf[i].pos < nSrcPos)
            r = e.kf[i].pos;
    ecm_free(&e);
    return r;
}

EXPORT int fsVideoExists(const wchar16 *strFs) { return GetVideoAttribute(strFs) != 0; }

/* Work is done within the call; the progress and finish calls report its end. */
EXPORT int removeVideo(const wchar16 *strSrc, const wchar16 *strDst)
{
    char *s = w2path(strSrc), *d = w2path(strDst);

    m_removeProgress = ecm_convert(s, d, -1, -1, 1) == 0 ? 100 : -1;
    free(s);
    free(d);
    return m_removeProgress == 100;
}

EXPORT int GetRemoveVideoProgress(void) { return m_removeProgress; }
EXPORT int StopRemoveVideo(void) { return 1; }

EXPORT int TryFix(const wchar16 *strSrc, const wchar16 *strDst)
{
    char *s = w2path(strSrc), *d = w2path(strDst);
    int r = ecm_fix(s, d) == 0;

    free(s);
    free(d);
    return r;
}

EXPORT int IsTryFixFinish(void) { return 1; }
EXPORT void CloseTryFixThread(void) {}

/* Appends [begin, end) of src to dst (created when missing). */
EXPORT int TryFixBySegment(const wchar16 *strSrc, const wchar16 *strDst, int nSrcBeginTime, int nSrcEndTime)
{
    char *s = w2path(strSrc), *d = w2path(strDst);
    ecm src, dst;
    uint32_t i, base;
    int r = 0, k;

    if (ecm_load(s, &src, 1) == 0 && nSrcEndTime > nSrcBeginTime) {
        if (ecm_load(d, &dst, 0))
            ecm_init(&dst);
        base = dst.duration;
        k = ecm_kf_at(&src, nSrcBeginTime);
        ecm_add_kf(&dst, base, k < 0 ? src.width : src.kf[k].w, k < 0 ? src.height : src.kf[k].h);
        for (i = 0; i < src.nkf; i++)
            if ((int)src.kf[i].pos > nSrcBeginTime && (int)src.kf[i].pos < nSrcEndTime)
                ecm_add_kf(&dst, base + src.kf[i].pos - nSrcBeginTime, src.kf[i].w, src.kf[i].h);
        dst.duration = base + nSrcEndTime - nSrcBeginTime;
        dst.version = ECM_VERSION;
        r = ecm_save(d, &dst) == 0;
        ecm_free(&dst);
    }
    ecm_free(&src);
    free(s);
    free(d);
    return r;
}

EXPORT int IsTryFixBySegmentFinish(void) { return 1; }
EXPORT void CloseTryFixBySegmentThread(void) {}

/* The editor's audio recording: StartRecordAudio starts the clock; CloseAudioDevice writes the
 * .fsa (nothing when no recording was started). */
EXPORT int CheckAudioDevice(const wchar16 *lpBuffer, const wchar16 *strOutfile, int nBitrate)
{
    free(m_recFsa);
    m_recFsa = w2path(strOutfile);
    m_recKbps = nBitrate;
    m_recStart = 0;
    return 1;
}

EXPORT int StartRecordAudio(void) { m_recStart = now_ms(); return 1; }
EXPORT int StopRecordAudio(void) { return 1; }

EXPORT int CloseAudioDevice(void)
{
    int r;

    if (!m_recStart)
        return 0;
    r = fsa_write(m_recFsa, (now_ms() - m_recStart) / 64 * 64, m_recKbps) == 0;
    m_recStart = 0;
    return r;
}

/* Images are not drawn: the source is copied over the destination. */
EXPORT void DrawImageToFit(const wchar16 *strDstFileName, const wchar16 *strSrcFileName)
{
    char *d = w2path(strDstFileName), *s = w2path(strSrcFileName);
    uint32_t n;
    unsigned char *b = read_file(s, &n);

    if (b)
        write_file(d, b, n);
    free(b);
    free(d);
    free(s);
}
