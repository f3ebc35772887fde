/*
 * Stand-in for the board calls of Ion.Services.Core into Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll"): LEDs (LedManager.cs), temperature and thermal shutdown
 * (SystemService.TemperatureAndConditions.cs), the encoder statistics of the command console (CommandConsole.cs), the
 * local time (IonSystemUtilsLibWrap.cs) and the slave-board firmware updater
 * (Ion/FirmwareUpdate/SlaveFwUpdateLibWrap.cs). This machine has no LED, one temperature (the
 * first thermal zone of /sys, else 40 degrees) and no slave board; its clock is not set.
 */
#include <stdio.h>
#include <stdlib.h>
#include "ionstub.h"

static int s_instance;

/* IntPtr LedManagerCreateInstance(); void LedManagerDeleteInstance(IntPtr) */
ION_EXPORT void *LedManagerCreateInstance(void) { return &s_instance; }
ION_EXPORT void LedManagerDeleteInstance(void *instance) { (void)instance; }

/* int LedManagerSetLedPattern(IntPtr, LedId, LedPattern), LedManagerSetLedIntensity(IntPtr, LedId, uint) */
ION_EXPORT int32_t LedManagerSetLedPattern(void *instance, int32_t led, int32_t pattern) { (void)instance; (void)led; (void)pattern; return 0; }
ION_EXPORT int32_t LedManagerSetLedIntensity(void *instance, int32_t led, uint32_t intensity) { (void)instance; (void)led; (void)intensity; return 0; }

/* IntPtr TemperatureManagerCreateInstance(), ThermalShutdownManagerCreateInstance(); the Delete pair */
ION_EXPORT void *TemperatureManagerCreateInstance(void) { return &s_instance; }
ION_EXPORT void TemperatureManagerDeleteInstance(void *instance) { (void)instance; }
ION_EXPORT void *ThermalShutdownManagerCreateInstance(void) { return &s_instance; }
ION_EXPORT void ThermalShutdownManagerDeleteInstance(void *instance) { (void)instance; }

/* int TemperatureManagerGetTemperature(IntPtr, ref int): degrees Celsius */
ION_EXPORT int32_t TemperatureManagerGetTemperature(void *instance, int32_t *temperature)
{
    FILE *f = fopen("/sys/class/thermal/thermal_zone0/temp", "r");
    long milli = 40000;
    (void)instance;
    if (f != NULL)
    {
        if (fscanf(f, "%ld", &milli) != 1)
            milli = 40000;
        fclose(f);
    }
    *temperature = (int32_t)(milli / 1000);
    return 0;
}

/* int TemperatureManagerGetTemperatureForSensor(IntPtr, ref int, string sensorID): the one temperature */
ION_EXPORT int32_t TemperatureManagerGetTemperatureForSensor(void *instance, int32_t *temperature, const char *sensorID)
{
    (void)sensorID;
    return TemperatureManagerGetTemperature(instance, temperature);
}

/* int TemperatureManagerGetTemperatureSensors(IntPtr, out IntPtr): no hardware sensor list */
ION_EXPORT int32_t TemperatureManagerGetTemperatureSensors(void *instance, void **sensorsList) { (void)instance; *sensorsList = NULL; return 0; }

/* int TemperatureManagerGetDefaultTemperatureSensors(IntPtr, ref BoardInfoString): none */
ION_EXPORT int32_t TemperatureManagerGetDefaultTemperatureSensors(void *instance, void *sensorID) { (void)instance; (void)sensorID; return 1; }

/* int TemperatureManagerSetShutdownTemperature/SetRecoveryTemperature(IntPtr, int): thresholds of the
 * board's thermal shutdown, which this machine does not have */
ION_EXPORT int32_t TemperatureManagerSetShutdownTemperature(void *instance, int32_t temperature) { (void)instance; (void)temperature; return 0; }
ION_EXPORT int32_t TemperatureManagerSetRecoveryTemperature(void *instance, int32_t temperature) { (void)instance; (void)temperature; return 0; }

/* void DumpStats(uint req), ToggleEncStat(): encoder statistics; there is no encoder */
ION_EXPORT void DumpStats(uint32_t req) { ionstub_note("encoder statistics %u requested; there is no encoder", req); }
ION_EXPORT void ToggleEncStat(void) { ionstub_note("encoder statistics toggled; there is no encoder"); }

/* [I1] bool IonSystemUtilsSetLocalTime(string value) */
ION_EXPORT uint8_t IonSystemUtilsSetLocalTime(const char *value)
{
    ionstub_note("local time %s requested; the clock of this machine is not set", value != NULL ? value : "");
    return 1;
}

/* Slave-board firmware updater: IntPtr UnmanagedFwUpdateUtilInit() (no slave board: no updater),
 * Shutdown, WaitForMessage (no message), InitStorage/SendFile/DoUpdate (failure). */
ION_EXPORT void *UnmanagedFwUpdateUtilInit(void) { return NULL; }
ION_EXPORT void UnmanagedFwUpdateUtilShutdown(void *inst) { (void)inst; }
ION_EXPORT void *UnmanagedFwUpdateUtilWaitForMessage(void *inst) { (void)inst; return NULL; }
ION_EXPORT int32_t UnmanagedFwUpdateUtilInitStorage(void *inst, int32_t board, int32_t cpu) { (void)inst; (void)board; (void)cpu; return -1; }
ION_EXPORT int32_t UnmanagedFwUpdateUtilSendFile(void *inst, int32_t board, int32_t cpu, const char *file, void *data, uint32_t size)
{
    (void)inst; (void)board; (void)cpu; (void)file; (void)data; (void)size;
    return -1;
}
ION_EXPORT int32_t UnmanagedFwUpdateUtilDoUpdate(void *inst, int32_t board, int32_t cpu) { (void)inst; (void)board; (void)cpu; return -1; }
