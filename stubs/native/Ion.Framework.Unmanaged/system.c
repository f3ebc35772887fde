/*
 * Stand-in for the system calls of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", Ion.Framework's Core/SystemReboot.cs and
 * IonFrameworkUnmanagedInternal.cs): board reboot and hardware watchdog, and the task (thread)
 * list. The stand-in does not reboot this machine: it notes the request on stderr. Tasks are the
 * threads of this process (/proc/self/task).
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/syscall.h>
#include <unistd.h>
#include "ionstub.h"

/* void SystemRebootBoard(uint shutdown, uint rebootInfo) */
ION_EXPORT void SystemRebootBoard(uint32_t shutdown, uint32_t rebootInfo)
{
    ionstub_note("board %s requested (reboot info %u); this machine is left running",
                 shutdown ? "shutdown" : "reboot", rebootInfo);
}

/* void SystemWatchdogForceReboot(uint force) */
ION_EXPORT void SystemWatchdogForceReboot(uint32_t force)
{
    ionstub_note("hardware watchdog reboot %s; there is no hardware watchdog here",
                 force ? "forced" : "released");
}

/* int GetTaskList(uint* pList, int MaxSize): the ids of this process's threads */
ION_EXPORT int32_t GetTaskList(uint32_t *pList, int32_t MaxSize)
{
    DIR *dir = opendir("/proc/self/task");
    struct dirent *entry;
    int32_t count = 0;
    if (dir == NULL)
        return 0;
    while (count < MaxSize && (entry = readdir(dir)) != NULL)
    {
        if (entry->d_name[0] >= '0' && entry->d_name[0] <= '9')
            pList[count++] = (uint32_t)strtoul(entry->d_name, NULL, 10);
    }
    closedir(dir);
    return count;
}

/* uint GetCurrentThreadTaskId() */
ION_EXPORT uint32_t GetCurrentThreadTaskId(void)
{
    return (uint32_t)syscall(SYS_gettid);
}

/* void GetThreadNameByTaskId(uint TaskId, out IntPtr Name): an ANSI string owned by the library,
 * valid until the calling thread asks again. */
ION_EXPORT void GetThreadNameByTaskId(uint32_t TaskId, char **Name)
{
    static __thread char name[64];
    char path[64];
    FILE *f;
    name[0] = '\0';
    snprintf(path, sizeof(path), "/proc/self/task/%u/comm", TaskId);
    f = fopen(path, "r");
    if (f != NULL)
    {
        if (fgets(name, sizeof(name), f) != NULL)
            name[strcspn(name, "\n")] = '\0';
        fclose(f);
    }
    *Name = name;
}

/* bool UpdateInternetConnectionStateWindows(string interfaceGuid): Windows only; nothing to
 * update here. */
ION_EXPORT int32_t UpdateInternetConnectionStateWindows(const char *interfaceGuid)
{
    (void)interfaceGuid;
    return 0;
}
