/*
 * Stand-in for the point-to-point connection calls of Ion.Unmanaged (DllImport "Ion.Unmanaged.dll",
 * Ion.Framework's Point_to_Point/P2PConnectionManager.cs): the native connections that send an
 * input's stream to a destination, play a received stream on an output (a decoder or an audio
 * output) and carry a serial port. The stand-in board has no media or serial hardware behind them:
 * a create hands out a new connection id (never 0, which tells a failure) and a delete forgets it;
 * no media or serial data moves.
 */
#include <pthread.h>
#include "ionstub.h"

static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;
static int32_t s_lastId;

static int32_t next_id(void)
{
    int32_t id;
    pthread_mutex_lock(&s_lock);
    if (++s_lastId <= 0)
        s_lastId = 1;
    id = s_lastId;
    pthread_mutex_unlock(&s_lock);
    return id;
}

/* int P2PCreateAudioVideoInputConnection(uint streamId, string dstAddress, ushort dstPort) */
ION_EXPORT int32_t P2PCreateAudioVideoInputConnection(uint32_t streamId, const char *dstAddress, uint16_t dstPort)
{
    (void)streamId; (void)dstAddress; (void)dstPort;
    return next_id();
}

/* void P2PDeleteAudioVideoInputConnection(int connectionId, uint streamId) */
ION_EXPORT void P2PDeleteAudioVideoInputConnection(int32_t connectionId, uint32_t streamId) { (void)connectionId; (void)streamId; }

/* int P2PCreateAudioVideoOutputConnection(uint streamId, int streamMediaType, string dstAddress, ushort dstPort) */
ION_EXPORT int32_t P2PCreateAudioVideoOutputConnection(uint32_t streamId, int32_t streamMediaType, const char *dstAddress, uint16_t dstPort)
{
    (void)streamId; (void)streamMediaType; (void)dstAddress; (void)dstPort;
    return next_id();
}

/* void P2PDeleteAudioVideoOutputConnection(int connectionId, uint streamId) */
ION_EXPORT void P2PDeleteAudioVideoOutputConnection(int32_t connectionId, uint32_t streamId) { (void)connectionId; (void)streamId; }

/* int P2PCreateSerialConnection() */
ION_EXPORT int32_t P2PCreateSerialConnection(void) { return next_id(); }

/* void P2PDeleteSerialConnection(int connectionId) */
ION_EXPORT void P2PDeleteSerialConnection(int32_t connectionId) { (void)connectionId; }
