/*
 * Shared code of the native engine stand-ins: see common.h for the .ecm and .fsa layouts.
 */
#include "common.h"

#include <errno.h>
#include <dirent.h>
#include <fcntl.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include <time.h>
#include <unistd.h>

/* UTF-16 (CharSet.Unicode under Mono) to a UTF-8 path; callers join paths with backslashes. */
char *w2path(const wchar16 *w)
{
    size_t n = 0, i, o = 0;
    char *s;

    while (w && w[n])
        n++;
    s = malloc(n * 3 + 1);
    for (i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c == '\\')
            c = '/';
        if (c < 0x80) {
            s[o++] = c;
        } else if (c < 0x800) {
            s[o++] = 0xC0 | (c >> 6);
            s[o++] = 0x80 | (c & 0x3F);
        } else if (c < 0x10000) {
            s[o++] = 0xE0 | (c >> 12);
            s[o++] = 0x80 | ((c >> 6) & 0x3F);
            s[o++] = 0x80 | (c & 0x3F);
        } else {
            s[o++] = 0xF0 | (c >> 18);
            s[o++] = 0x80 | ((c >> 12) & 0x3F);
            s[o++] = 0x80 | ((c >> 6) & 0x3F);
            s[o++] = 0x80 | (c & 0x3F);
        }
    }
    s[o] = 0;
    return s;
}

/* ANSI strings arrive as UTF-8 under Mono. */
char *a2path(const char *s)
{
    char *p = strdup(s ? s : ""), *q;

    for (q = p; *q; q++)
        if (*q == '\\')
            *q = '/';
    return p;
}

/* Writes an ASCII text into a caller's UTF-16 buffer of cap characters. */
void put_w(wchar16 *dst, int cap, const char *s)
{
    int i;

    for (i = 0; s[i] && i < cap - 1; i++)
        dst[i] = (unsigned char)s[i];
    dst[i] = 0;
}

long now_ms(void)
{
    struct timespec t;

    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec * 1000L + t.tv_nsec / 1000000L;
}

unsigned char *read_file(const char *path, uint32_t *size)
{
    FILE *f = fopen(path, "rb");
    unsigned char *buf;
    long n;

    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc(n + 1);
    if (n < 0 || fread(buf, 1, n, f) != (size_t)n) {
        free(buf);
        fclose(f);
        return NULL;
    }
    fclose(f);
    *size = n;
    return buf;
}

int write_file(const char *path, const void *data, uint32_t size)
{
    FILE *f = fopen(path, "wb");
    int ok;

    if (!f)
        return -1;
    ok = fwrite(data, 1, size, f) == size;
    return (fclose(f) == 0 && ok) ? 0 : -1;
}

int file_exists(const char *path)
{
    struct stat st;

    return stat(path, &st) == 0 && S_ISREG(st.st_mode);
}

int is_dir(const char *path)
{
    struct stat st;

    return stat(path, &st) == 0 && S_ISDIR(st.st_mode);
}

int make_dirs(const char *path)
{
    char *p = strdup(path), *q;

    for (q = p + 1; *q; q++) {
        if (*q == '/') {
            *q = 0;
            mkdir(p, 0777);
            *q = '/';
        }
    }
    mkdir(p, 0777);
    free(p);
    return is_dir(path) ? 0 : -1;
}

void ecm_init(ecm *e)
{
    memset(e, 0, sizeof(*e));
    e->version = ECM_EMPTY_VERSION;
    e->audiokbps = 64;
}

void ecm_free(ecm *e)
{
    uint32_t i;

    for (i = 0; i < e->nitem; i++) {
        free(e->item[i].name);
        free(e->item[i].data);
    }
    free(e->item);
    free(e->kf);
    ecm_init(e);
}

static int get32(const unsigned char *b, uint32_t n, uint32_t *at, uint32_t *v)
{
    if (*at + 4 > n)
        return -1;
    *v = b[*at] | b[*at + 1] << 8 | b[*at + 2] << 16 | (uint32_t)b[*at + 3] << 24;
    *at += 4;
    return 0;
}

