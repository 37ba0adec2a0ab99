/* Stands in for sensapi.dll: IsNetworkAlive, true when a non-loopback interface is up. */
#include <errno.h>
#include <ifaddrs.h>
#include <net/if.h>
#include "win.h"

BOOL IsNetworkAlive(DWORD *flags)
{
    struct ifaddrs *list, *i;
    BOOL alive = FALSE;

    *flags = 0;
    if (getifaddrs(&list) == 0) {
        for (i = list; i; i = i->ifa_next)
            if ((i->ifa_flags & IFF_UP) && (i->ifa_flags & IFF_RUNNING) && !(i->ifa_flags & IFF_LOOPBACK))
                alive = TRUE;
        freeifaddrs(list);
    }
    if (alive)
        *flags = 1; /* NETWORK_ALIVE_LAN */
    errno = 0; /* no error: not connected */
    return alive;
}
