/* Stands in for kernel32.dll: version (10.0, from libntdll), disk space (statvfs), ticks, the thread id, power
   requests, and real child processes: CreateProcess starts the Windows-style command line (an .exe assembly under
   mono), GetExitCodeProcess watches it, TerminateProcess kills it. A process handle is the child's pid. */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <signal.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <sys/statvfs.h>
#include <sys/wait.h>
#include <time.h>
#include <unistd.h>
#include "win.h"

#define STILL_ACTIVE 259

typedef struct {
    DWORD dwOSVersionInfoSize, dwMajorVersion, dwMinorVersion, dwBuildNumber, dwPlatformId;
    WCHAR szCSDVersion[128];
    unsigned short wServicePackMajor, wServicePackMinor, wSuiteMask;
    unsigned char wProductType, wReserved;
} OSVERSIONINFOEXW;

typedef struct {
    HANDLE hProcess, hThread;
    DWORD dwProcessId, dwThreadId;
} PROCESS_INFORMATION;

int RtlGetVersion(OSVERSIONINFOEXW *vi); /* libntdll */

/* ---- version ---- */

BOOL GetVersionExW(OSVERSIONINFOEXW *vi)
{
    RtlGetVersion(vi);
    return TRUE;
}

/* Three condition bits per type, in the order of the VER_* type bits. */
unsigned long long VerSetConditionMask(unsigned long long mask, DWORD type, unsigned char cond)
{
    int i;
    for (i = 7; i >= 0; i--)
        if (type & (1u << i))
            return mask | (unsigned long long)(cond & 7) << (i * 3);
    return mask;
}

static int test(long long cur, long long want, int cond)
{
    switch (cond) {
    case 1: return cur == want; /* VER_EQUAL */
    case 2: return cur > want;  /* VER_GREATER */
    case 3: return cur >= want; /* VER_GREATER_EQUAL */
    case 4: return cur < want;  /* VER_LESS */
    case 5: return cur <= want; /* VER_LESS_EQUAL */
    }
    return 0;
}

/* Major, minor and service pack compare as one number under the condition of the highest of them asked for. */
BOOL VerifyVersionInfoW(OSVERSIONINFOEXW *vi, DWORD type, unsigned long long mask)
{
    long long cur = 0, want = 0;
    int cond = 0;

    if (type & 2) { cur = WIN_MAJOR; want = vi->dwMajorVersion; cond = mask >> 3 & 7; }
    cur *= 1000; want *= 1000;
    if (type & 1) { cur += WIN_MINOR; want += vi->dwMinorVersion; if (!cond) cond = mask & 7; }
    cur *= 1000; want *= 1000;
    if (type & 0x20) { want += vi->wServicePackMajor; if (!cond) cond = mask >> 15 & 7; }
    cur *= 1000; want *= 1000;
    if (type & 0x10) { want += vi->wServicePackMinor; if (!cond) cond = mask >> 12 & 7; }
    if (cond && !test(cur, want, cond))
        return FALSE;
    if ((type & 4) && !test(WIN_BUILD, vi->dwBuildNumber, mask >> 6 & 7))
        return FALSE;
    if ((type & 8) && !test(2, vi->dwPlatformId, mask >> 9 & 7))
        return FALSE;
    return TRUE;
}

/* ---- disk, ticks, power ---- */

/* A Windows path: backslashes become slashes and a drive letter ("C:\...") the root. */
static void unix_path(char *p)
{
    char *c;
    for (c = p; *c; c++)
        if (*c == '\\')
            *c = '/';
    if (((p[0] | 0x20) >= 'a' && (p[0] | 0x20) <= 'z') && p[1] == ':' && (p[2] == '/' || !p[2])) {
        memmove(p, p + 2, strlen(p + 2) + 1);
        if (!p[0])
            strcpy(p, "/");
    }
}

BOOL GetDiskFreeSpaceExW(const WCHAR *dir, unsigned long long *avail, unsigned long long *total,
                         unsigned long long *free_)
{
    struct statvfs st;
    char *path = w2u(dir ? dir : (const WCHAR *)u".");
    int r;

    unix_path(path);
    r = statvfs(path, &st);
    free(path);
    if (r != 0) {
        errno = 3; /* ERROR_PATH_NOT_FOUND */
        return FALSE;
    }
    if (avail)
        *avail = (unsigned long long)st.f_bavail * st.f_frsize;
    if (total)
        *total = (unsigned long long)st.f_blocks * st.f_frsize;
    if (free_)
        *free_ = (unsigned long long)st.f_bfree * st.f_frsize;
    return TRUE;
}