/* 0 = read, -1 = cannot open, -2 = not a container or damaged. lenient keeps what is readable. */
int ecm_load(const char *path, ecm *e, int lenient)
{
    uint32_t n, at = 4, i, *head = &e->version, cnt;
    unsigned char *b;

    ecm_init(e);
    b = read_file(path, &n);
    if (!b)
        return -1;
    if (n < 4 || memcmp(b, "ECMS", 4) != 0) {
        free(b);
        return -2;
    }
    for (i = 0; i < 8; i++)
        if (get32(b, n, &at, &head[i]))
            goto bad;
    if (get32(b, n, &at, &cnt) || cnt > (n - at) / 12)
        goto bad;
    e->kf = calloc(cnt + 1, sizeof(ecm_kf));
    for (i = 0; i < cnt; i++) {
        get32(b, n, &at, &e->kf[i].pos);
        get32(b, n, &at, &e->kf[i].w);
        get32(b, n, &at, &e->kf[i].h);
        if (e->kf[i].pos > e->duration && !lenient)
            goto bad;
    }
    e->nkf = cnt;
    if (get32(b, n, &at, &cnt) || cnt > (n - at) / 12)
        goto damaged;
    e->item = calloc(cnt + 1, sizeof(ecm_item));
    for (i = 0; i < cnt; i++) {
        ecm_item it;
        uint32_t len;

        if (get32(b, n, &at, &it.kind) || get32(b, n, &at, &len) || len > n - at)
            goto damaged;
        it.name = malloc(len + 1);
        memcpy(it.name, b + at, len);
        it.name[len] = 0;
        at += len;
        if (get32(b, n, &at, &it.size) || it.size > n - at) {
            free(it.name);
            goto damaged;
        }
        it.data = malloc(it.size + 1);
        memcpy(it.data, b + at, it.size);
        at += it.size;
        e->item[e->nitem++] = it;
    }
    free(b);
    return 0;
damaged:
    if (lenient) {
        free(b);
        return 0;
    }
bad:
    free(b);
    ecm_free(e);
    return -2;
}

static int kf_cmp(const void *a, const void *b)
{
    const ecm_kf *x = a, *y = b;

    return x->pos < y->pos ? -1 : x->pos > y->pos;
}

static void put32(FILE *f, uint32_t v)
{
    unsigned char b[4] = { v, v >> 8, v >> 16, v >> 24 };

    fwrite(b, 1, 4, f);
}

/* Written to a side file first, then renamed over the target. */
int ecm_save(const char *path, ecm *e)
{
    char *tmp = malloc(strlen(path) + 8);
    uint32_t i, j, *head = &e->version;
    FILE *f;
    int ok;

    if (e->nkf)
        qsort(e->kf, e->nkf, sizeof(ecm_kf), kf_cmp);
    for (i = j = 0; i < e->nkf; i++) {
        if (j > 0 && e->kf[j - 1].pos == e->kf[i].pos)
            j--;
        e->kf[j++] = e->kf[i];
    }
    e->nkf = j;

    sprintf(tmp, "%s.~save", path);
    f = fopen(tmp, "wb");
    if (!f) {
        free(tmp);
        return -1;
    }
    fwrite("ECMS", 1, 4, f);
    for (i = 0; i < 8; i++)
        put32(f, head[i]);
    put32(f, e->nkf);
    for (i = 0; i < e->nkf; i++) {
        put32(f, e->kf[i].pos);
        put32(f, e->kf[i].w);
        put32(f, e->kf[i].h);
    }
    put32(f, e->nitem);
    for (i = 0; i < e->nitem; i++) {
        put32(f, e->item[i].kind);
        put32(f, strlen(e->item[i].name));
        fwrite(e->item[i].name, 1, strlen(e->item[i].name), f);
        put32(f, e->item[i].size);
        fwrite(e->item[i].data, 1, e->item[i].size, f);
    }
    ok = !ferror(f);
    ok = fclose(f) == 0 && ok && rename(tmp, path) == 0;
    if (!ok)
        unlink(tmp);
    free(tmp);
    return ok ? 0 : -1;
}

void ecm_add_kf(ecm *e, uint32_t pos, uint32_t w, uint32_t h)
{
    e->kf = realloc(e->kf, (e->nkf + 1) * sizeof(ecm_kf));
    e->kf[e->nkf].pos = pos;
    e->kf[e->nkf].w = w;
    e->kf[e->nkf].h = h;
    e->nkf++;
    if (w > e->width)
        e->width = w;
    if (h > e->height)
        e->height = h;
}

/* Index of the last keyframe at or before ts, -1 when there is none. */
int ecm_kf_at(const ecm *e, uint32_t ts)
{
    int i, r = -1;

    for (i = 0; i < (int)e->nkf; i++)
        if (e->kf[i].pos <= ts)
            r = i;
    return r;
}

