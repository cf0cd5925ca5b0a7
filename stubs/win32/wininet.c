/*
 * Stand-in for wininet.dll InternetGetConnectedState as Galnelin.Executables.Win32 calls it.
 * Mono loads libwininet.so for wininet.dll. Connected means some interface other than loopback
 * is up; the flags then say LAN (INTERNET_CONNECTION_LAN).
 */
#include <ifaddrs.h>
#include <net/if.h>

int InternetGetConnectedState(int *lpSFlags, int dwReserved)
{
	struct ifaddrs *list, *a;
	int connected = 0;

	if (getifaddrs(&list) == 0)
	{
		for (a = list; a; a = a->ifa_next)
			if ((a->ifa_flags & IFF_UP) && !(a->ifa_flags & IFF_LOOPBACK)) connected = 1;
		freeifaddrs(list);
	}

	*lpSFlags = connected ? 0x02 : 0;
	return connected;
}
