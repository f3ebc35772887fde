/*
 * Stand-in for the network interface queries of Ion.Unmanaged (DllImport "Ion.Unmanaged.dll",
 * Ion.Framework's Helpers/LinuxHelper.cs, used by Ion.Services.Core's IonNetInterfaceLinux and
 * IonNetInterfaceLinuxSystemd): the state and the counters of a network interface of this machine,
 * read from getifaddrs and /sys/class/net/<dev>. The setting ION_STUB_NIC_<dev> (for example
 * ION_STUB_NIC_eth0=lo) names the interface of this machine that stands for the device's <dev>;
 * without it, the one of that name.
 */
#define _GNU_SOURCE
#include <arpa/inet.h>
#include <ifaddrs.h>
#include <net/if.h>
#include <netinet/in.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "ionstub.h"

static const char *own_interface(const char *deviceName)
{
    char setting[64];
    const char *own;
    snprintf(setting, sizeof(setting), "ION_STUB_NIC_%s", deviceName);
    own = getenv(setting);
    return own != NULL && own[0] != '\0' ? own : deviceName;
}

/* void IonGetNicInfo(string deviceName, out IntPtr valueList): enabled, connected, IPv4 address,
 * netmask (by position), or no list when the interface does not exist. */
ION_EXPORT void IonGetNicInfo(const char *deviceName, void **valueList)
{
    struct ifaddrs *list, *it;
    char address[INET_ADDRSTRLEN] = "", netmask[INET_ADDRSTRLEN] = "";
    unsigned int flags = 0;
    int found = 0;
    IonVariantWriter w;
    *valueList = NULL;
    if (deviceName == NULL || getifaddrs(&list) != 0)
        return;
    deviceName = own_interface(deviceName);
    for (it = list; it != NULL; it = it->ifa_next)
    {
        if (strcmp(it->ifa_name, deviceName) != 0)
            continue;
        found = 1;
        flags = it->ifa_flags;
        if (it->ifa_addr != NULL && it->ifa_addr->sa_family == AF_INET && address[0] == '\0')
        {
            inet_ntop(AF_INET, &((struct sockaddr_in *)it->ifa_addr)->sin_addr, address, sizeof(address));
            if (it->ifa_netmask != NULL)
                inet_ntop(AF_INET, &((struct sockaddr_in *)it->ifa_netmask)->sin_addr, netmask, sizeof(netmask));
        }
    }
    freeifaddrs(list);
    if (!found)
        return;
    ionstub_vl_begin(&w);
    ionstub_vl_add_boolean(&w, 0, (flags & IFF_UP) != 0);
    ionstub_vl_add_boolean(&w, 1, (flags & IFF_RUNNING) != 0);
    ionstub_vl_add_string8(&w, 2, address);
    ionstub_vl_add_string8(&w, 3, netmask);
    *valueList = ionstub_vl_end(&w);
}

static int64_t read_counter(const char *deviceName, const char *name)
{
    char path[256];
    long long value = 0;
    FILE *f;
    snprintf(path, sizeof(path), "/sys/class/net/%s/%s", own_interface(deviceName), name);
    f = fopen(path, "r");
    if (f == NULL)
        return 0;
    if (fscanf(f, "%lld", &value) != 1)
        value = 0;
    fclose(f);
    return value;
}

/* void IonGetNicStats(string deviceName, ref IntPtr valueList): the counters in the EthNicStats
 * order (rx octets, unicast, non-unicast, discards, errors, unknown protocol, then the same for
 * tx with the queue length last). */
ION_EXPORT void IonGetNicStats(const char *deviceName, void **valueList)
{
    IonVariantWriter w;
    int64_t rxPackets, rxMulticast;
    if (deviceName == NULL)
    {
        *valueList = NULL;
        return;
    }
    rxPackets = read_counter(deviceName, "statistics/rx_packets");
    rxMulticast = read_counter(deviceName, "statistics/multicast");
    ionstub_vl_begin(&w);
    ionstub_vl_add_int64(&w, 0, read_counter(deviceName, "statistics/rx_bytes"));
    ionstub_vl_add_int64(&w, 1, rxPackets - rxMulticast);
    ionstub_vl_add_int64(&w, 2, rxMulticast);
    ionstub_vl_add_int64(&w, 3, read_counter(deviceName, "statistics/rx_dropped"));
    ionstub_vl_add_int64(&w, 4, read_counter(deviceName, "statistics/rx_errors"));
    ionstub_vl_add_int64(&w, 5, 0);
    ionstub_vl_add_int64(&w, 6, read_counter(deviceName, "statistics/tx_bytes"));
    ionstub_vl_add_int64(&w, 7, read_counter(deviceName, "statistics/tx_packets"));
    ionstub_vl_add_int64(&w, 8, 0);
    ionstub_vl_add_int64(&w, 9, read_counter(deviceName, "statistics/tx_dropped"));
    ionstub_vl_add_int64(&w, 10, read_counter(deviceName, "statistics/tx_errors"));
    ionstub_vl_add_int64(&w, 11, read_counter(deviceName, "tx_queue_len"));
    *valueList = ionstub_vl_end(&w);
}