/* version/optimized < 0 keep the source's value. */
int ecm_convert(const char *src, const char *dst, int version, int optimized, int dropvideo)
{
    ecm e;
    int r;

    if (ecm_load(src, &e, 0))
        return -1;
    if (version >= 0)
        e.version = version;
    if (optimized >= 0)
        e.optimized = optimized;
    if (dropvideo)
        e.videoattr = 0;
    r = ecm_save(dst, &e);
    ecm_free(&e);
    return r;
}

static void drop_items(ecm *e, uint32_t kind)
{
    uint32_t i, j;

    for (i = j = 0; i < e->nitem; i++) {
        if (e->item[i].kind == kind) {
            free(e->item[i].name);
            free(e->item[i].data);
        } else {
            e->item[j++] = e->item[i];
        }
    }
    e->nitem = j;
}

static int add_item(ecm *e, uint32_t kind, const char *name, const char *file)
{
    ecm_item it;

    it.data = read_file(file, &it.size);
    if (!it.data)
        return -1;
    it.kind = kind;
    it.name = strdup(name);
    e->item = realloc(e->item, (e->nitem + 1) * sizeof(ecm_item));
    e->item[e->nitem++] = it;
    return 0;
}

/* files: project.fsp, cursor, photo, inteIndex, BGM, images folder. "" or NULL skips an item. */
int ecm_extract(const char *path, char *files[6])
{
    ecm e;
    uint32_t i;
    int k, found[6] = { 0 };

    if (ecm_load(path, &e, 0))
        return -1;
    if (files[5] && files[5][0])
        make_dirs(files[5]);
    for (i = 0; i < e.nitem; i++) {
        ecm_item *it = &e.item[i];
        k = it->kind - 1;
        if (k < 0 || k > 5 || !files[k] || !files[k][0] || strchr(it->name, '/') || it->name[0] == '.')
            continue;
        if (k == 5) {
            char *p = malloc(strlen(files[5]) + strlen(it->name) + 2);
            sprintf(p, "%s/%s", files[5], it->name);
            write_file(p, it->data, it->size);
            free(p);
        } else {
            write_file(files[k], it->data, it->size);
        }
        found[k] = 1;
    }
    ecm_free(&e);
    return (files[0] && files[0][0] && !found[0]) ? -1 : 0;
}

/* A given file that does not exist removes its item; a given folder replaces all images. */
int ecm_embed(const char *path, char *files[6])
{
    ecm e;
    int k, r;

    if (ecm_load(path, &e, 0))
        return -1;
    for (k = 0; k < 5; k++) {
        if (!files[k] || !files[k][0])
            continue;
        drop_items(&e, k + 1);
        add_item(&e, k + 1, "", files[k]);
    }
    if (files[5] && files[5][0]) {
        DIR *d = opendir(files[5]);
        struct dirent *de;

        drop_items(&e, ITEM_IMAGE);
        while (d && (de = readdir(d))) {
            char *p = malloc(strlen(files[5]) + strlen(de->d_name) + 2);
            sprintf(p, "%s/%s", files[5], de->d_name);
            if (de->d_name[0] != '.' && file_exists(p))
                add_item(&e, ITEM_IMAGE, de->d_name, p);
            free(p);
        }
        if (d)
            closedir(d);
    }
    r = ecm_save(path, &e);
    ecm_free(&e);
    return r;
}

/* 1 = the container reads whole and its keyframes lie within the duration. */
int ecm_verify(const char *path)
{
    ecm e;

    if (ecm_load(path, &e, 0))
        return 0;
    ecm_free(&e);
    return 1;
}

/* Keeps what is readable: keyframes beyond the duration go, damaged embedded files are cut off. */
int ecm_fix(const char *src, const char *dst)
{
    ecm e;
    uint32_t i, j;
    int r;

    if (ecm_load(src, &e, 1))
        return -1;
    for (i = j = 0; i < e.nkf; i++)
        if (e.kf[i].pos <= e.duration)
            e.kf[j++] = e.kf[i];
    e.nkf = j;
    r = ecm_save(dst, &e);
    ecm_free(&e);
    return r;
}

int fsa_write(const char *path, uint32_t ms, uint32_t kbps)
{
    unsigned char b[12] = { 'F', 'S', 'A', '1', ms, ms >> 8, ms >> 16, ms >> 24,
                            kbps, kbps >> 8, kbps >> 16, kbps >> 24 };

    return write_file(path, b, 12);
}

