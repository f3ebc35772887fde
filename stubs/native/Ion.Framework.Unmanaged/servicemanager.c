/*
 * Stand-in for the native service manager of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", Ion.Framework's Core/LibWrap.cs and Ion.Common's
 * CertificateNativeMethods): the device's native core (codec, I/O and board services). Here it
 * keeps its life-cycle state; every step succeeds. Like the device's core, once started it boots
 * the local board and then announces it through the native event queue: System/BoardStarted for
 * board 0, new. On the first start the board boots once the host reports its managed services
 * started (ServiceManagerServicesStarted, called by IonAgent after the service manager has
 * started), so they have subscribed however long they took; a later start (a configuration reset,
 * its services still subscribed) announces it BOOT_MS after the start. A core stopped before that
 * announces nothing.
 */
#include <pthread.h>
#include <stdint.h>
#include <unistd.h>
#include "ionstub.h"

#define BOOT_MS 5000

typedef enum { SM_NONE, SM_CREATED, SM_INITIALIZED, SM_STARTED, SM_STOPPED, SM_SHUT_DOWN } SmState;

static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;
static SmState s_state = SM_NONE;
/* Counts the starts, so a board boot announces only the start it belongs to. */
static uintptr_t s_starts;
/* Whether the board of the first start has been announced. */
static uint8_t s_first_announced;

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

/* The local board has booted: the core announces it as the managed subscribers read it,
 * boardId (Int32) and isNew (Boolean). */
static void board_announce(void)
{
    IonVariantWriter names, values;
    ionstub_vl_begin(&names);
    ionstub_vl_add_string8(&names, 0, "boardId");
    ionstub_vl_add_string8(&names, 1, "isNew");
    ionstub_vl_begin(&values);
    ionstub_vl_add_int32(&values, 0, 0);
    ionstub_vl_add_boolean(&values, 1, 1);
    ionstub_event_post("System", "System/BoardStarted", 0, 0, ionstub_vl_end(&names), ionstub_vl_end(&values));
}

/* The local board of a later start boots; once booted, and if the core still runs the same
 * start, the core announces it. */
static void *board_boot(void *start)
{
    usleep(BOOT_MS * 1000);
    pthread_mutex_lock(&s_lock);
    if (s_state == SM_STARTED && s_starts == (uintptr_t)start)
        board_announce();
    pthread_mutex_unlock(&s_lock);
    return NULL;
}

/* [return: I1] bool ServiceManagerStart(): true once initialized; the local board of a later
 * start boots (that of the first start waits for ServiceManagerServicesStarted) */
ION_EXPORT uint8_t ServiceManagerStart(void)
{
    pthread_t boot;
    pthread_attr_t attr;
    uint8_t ok = sm_step(SM_INITIALIZED, SM_STARTED);
    if (ok)
    {
        pthread_mutex_lock(&s_lock);
        if (++s_starts > 1)
        {
            pthread_attr_init(&attr);
            pthread_attr_setdetachstate(&attr, PTHREAD_CREATE_DETACHED);
            pthread_create(&boot, &attr, board_boot, (void *)s_starts);
            pthread_attr_destroy(&attr);
        }
        pthread_mutex_unlock(&s_lock);
    }
    return ok;
}

/* void ServiceManagerServicesStarted(): the host's managed services have registered; while the
 * core runs its first start, its board boots now and is announced once */
ION_EXPORT void ServiceManagerServicesStarted(void)
{
    pthread_mutex_lock(&s_lock);
    if (s_state == SM_STARTED && s_starts == 1 && !s_first_announced)
    {
        s_first_announced = 1;
        board_announce();
    }
    pthread_mutex_unlock(&s_lock);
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
