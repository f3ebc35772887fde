/*
 * Stand-in for the I2C bus calls of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", Ion.Services.Ports' I2cBusWrapper/LibWrap.cs). No I2C bus is wired
 * to this machine: the capabilities are an empty VariantList (no bus), and a register read or write
 * fails with IonResult ERROR.
 */
#include "ionstub.h"

/* Ion.Common's IonError.cs */
#define IONRESULT_OK 0
#define IONRESULT_ERROR 1

static int s_instance;

/* IntPtr I2cBusGetUnmanagedInstance() */
ION_EXPORT void *I2cBusGetUnmanagedInstance(void)
{
    return &s_instance;
}

/* void I2cBusReleaseUnmanagedInstance(IntPtr instance) */
ION_EXPORT void I2cBusReleaseUnmanagedInstance(void *instance)
{
    (void)instance;
}

/* IonResult I2cBusGetUnmanagedCapabilities(IntPtr, BoardInfoBoard, BoardInfoCpu, ref IntPtr ppResult):
 * the stream is freed by the caller with VariantListReleaseStream */
ION_EXPORT int32_t I2cBusGetUnmanagedCapabilities(void *instance, int32_t board, int32_t cpu, void **ppResult)
{
    IonVariantWriter writer;
    (void)instance;
    (void)board;
    (void)cpu;
    ionstub_vl_begin(&writer);
    *ppResult = ionstub_vl_end(&writer);
    return *ppResult != NULL ? IONRESULT_OK : IONRESULT_ERROR;
}

/* IonResult I2cBusReadRegister(IntPtr, BoardInfoBoard, BoardInfoCpu, int BusId, IntPtr pVariantList, ref IntPtr ppResult) */
ION_EXPORT int32_t I2cBusReadRegister(void *instance, int32_t board, int32_t cpu, int32_t busId, void *pVariantList, void **ppResult)
{
    (void)instance;
    (void)board;
    (void)cpu;
    (void)busId;
    (void)pVariantList;
    *ppResult = NULL;
    return IONRESULT_ERROR;
}

/* IonResult I2cBusWriteRegister(IntPtr, BoardInfoBoard, BoardInfoCpu, int BusId, IntPtr pVariantList) */
ION_EXPORT int32_t I2cBusWriteRegister(void *instance, int32_t board, int32_t cpu, int32_t busId, void *pVariantList)
{
    (void)instance;
    (void)board;
    (void)cpu;
    (void)busId;
    (void)pVariantList;
    return IONRESULT_ERROR;
}
