/*
 * Stand-in for the CAN bus calls of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", Ion.Services.Ports' CanBusWrapper/LibWrap.cs). No CAN controller
 * is wired to this machine: every board and cpu counts 0 buses, and a call naming a bus fails with
 * IonResult ERROR (a wait first lets its timeout pass, as an idle bus would).
 */
#include <time.h>
#include "ionstub.h"

/* Ion.Common's IonError.cs */
#define IONRESULT_OK 0
#define IONRESULT_ERROR 1

static int s_instance;

/* IntPtr CanBusCreateInstance() */
ION_EXPORT void *CanBusCreateInstance(void)
{
    return &s_instance;
}

/* void CanBusDeleteInstance(IntPtr instance) */
ION_EXPORT void CanBusDeleteInstance(void *instance)
{
    (void)instance;
}

/* int CanBusGetCount(IntPtr, BoardInfoBoard, BoardInfoCpu) */
ION_EXPORT int32_t CanBusGetCount(void *instance, int32_t board, int32_t cpu)
{
    (void)instance;
    (void)board;
    (void)cpu;
    return 0;
}

/* IonResult CanBusConfigure(IntPtr, BoardInfoBoard, BoardInfoCpu, int BusId, IntPtr pVariantList, ref IntPtr ppResult) */
ION_EXPORT int32_t CanBusConfigure(void *instance, int32_t board, int32_t cpu, int32_t busId, void *pVariantList, void **ppResult)
{
    (void)instance;
    (void)board;
    (void)cpu;
    (void)busId;
    (void)pVariantList;
    *ppResult = NULL;
    return IONRESULT_ERROR;
}

/* IonResult CanBusGetCaracteristics(IntPtr, BoardInfoBoard, BoardInfoCpu, int BusId, ref IntPtr ppResult) */
ION_EXPORT int32_t CanBusGetCaracteristics(void *instance, int32_t board, int32_t cpu, int32_t busId, void **ppResult)
{
    (void)instance;
    (void)board;
    (void)cpu;
    (void)busId;
    *ppResult = NULL;
    return IONRESULT_ERROR;
}

/* IonResult SendMessages(IntPtr, BoardInfoBoard, BoardInfoCpu, int BusId, IntPtr pVariantList) */
ION_EXPORT int32_t SendMessages(void *instance, int32_t board, int32_t cpu, int32_t busId, void *pVariantList)
{
    (void)instance;
    (void)board;
    (void)cpu;
    (void)busId;
    (void)pVariantList;
    return IONRESULT_ERROR;
}

/* IonResult WaitForMessage(IntPtr, BoardInfoBoard, BoardInfoCpu, int BusId, int Timeout, ref IntPtr ppResult) */
ION_EXPORT int32_t WaitForMessage(void *instance, int32_t board, int32_t cpu, int32_t busId, int32_t timeout, void **ppResult)
{
    struct timespec wait;
    (void)instance;
    (void)board;
    (void)cpu;
    (void)busId;
    *ppResult = NULL;
    if (timeout > 0)
    {
        wait.tv_sec = timeout / 1000;
        wait.tv_nsec = (long)(timeout % 1000) * 1000000L;
        nanosleep(&wait, NULL);
    }
    return IONRESULT_ERROR;
}