DWORD SetThreadExecutionState(DWORD flags)
{
    return flags;
}

DWORD GetTickCount(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_BOOTTIME, &ts);
    return (DWORD)(ts.tv_sec * 1000ULL + ts.tv_nsec / 1000000);
}

HANDLE LoadLibrary(const char *name)
{
    return (HANDLE)0x10000000;
}

DWORD GetCurrentThreadId(void)
{
    return (DWORD)gettid();
}

/* ---- processes ---- */

struct child { pid_t pid; int done; DWORD code; struct child *next; };
static struct child *g_children;
static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;

static struct child *find_child(HANDLE h)
{
    struct child *c;
    for (c = g_children; c; c = c->next)
        if (c->pid == (pid_t)(intptr_t)h)
            return c;
    return NULL;
}

/* Splits a command line the way Windows programs do: the program name runs to its closing quote or to a blank;
   in arguments, 2n backslashes before a quote give n and the quote toggles quoting, 2n+1 give n and a quote. */
static char **split_cmdline(const char *s, int *argc)
{
    char **argv = calloc(strlen(s) / 2 + 2, sizeof(char *));
    char *buf = malloc(strlen(s) + 1), *o;
    int n = 0;

    while (*s == ' ' || *s == '\t')
        s++;
    if (*s) {
        o = buf;
        argv[n++] = o;
        if (*s == '"') {
            for (s++; *s && *s != '"'; )
                *o++ = *s++;
            if (*s)
                s++;
        } else {
            while (*s && *s != ' ' && *s != '\t')
                *o++ = *s++;
        }
        *o++ = 0;
        for (;;) {
            int quoted = 0;
            while (*s == ' ' || *s == '\t')
                s++;
            if (!*s)
                break;
            argv[n++] = o;
            while (*s && (quoted || (*s != ' ' && *s != '\t'))) {
                if (*s == '\\') {
                    int k = 0, i;
                    while (*s == '\\') { k++; s++; }
                    if (*s == '"') {
                        for (i = 0; i < k / 2; i++)
                            *o++ = '\\';
                        if (k % 2)
                            *o++ = *s++;
                    } else {
                        for (i = 0; i < k; i++)
                            *o++ = '\\';
                    }
                } else if (*s == '"') {
                    if (quoted && s[1] == '"') {
                        *o++ = '"';
                        s++;
                    } else {
                        quoted = !quoted;
                    }
                    s++;
                } else {
                    *o++ = *s++;
                }
            }
            *o++ = 0;
        }
    }
    argv[n] = NULL;
    *argc = n;
    if (!n)
        free(buf);
    return argv;
}

/* A .NET assembly (an "MZ" file) runs under mono; a .exe that is no file here runs the Linux program of the same
   name without ".exe" (ffmpeg.exe -> ffmpeg). */
static int is_assembly(const char *path)
{
    char mz[2] = { 0 };
    int fd = open(path, O_RDONLY);
    if (fd < 0)
        return 0;
    if (read(fd, mz, 2) != 2)
        mz[0] = 0;
    close(fd);
    return mz[0] == 'M' && mz[1] == 'Z';
}