/* Appends src's audio, decoded by Debian's ffmpeg to FSA_RATE Hz mono, to the .fsa at path. */
int fsa_add_samples(const char *path, const char *src)
{
    char rate[16], *pcm = malloc(strlen(path) + 8);
    char *argv[] = { "ffmpeg", "-v", "error", "-i", (char *)src, "-vn", "-ac", "1", "-ar", rate, "-f", "s16le", "-", NULL };
    uint32_t n;
    unsigned char *b;
    FILE *f;
    int r = -1;

    snprintf(rate, sizeof(rate), "%d", FSA_RATE);
    sprintf(pcm, "%s.pcm", path);
    run_tool(argv, pcm);
    b = read_file(pcm, &n);
    if (b && (f = fopen(path, "ab"))) {
        r = fwrite(b, 1, n, f) == n ? 0 : -1;
        r = fclose(f) == 0 ? r : -1;
    }
    free(b);
    unlink(pcm);
    free(pcm);
    return r;
}

int fsa_duration(const char *path)
{
    uint32_t n, at = 4, ms = 0;
    unsigned char *b = read_file(path, &n);

    if (b && n >= 12 && memcmp(b, "FSA1", 4) == 0)
        get32(b, n, &at, &ms);
    free(b);
    return ms;
}

/* Runs a program found on PATH, its output into out (or discarded); returns its exit code or -1. */
int run_tool(char *const argv[], const char *out)
{
    pid_t pid = fork();
    int st;

    if (pid < 0)
        return -1;
    if (pid == 0) {
        int fd = open(out ? out : "/dev/null", O_WRONLY | O_CREAT | O_TRUNC, 0666);
        int nul = open("/dev/null", O_RDWR);
        dup2(nul, 0);
        dup2(fd, 1);
        dup2(nul, 2);
        execvp(argv[0], argv);
        _exit(127);
    }
    while (waitpid(pid, &st, 0) < 0)
        if (errno != EINTR)
            return -1;
    return WIFEXITED(st) ? WEXITSTATUS(st) : -1;
}

/* A black video (or silence when w is 0) of ms milliseconds; keyframes: "-force_key_frames" list. */
int make_blank_media(const char *out, int w, int h, uint32_t ms, const char *keyframes)
{
    char color[96], dur[32];
    char *argv[32];
    int n = 0;

    snprintf(dur, sizeof(dur), "%.3f", (ms < 200 ? 200 : ms) / 1000.0);
    snprintf(color, sizeof(color), "color=c=black:s=%dx%d:r=10", w, h);
    argv[n++] = "ffmpeg";
    argv[n++] = "-y";
    if (w > 0) {
        argv[n++] = "-f";
        argv[n++] = "lavfi";
        argv[n++] = "-i";
        argv[n++] = color;
    }
    argv[n++] = "-f";
    argv[n++] = "lavfi";
    argv[n++] = "-i";
    argv[n++] = "anullsrc=r=32000:cl=mono";
    argv[n++] = "-t";
    argv[n++] = dur;
    if (w > 0) {
        argv[n++] = "-pix_fmt";
        argv[n++] = "yuv420p";
        argv[n++] = "-preset";
        argv[n++] = "ultrafast";
    }
    if (keyframes && keyframes[0]) {
        argv[n++] = "-force_key_frames";
        argv[n++] = (char *)keyframes;
    }
    argv[n++] = (char *)out;
    argv[n] = NULL;
    unlink(out);
    run_tool(argv, NULL);
    return file_exists(out) ? 0 : -1;
}

/* Duration of a media file in ms by ffprobe, 0 when unknown. */
uint32_t probe_duration(const char *path)
{
    char tmp[] = "/tmp/probeXXXXXX";
    char *argv[] = { "ffprobe", "-v", "error", "-show_entries", "format=duration", "-of", "csv=p=0",
                     (char *)path, NULL };
    int fd = mkstemp(tmp);
    uint32_t n, ms = 0;
    unsigned char *b;

    if (fd < 0)
        return 0;
    close(fd);
    run_tool(argv, tmp);
    b = read_file(tmp, &n);
    if (b) {
        b[n] = 0;
        ms = (uint32_t)(atof((char *)b) * 1000.0);
    }
    free(b);
    unlink(tmp);
    return ms;
}
