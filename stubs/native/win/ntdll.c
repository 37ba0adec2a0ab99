/* Stands in for ntdll.dll: RtlGetVersion, reporting Windows 10.0. */
#include "win.h"

typedef struct {
    DWORD dwOSVersionInfoSize;
    DWORD dwMajorVersion;
    DWORD dwMinorVersion;
    DWORD dwBuildNumber;
    DWORD dwPlatformId;
    WCHAR szCSDVersion[128];
} OSVERSIONINFOW;

int RtlGetVersion(OSVERSIONINFOW *vi)
{
    vi->dwMajorVersion = WIN_MAJOR;
    vi->dwMinorVersion = WIN_MINOR;
    vi->dwBuildNumber = WIN_BUILD;
    vi->dwPlatformId = 2; /* VER_PLATFORM_WIN32_NT */
    vi->szCSDVersion[0] = 0;
    return 0; /* STATUS_SUCCESS */
}
