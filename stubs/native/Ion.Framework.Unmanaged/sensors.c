/*
 * Stand-in for the sensor calls of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", Ion.Framework's Core/SensoryDeviceManager.cs): accelerometer,
 * gyroscope, GPS and the other sensors of a body camera. This machine has none: every query fails
 * with no list, and the wait for the next sensor event times out after a second, as the device's
 * call blocks until an event comes.
 */
#include <unistd.h>
#include "ionstub.h"

#define IONRESULT_FAILED 1

/* IonResult GetSensorTypes(ref IntPtr), GetEventSensorTypes(ref IntPtr) */
ION_EXPORT int32_t GetSensorTypes(void **ppSensorList) { *ppSensorList = NULL; return IONRESULT_FAILED; }
ION_EXPORT int32_t GetEventSensorTypes(void **ppSensorList) { *ppSensorList = NULL; return IONRESULT_FAILED; }

/* IonResult GetSensorData(SensorType, ref IntPtr), GetSensorCalibration(SensorType, ref IntPtr) */
ION_EXPORT int32_t GetSensorData(int32_t sensor, void **ppDataList) { (void)sensor; *ppDataList = NULL; return IONRESULT_FAILED; }
ION_EXPORT int32_t GetSensorCalibration(int32_t sensor, void **ppList) { (void)sensor; *ppList = NULL; return IONRESULT_FAILED; }

/* IonResult SetSensorCalibration(SensorType, IntPtr) */
ION_EXPORT int32_t SetSensorCalibration(int32_t sensor, void *pList) { (void)sensor; (void)pList; return IONRESULT_FAILED; }

/* IonResult GetSensorEventData(ref IntPtr): waits for the next sensor event; none comes. */
ION_EXPORT int32_t GetSensorEventData(void **ppDataList)
{
    *ppDataList = NULL;
    sleep(1);
    return IONRESULT_FAILED;
}

/* Write filter (Ion.Framework's Helpers/IonIO.cs): the file system here is written directly,
 * no overlay.
 * [I1] bool WFIsEnabled(), WFIsUWF(); int WFGetCriticalThreshold(), WFGetOverlaySize(),
 * WFGetCacheSize() */
ION_EXPORT uint8_t WFIsEnabled(void) { return 0; }
ION_EXPORT uint8_t WFIsUWF(void) { return 0; }
ION_EXPORT int32_t WFGetCriticalThreshold(void) { return 0; }
ION_EXPORT int32_t WFGetOverlaySize(void) { return 0; }
ION_EXPORT int32_t WFGetCacheSize(void) { return 0; }