BOOL CreateProcessW(const WCHAR *app, WCHAR *cmdline, void *pattr, void *tattr, BOOL inherit, DWORD flags,
                    void *env, const WCHAR *cwd, void *startup, PROCESS_INFORMATION *pi)
{
    char *cmd = cmdline ? w2u(cmdline) : strdup(""), *dir = cwd ? w2u(cwd) : NULL, *prog, *base = NULL, *slash;
    int argc, i, n = 0, fds[2], err = 0;
    char **args = split_cmdline(cmd, &argc), **argv;
    size_t len;
    pid_t pid;
    struct child *c;

    prog = app ? w2u(app) : argc ? strdup(args[0]) : NULL;
    if (!prog) {
        errno = 2; /* ERROR_FILE_NOT_FOUND */
        return FALSE;
    }
    unix_path(prog);
    if (dir) {
        char here[4096];
        unix_path(dir);
        if (prog[0] != '/' && strchr(prog, '/') && getcwd(here, sizeof(here))) { /* from our folder, not the child's */
            char *full = malloc(strlen(here) + strlen(prog) + 2);
            sprintf(full, "%s/%s", here, prog);
            free(prog);
            prog = full;
        }
    }

    argv = calloc(argc + 3, sizeof(char *));
    len = strlen(prog);
    if (len > 4 && !strcasecmp(prog + len - 4, ".exe")) {
        if (is_assembly(prog)) {
            argv[n++] = "mono";
            argv[n++] = prog;
        } else if (access(prog, X_OK) == 0) {
            argv[n++] = prog;
        } else {
            slash = strrchr(prog, '/');
            base = strdup(slash ? slash + 1 : prog);
            base[strlen(base) - 4] = 0;
            argv[n++] = base;
        }
    } else {
        argv[n++] = prog;
    }
    for (i = 1; i < argc; i++) {
        unix_path(args[i]);
        argv[n++] = args[i];
    }
    argv[n] = NULL;

    /* The child reports a failed exec through a pipe that closes on a good one. */
    if (pipe2(fds, O_CLOEXEC) != 0)
        return FALSE;
    pid = fork();
    if (pid == 0) {
        sigset_t none;
        sigemptyset(&none);
        sigprocmask(SIG_SETMASK, &none, NULL);
        signal(SIGPIPE, SIG_DFL);
        close(fds[0]);
        if (dir && chdir(dir) != 0)
            err = errno;
        else {
            execvp(argv[0], argv);
            err = errno;
        }
        if (write(fds[1], &err, sizeof(err)) != sizeof(err))
            _exit(126);
        _exit(127);
    }
    if (pid < 0)
        err = errno;
    close(fds[1]);
    if (pid > 0 && read(fds[0], &err, sizeof(err)) == sizeof(err))
        waitpid(pid, NULL, 0);
    close(fds[0]);

    if (args[0])
        free(args[0]);
    free(args);
    free(cmd);
    free(dir);
    free(base);
    free(argv);
    free(prog);
    if (err) {
        errno = err == ENOENT ? 2 : err == EACCES ? 5 : err; /* ERROR_FILE_NOT_FOUND, ERROR_ACCESS_DENIED */
        return FALSE;
    }

    c = calloc(1, sizeof(*c));
    c->pid = pid;
    pthread_mutex_lock(&g_lock);
    c->next = g_children;
    g_children = c;
    pthread_mutex_unlock(&g_lock);
    pi->hProcess = pi->hThread = (HANDLE)(intptr_t)pid;
    pi->dwProcessId = pi->dwThreadId = pid;
    return TRUE;
}

static void reap(struct child *c, int options)
{
    int status;
    pid_t r;
    if (c->done)
        return;
    r = waitpid(c->pid, &status, options);
    if (r == c->pid) {
        c->done = 1;
        c->code = WIFEXITED(status) ? WEXITSTATUS(status) : 128 + WTERMSIG(status);
    } else if (r < 0 && errno == ECHILD) {
        c->done = 1; /* reaped elsewhere: its code is lost */
    }
}

BOOL GetExitCodeProcess(HANDLE h, DWORD *code)
{
    struct child *c;
    pthread_mutex_lock(&g_lock);
    c = find_child(h);
    if (c) {
        reap(c, WNOHANG);
        *code = c->done ? c->code : STILL_ACTIVE;
    }
    pthread_mutex_unlock(&g_lock);
    if (!c)
        errno = 6; /* ERROR_INVALID_HANDLE */
    return c != NULL;
}

BOOL TerminateProcess(HANDLE h, unsigned int exit_code)
{
    struct child *c;
    BOOL ok = FALSE;
    pthread_mutex_lock(&g_lock);
    c = find_child(h);
    if (c) {
        reap(c, WNOHANG);
        if (!c->done && kill(c->pid, SIGKILL) == 0) {
            reap(c, 0);
            c->code = exit_code;
            ok = TRUE;
        }
    }
    pthread_mutex_unlock(&g_lock);
    if (!ok)
        errno = c ? 5 : 6; /* ERROR_ACCESS_DENIED (already ended), ERROR_INVALID_HANDLE */
    return ok;
}

/* The thread handle is the pid too; a child is forgotten once it has ended and a handle to it is closed. */
BOOL CloseHandle(HANDLE h)
{
    struct child **p, *c;
    pthread_mutex_lock(&g_lock);
    for (p = &g_children; (c = *p); p = &c->next)
        if (c->pid == (pid_t)(intptr_t)h) {
            reap(c, WNOHANG);
            if (c->done) {
                *p = c->next;
                free(c);
            }
            break;
        }
    pthread_mutex_unlock(&g_lock);
    return h != NULL;
}
