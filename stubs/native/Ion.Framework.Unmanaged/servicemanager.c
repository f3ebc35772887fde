/*
 * Stand-in for the native service manager of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", 009 Core/LibWrap.cs and 007 CertificateNativeMethods): the
 * device's native core (codec, I/O and board services). Here it keeps its life-cycle state
 * only; every step succeeds.
 */
#include <pthread.h>
#include "ionstub.h"

typedef enum { SM_NONE, SM_CREATED, SM_INITIALIZED, SM_STARTED, SM_STOPPED, SM_SHUT_DOWN } SmState;

static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;
static SmState s_state = SM_NONE;

static uint8_t sm_step(SmState from, SmState to)
{
    uint8_t ok;
    pthread_mutex_lock(&s_lock);
    ok = (from == SM_NONE || s_state == from) ? 1 : 0;
    if (ok)
        s_state = to;
    pthread_mutex_unlock(&s_lock);
    return ok;
}

/* void ServiceManagerCreateInstance(uint isEmulator, uint serverMode) */
ION_EXPORT void ServiceManagerCreateInstance(uint32_t isEmulator, uint32_t serverMode)
{
    (void)isEmulator;
    (void)serverMode;
    sm_step(SM_NONE, SM_CREATED);
}

/* [return: I1] bool ServiceManagerInitialize(): true once created */
ION_EXPORT uint8_t ServiceManagerInitialize(void)
{
    return sm_step(SM_CREATED, SM_INITIALIZED);
}

/* [return: I1] bool ServiceManagerStart(): true once initialized */
ION_EXPORT uint8_t ServiceManagerStart(void)
{
    return sm_step(SM_INITIALIZED, SM_STARTED);
}

/* void ServiceManagerStop() */
ION_EXPORT void ServiceManagerStop(void)
{
    sm_step(SM_STARTED, SM_STOPPED);
}

/* void ServiceManagerShutdown() */
ION_EXPORT void ServiceManagerShutdown(void)
{
    sm_step(SM_STOPPED, SM_SHUT_DOWN);
}

/* void ServiceManagerDeleteInstance() */
ION_EXPORT void ServiceManagerDeleteInstance(void)
{
    pthread_mutex_lock(&s_lock);
    s_state = SM_NONE;
    pthread_mutex_unlock(&s_lock);
}

/* void ServiceManagerLogCritical(string errorString) */
ION_EXPORT void ServiceManagerLogCritical(const char *errorString)
{
    ionstub_note("critical: %s", errorString != NULL ? errorString : "");
}
