/*
 * Stand-in for the native event queue of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", 009 Core/LibWrap.cs EventManagerGetEvent): the device's native
 * core publishes board events (inputs, video signal, ...) through it. The stand-in has no board
 * and so no events: a reader waits 200 ms and is told "no event", so the managed reader thread
 * does not spin.
 */
#include <time.h>
#include "ionstub.h"

/* [return: I1] bool EventManagerGetEvent(ref IntPtr name, ref IntPtr opaque, ref IntPtr opaqueList):
 * true would hand over the event's name, argument-name and argument-value VariantList streams. */
ION_EXPORT uint8_t EventManagerGetEvent(void **name, void **opaque, void **opaqueList)
{
    struct timespec wait = { 0, 200 * 1000000L };
    (void)name;
    (void)opaque;
    (void)opaqueList;
    nanosleep(&wait, NULL);
    return 0;
}
