/*
 * Stand-in for the native event queue of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", Ion.Framework's Core/LibWrap.cs EventManagerGetEvent): the
 * device's native core publishes its events (board, recorder, ...) through it. The events its own
 * stand-ins post (ionstub_event_post: the start of the local board, the recorder's clip reports)
 * come out. A reader waits up to 200 ms for one and is told "no event" otherwise, so the managed
 * reader thread does not spin.
 */
#include <errno.h>
#include <pthread.h>
#include <stdlib.h>
#include <time.h>
#include "ionstub.h"

typedef struct IonEvent
{
    void *name;
    void *argumentNames;
    void *argumentValues;
    struct IonEvent *next;
} IonEvent;

static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t s_posted = PTHREAD_COND_INITIALIZER;
static IonEvent *s_first;
static IonEvent *s_last;

void ionstub_event_post(const char *eventName, const char *topic, int32_t board, int32_t cpu,
                        void *argumentNames, void *argumentValues)
{
    IonVariantWriter w;
    IonEvent *event = calloc(1, sizeof(*event));
    if (event == NULL)
        return;
    /* [0] event name, [1] topic, [2] board id as UInt32 with the cpu id as its identifier */
    ionstub_vl_begin(&w);
    ionstub_vl_add_string8(&w, 0, eventName);
    ionstub_vl_add_string8(&w, 1, topic);
    ionstub_vl_add_uint32(&w, (uint32_t)cpu, (uint32_t)board);
    event->name = ionstub_vl_end(&w);
    event->argumentNames = argumentNames;
    event->argumentValues = argumentValues;
    pthread_mutex_lock(&s_lock);
    if (s_last != NULL)
        s_last->next = event;
    else
        s_first = event;
    s_last = event;
    pthread_cond_signal(&s_posted);
    pthread_mutex_unlock(&s_lock);
}

/* [return: I1] bool EventManagerGetEvent(ref IntPtr name, ref IntPtr opaque, ref IntPtr opaqueList):
 * true hands over the event's name, argument-name and argument-value VariantList streams (the
 * managed side releases them). */
ION_EXPORT uint8_t EventManagerGetEvent(void **name, void **opaque, void **opaqueList)
{
    struct timespec until;
    IonEvent *event;
    clock_gettime(CLOCK_REALTIME, &until);
    until.tv_nsec += 200 * 1000000L;
    if (until.tv_nsec >= 1000000000L)
    {
        until.tv_sec++;
        until.tv_nsec -= 1000000000L;
    }
    pthread_mutex_lock(&s_lock);
    while (s_first == NULL)
    {
        if (pthread_cond_timedwait(&s_posted, &s_lock, &until) == ETIMEDOUT)
            break;
    }
    event = s_first;
    if (event != NULL)
    {
        s_first = event->next;
        if (s_first == NULL)
            s_last = NULL;
    }
    pthread_mutex_unlock(&s_lock);
    if (event == NULL)
        return 0;
    *name = event->name;
    *opaque = event->argumentNames;
    *opaqueList = event->argumentValues;
    free(event);
    return 1;
}
