/*
 * Stand-in for the CPU manager calls of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", Ion.Services.Core's CpuManager.cs): the board's micro-controller
 * (automatic boot, boot and shutdown delays, watchdog, docking, add-on boards) and the diagnostics
 * of its CPUs. This machine has a single CPU and no micro-controller: the settings are kept in
 * memory, the diagnostics have no list, reboots are noted on stderr and this machine is left
 * running. Plain bool is a 4-byte Win32 BOOL here.
 */
#include <pthread.h>
#include "ionstub.h"

static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;
static int32_t s_automaticBoot;
static uint8_t s_delayedBootTime;
static int32_t s_delayedShutdownTime;

typedef struct { int32_t BoardId; int32_t CpuId; } CpuId;

/* bool CpuManagerRpcReboot(BoardInfoBoard, BoardInfoCpu, uint rebootInfo) */
ION_EXPORT int32_t CpuManagerRpcReboot(int32_t board, int32_t cpu, uint32_t rebootInfo)
{
    ionstub_note("reboot of board %d cpu %d requested (reboot info %u); this machine is left running", board, cpu, rebootInfo);
    return 1;
}

/* void CpuManagerRebootMicroC() */
ION_EXPORT void CpuManagerRebootMicroC(void) { ionstub_note("micro-controller reboot requested; there is none here"); }

/* void CpuManagerUpdateRtc(): the clock of this machine is its own. */
ION_EXPORT void CpuManagerUpdateRtc(void) { }

/* bool CpuManagerGetDiagnostics/GetCpuMemInfo/GetCpuLoad(BoardInfoBoard, BoardInfoCpu, ref IntPtr):
 * answered, with no list. */
ION_EXPORT int32_t CpuManagerGetDiagnostics(int32_t board, int32_t cpu, void **list) { (void)board; (void)cpu; *list = NULL; return 1; }
ION_EXPORT int32_t CpuManagerGetCpuMemInfo(int32_t board, int32_t cpu, void **list) { (void)board; (void)cpu; *list = NULL; return 1; }
ION_EXPORT int32_t CpuManagerGetCpuLoad(int32_t board, int32_t cpu, void **list) { (void)board; (void)cpu; *list = NULL; return 1; }

/* bool CpuManagerConfigureAddon/GetAddonStatus(BoardInfoBoard, BoardInfoCpu, IntPtr in, ref IntPtr out) */
ION_EXPORT int32_t CpuManagerConfigureAddon(int32_t board, int32_t cpu, void *in, void **out) { (void)board; (void)cpu; (void)in; *out = NULL; return 1; }
ION_EXPORT int32_t CpuManagerGetAddonStatus(int32_t board, int32_t cpu, void *in, void **out) { (void)board; (void)cpu; (void)in; *out = NULL; return 1; }

/* bool CpuManagerIsCpuAlive(BoardInfoBoard, BoardInfoCpu) */
ION_EXPORT int32_t CpuManagerIsCpuAlive(int32_t board, int32_t cpu) { (void)board; (void)cpu; return 1; }

/* void CpuManagerSetHardwareWatchdog(bool), CpuManagerStopWatchdogRefresh(): no hardware watchdog here */
ION_EXPORT void CpuManagerSetHardwareWatchdog(int32_t enable) { (void)enable; }
ION_EXPORT void CpuManagerStopWatchdogRefresh(void) { }

/* bool CpuManagerSendBootLoader(BoardInfoBoardCpuInfo, IntPtr data, uint size): no such CPU */
ION_EXPORT int32_t CpuManagerSendBootLoader(CpuId dest, void *data, uint32_t size) { (void)dest; (void)data; (void)size; return 0; }

/* byte CpuManagerGetCpldVersion() */
ION_EXPORT uint8_t CpuManagerGetCpldVersion(void) { return 0; }

/* bool CpuManagerGetAutomaticBoot() / void CpuManagerSetAutomaticBoot(bool) */
ION_EXPORT int32_t CpuManagerGetAutomaticBoot(void) { int32_t v; pthread_mutex_lock(&s_lock); v = s_automaticBoot; pthread_mutex_unlock(&s_lock); return v; }
ION_EXPORT void CpuManagerSetAutomaticBoot(int32_t active) { pthread_mutex_lock(&s_lock); s_automaticBoot = active != 0; pthread_mutex_unlock(&s_lock); }

/* byte CpuManagerGetDelayedBootTime() / void CpuManagerSetDelayedBootTime(byte) */
ION_EXPORT uint8_t CpuManagerGetDelayedBootTime(void) { uint8_t v; pthread_mutex_lock(&s_lock); v = s_delayedBootTime; pthread_mutex_unlock(&s_lock); return v; }
ION_EXPORT void CpuManagerSetDelayedBootTime(uint8_t delay) { pthread_mutex_lock(&s_lock); s_delayedBootTime = delay; pthread_mutex_unlock(&s_lock); }

/* int CpuManagerGetDelayedShutdownTime() / void CpuManagerSetDelayedShutdownTime(int) */
ION_EXPORT int32_t CpuManagerGetDelayedShutdownTime(void) { int32_t v; pthread_mutex_lock(&s_lock); v = s_delayedShutdownTime; pthread_mutex_unlock(&s_lock); return v; }
ION_EXPORT void CpuManagerSetDelayedShutdownTime(int32_t delay) { pthread_mutex_lock(&s_lock); s_delayedShutdownTime = delay; pthread_mutex_unlock(&s_lock); }

/* bool CpuManagerCheckDockingState(), CpuManagerCheckHwReset(); void CpuManagerSetDockingMode(int):
 * no docking station, no hardware reset */
ION_EXPORT int32_t CpuManagerCheckDockingState(void) { return 0; }
ION_EXPORT int32_t CpuManagerCheckHwReset(void) { return 0; }
ION_EXPORT void CpuManagerSetDockingMode(int32_t mode) { (void)mode; }
