/* Stands in for shell32.dll: special folders. */
#include "win.h"

/* Every CSIDL answers one existing folder. */
BOOL SHGetSpecialFolderPathW(HANDLE hwnd, WCHAR *path, int csidl, BOOL create)
{
    a2w("/usr/lib", path, 260);
    return TRUE;
}

/* No known folder (OneDrive and the rest) exists here. */
int SHGetKnownFolderPath(const void *rfid, DWORD flags, HANDLE token, WCHAR **path)
{
    *path = NULL;
    return (int)0x80004005; /* E_FAIL */
}
