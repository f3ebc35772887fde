/*
 * Stand-in for the RTP calls of Ion.Framework.Unmanaged (DllImport "Ion.Framework.Unmanaged.dll",
 * 032 Rtsp/LibWrap.cs and the H264, H265 and Audio RtpStreamMonitor classes): the RTP sinks that
 * packetize an encoder's stream to a UDP or interleaved TCP destination, the named locks the RTSP
 * sessions share with them, and the monitors that read the parameter sets of a running stream for
 * the SDP.
 * No encoder runs here: a sink accepts its destination and its start/stop but sends nothing (its
 * TCP pull waits and reports no packet), and the monitors hand out fixed, valid parameter sets
 * of a 1280x720 stream: H.264 constrained baseline level 3.1, H.265 Main level 3.1, and the
 * AudioSpecificConfig of AAC-LC 16 kHz mono.
 */
#include <errno.h>
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include "ionstub.h"

/* The RtpTcpSinkPullNextPacketBatch results (032 Rtsp/LibWrap.cs). */
enum { PULL_SUCCESS, PULL_WOULD_WAIT, PULL_STOPPED, PULL_END_OF_STREAM, PULL_ERROR };

#define INFINITE_WAIT 0xFFFFFFFFu

static void deadline(struct timespec *until, uint32_t ms)
{
    clock_gettime(CLOCK_REALTIME, until);
    until->tv_sec += ms / 1000;
    until->tv_nsec += (long)(ms % 1000) * 1000000L;
    if (until->tv_nsec >= 1000000000L)
    {
        until->tv_sec++;
        until->tv_nsec -= 1000000000L;
    }
}

/* ---- managed locks: a counting lock of at most maxLockCount holders ---- */

typedef struct
{
    pthread_mutex_t lock;
    pthread_cond_t released;
    uint32_t available;
    uint32_t max;
} ManagedLock;

/* IntPtr ManagedLockCreateManagedLock(string Name, uint maxLockCount, uint initialLockCount):
 * the lock starts with min(initialLockCount, maxLockCount) free slots. */
ION_EXPORT void *ManagedLockCreateManagedLock(const char *Name, uint32_t maxLockCount, uint32_t initialLockCount)
{
    ManagedLock *l = calloc(1, sizeof(*l));
    (void)Name;
    if (l == NULL)
        return NULL;
    pthread_mutex_init(&l->lock, NULL);
    pthread_cond_init(&l->released, NULL);
    l->max = maxLockCount > 0 ? maxLockCount : 1;
    l->available = initialLockCount < l->max ? initialLockCount : l->max;
    return l;
}

/* void ManagedLockDeleteManagedLock(IntPtr Inst) */
ION_EXPORT void ManagedLockDeleteManagedLock(void *Inst)
{
    ManagedLock *l = Inst;
    if (l == NULL)
        return;
    pthread_cond_destroy(&l->released);
    pthread_mutex_destroy(&l->lock);
    free(l);
}

/* [I1] bool ManagedLockLock(IntPtr Inst, uint timeout): timeout in ms, 0xFFFFFFFF waits forever */
ION_EXPORT uint8_t ManagedLockLock(void *Inst, uint32_t timeout)
{
    ManagedLock *l = Inst;
    struct timespec until;
    uint8_t taken = 0;
    if (l == NULL)
        return 0;
    deadline(&until, timeout == INFINITE_WAIT ? 0 : timeout);
    pthread_mutex_lock(&l->lock);
    while (l->available == 0)
    {
        if (timeout == INFINITE_WAIT)
            pthread_cond_wait(&l->released, &l->lock);
        else if (pthread_cond_timedwait(&l->released, &l->lock, &until) == ETIMEDOUT)
            break;
    }
    if (l->available > 0)
    {
        l->available--;
        taken = 1;
    }
    pthread_mutex_unlock(&l->lock);
    return taken;
}

/* void ManagedLockUnlock(IntPtr Inst) */
ION_EXPORT void ManagedLockUnlock(void *Inst)
{
    ManagedLock *l = Inst;
    if (l == NULL)
        return;
    pthread_mutex_lock(&l->lock);
    if (l->available < l->max)
        l->available++;
    pthread_cond_signal(&l->released);
    pthread_mutex_unlock(&l->lock);
}

/* ---- RTP sinks ---- */

typedef struct
{
    pthread_mutex_t lock;
    pthread_cond_t changed;
    int tcp;
    int started;
    int pullStopped;
    uint32_t payloadType;
    uint16_t nextSeq;
} RtpSink;

static RtpSink *sink_new(uint32_t payloadType, int tcp)
{
    RtpSink *s = calloc(1, sizeof(*s));
    if (s == NULL)
        return NULL;
    pthread_mutex_init(&s->lock, NULL);
    pthread_cond_init(&s->changed, NULL);
    s->tcp = tcp;
    s->payloadType = payloadType;
    /* The first sequence number, as a sink chooses it (RTP-Info seq of the PLAY answer). */
    s->nextSeq = (uint16_t)(rand() & 0xffff);
    return s;
}

/* IntPtr RtpSinkCreateInstance(uint rtpPayloadType, uint numChannels, uint Mtu, uint AddSpsPpsMarker) */
ION_EXPORT void *RtpSinkCreateInstance(uint32_t rtpPayloadType, uint32_t numChannels, uint32_t Mtu, uint32_t AddSpsPpsMarker)
{
    (void)numChannels; (void)Mtu; (void)AddSpsPpsMarker;
    return sink_new(rtpPayloadType, 0);
}

/* IntPtr RtpTcpSinkCreateInstance(uint rtpPayloadType, uint numChannels, string SyncSemName, byte rtpChannelId, byte rtcpChannelId) */
ION_EXPORT void *RtpTcpSinkCreateInstance(uint32_t rtpPayloadType, uint32_t numChannels, const char *SyncSemName, uint8_t rtpChannelId, uint8_t rtcpChannelId)
{
    (void)numChannels; (void)SyncSemName; (void)rtpChannelId; (void)rtcpChannelId;
    return sink_new(rtpPayloadType, 1);
}

/* int RtpTcpSinkPullNextPacketBatch(IntPtr, [Out] byte[] buffer, uint bufferSize, out uint outLength,
 * out uint outPacketCount, uint timeoutMs): no packet comes; the caller waits at least 100 ms for
 * it (so its loop does not spin) and gets "would wait", or "stopped" once the pull is stopped. */
ION_EXPORT int32_t RtpTcpSinkPullNextPacketBatch(void *instance, uint8_t *buffer, uint32_t bufferSize, uint32_t *outLength, uint32_t *outPacketCount, uint32_t timeoutMs)
{
    RtpSink *s = instance;
    struct timespec until;
    int32_t result;
    (void)buffer; (void)bufferSize;
    *outLength = 0;
    *outPacketCount = 0;
    if (s == NULL)
        return PULL_ERROR;
    deadline(&until, timeoutMs > 100 ? timeoutMs : 100);
    pthread_mutex_lock(&s->lock);
    while (!s->pullStopped)
    {
        if (pthread_cond_timedwait(&s->changed, &s->lock, &until) == ETIMEDOUT)
            break;
    }
    result = s->pullStopped ? PULL_STOPPED : PULL_WOULD_WAIT;
    pthread_mutex_unlock(&s->lock);
    return result;
}

/* void RtpTcpSinkStopPull(IntPtr instance) */
ION_EXPORT void RtpTcpSinkStopPull(void *instance)
{
    RtpSink *s = instance;
    if (s == NULL)
        return;
    pthread_mutex_lock(&s->lock);
    s->pullStopped = 1;
    pthread_cond_broadcast(&s->changed);
    pthread_mutex_unlock(&s->lock);
}

/* void RtpSinkDeleteInstance(IntPtr instance) */
ION_EXPORT void RtpSinkDeleteInstance(void *instance)
{
    RtpSink *s = instance;
    if (s == NULL)
        return;
    pthread_cond_destroy(&s->changed);
    pthread_mutex_destroy(&s->lock);
    free(s);
}

/* [I1] bool RtpSinkInit(IntPtr instance, IntPtr socketHandle, IntPtr rtcpSocketHandle) */
ION_EXPORT uint8_t RtpSinkInit(void *instance, void *socketHandle, void *rtcpSocketHandle)
{
    (void)socketHandle; (void)rtcpSocketHandle;
    return instance != NULL;
}

/* [I1] bool RtpSinkStart(IntPtr instance, uint srcId, uint waitForIFrame) */
ION_EXPORT uint8_t RtpSinkStart(void *instance, uint32_t srcId, uint32_t waitForIFrame)
{
    RtpSink *s = instance;
    (void)srcId; (void)waitForIFrame;
    if (s == NULL)
        return 0;
    pthread_mutex_lock(&s->lock);
    s->started = 1;
    s->pullStopped = 0;
    pthread_mutex_unlock(&s->lock);
    return 1;
}

/* void RtpSinkShutdown(IntPtr instance) */
ION_EXPORT void RtpSinkShutdown(void *instance) { RtpTcpSinkStopPull(instance); }

/* void RtpSinkStop(IntPtr instance) */
ION_EXPORT void RtpSinkStop(void *instance)
{
    RtpSink *s = instance;
    if (s == NULL)
        return;
    pthread_mutex_lock(&s->lock);
    s->started = 0;
    pthread_mutex_unlock(&s->lock);
}

/* [I1] bool RtpSinkSendSingleFrame(IntPtr instance, uint srcId) */
ION_EXPORT uint8_t RtpSinkSendSingleFrame(void *instance, uint32_t srcId) { (void)srcId; return instance != NULL; }

/* uint RtpSinkBytesSent(IntPtr instance, uint srcId): nothing is sent */
ION_EXPORT uint32_t RtpSinkBytesSent(void *instance, uint32_t srcId) { (void)instance; (void)srcId; return 0; }

/* ushort RtpSinkGetNextSeqNumber(IntPtr instance) */
ION_EXPORT uint16_t RtpSinkGetNextSeqNumber(void *instance)
{
    RtpSink *s = instance;
    return s != NULL ? s->nextSeq : 0;
}

/* void RtpSinkActivate(IntPtr instance) */
ION_EXPORT void RtpSinkActivate(void *instance) { (void)instance; }

/* ---- stream monitors ---- */

/* seq_parameter_set: profile 66 (constraint set 0 and 1), level 3.1, POC type 2, one reference
 * frame, 80x45 macroblocks, frame MBs only, direct 8x8 inference. */
ION_INTERNAL const uint8_t c_H264Sps[9] = { 0x67, 0x42, 0xC0, 0x1F, 0xDA, 0x01, 0x40, 0x16, 0xE4 };
/* pic_parameter_set 0 of SPS 0: CAVLC, one slice group, deblocking filter control present. */
ION_INTERNAL const uint8_t c_H264Pps[4] = { 0x68, 0xCE, 0x3C, 0x80 };
/* video_parameter_set 0: one layer, one sub-layer, Main profile level 3.1 (93). */
static const uint8_t c_H265Vps[] = { 0x40, 0x01, 0x0C, 0x01, 0xFF, 0xFF, 0x01, 0x60, 0x00, 0x00, 0x03, 0x00, 0x90, 0x00, 0x00, 0x03,
                                     0x00, 0x00, 0x03, 0x00, 0x5D, 0x2C, 0x09 };
/* seq_parameter_set 0: 4:2:0 1280x720, 8 bits, 64x64 CTBs, 4..32 transform blocks, SAO. */
static const uint8_t c_H265Sps[] = { 0x42, 0x01, 0x01, 0x01, 0x60, 0x00, 0x00, 0x03, 0x00, 0x90, 0x00, 0x00, 0x03, 0x00, 0x00, 0x03,
                                     0x00, 0x5D, 0xA0, 0x02, 0x80, 0x80, 0x2D, 0x16, 0x52, 0xE4, 0x93, 0x28, 0x20 };
/* pic_parameter_set 0 of SPS 0: every optional tool off. */
static const uint8_t c_H265Pps[] = { 0x44, 0x01, 0xC0, 0x71, 0x80, 0x12 };
/* AudioSpecificConfig: object type 2 (AAC LC), 16000 Hz, 1 channel. */
static const uint8_t c_AacConfig[] = { 0x14, 0x08 };

typedef struct { uint32_t streamId; } StreamMonitor;

static void *monitor_new(uint32_t streamId)
{
    StreamMonitor *m = calloc(1, sizeof(*m));
    if (m != NULL)
        m->streamId = streamId;
    return m;
}

static void hand_out(const void *handle, const uint8_t *data, int32_t size, const void **buffer, int32_t *outSize)
{
    if (handle == NULL)
        return;
    *buffer = data;
    *outSize = size;
}

/* IntPtr H264RtpStreamMonitorCreate(uint StreamId) */
ION_EXPORT void *H264RtpStreamMonitorCreate(uint32_t StreamId) { return monitor_new(StreamId); }
/* void H264RtpStreamMonitorDelete(IntPtr) */
ION_EXPORT void H264RtpStreamMonitorDelete(void *Handle) { free(Handle); }
/* void H264RtpStreamMonitorQuerySps(IntPtr, ref IntPtr pBuffer, ref int Size) */
ION_EXPORT void H264RtpStreamMonitorQuerySps(void *Handle, const void **pBuffer, int32_t *Size) { hand_out(Handle, c_H264Sps, sizeof(c_H264Sps), pBuffer, Size); }
/* void H264RtpStreamMonitorQueryPps(IntPtr, ref IntPtr pBuffer, ref int Size) */
ION_EXPORT void H264RtpStreamMonitorQueryPps(void *Handle, const void **pBuffer, int32_t *Size) { hand_out(Handle, c_H264Pps, sizeof(c_H264Pps), pBuffer, Size); }
/* void H264RtpStreamMonitorSetDirtySdp(IntPtr): the parameter sets do not change */
ION_EXPORT void H264RtpStreamMonitorSetDirtySdp(void *Handle) { (void)Handle; }

/* IntPtr H265RtpStreamMonitorCreate(uint StreamId) */
ION_EXPORT void *H265RtpStreamMonitorCreate(uint32_t StreamId) { return monitor_new(StreamId); }
/* void H265RtpStreamMonitorDelete(IntPtr) */
ION_EXPORT void H265RtpStreamMonitorDelete(void *Handle) { free(Handle); }
/* void H265RtpStreamMonitorQuerySps(IntPtr, ref IntPtr pBuffer, ref int Size) */
ION_EXPORT void H265RtpStreamMonitorQuerySps(void *Handle, const void **pBuffer, int32_t *Size) { hand_out(Handle, c_H265Sps, sizeof(c_H265Sps), pBuffer, Size); }
/* void H265RtpStreamMonitorQueryPps(IntPtr, ref IntPtr pBuffer, ref int Size) */
ION_EXPORT void H265RtpStreamMonitorQueryPps(void *Handle, const void **pBuffer, int32_t *Size) { hand_out(Handle, c_H265Pps, sizeof(c_H265Pps), pBuffer, Size); }
/* void H265RtpStreamMonitorQueryVps(IntPtr, ref IntPtr pBuffer, ref int Size) */
ION_EXPORT void H265RtpStreamMonitorQueryVps(void *Handle, const void **pBuffer, int32_t *Size) { hand_out(Handle, c_H265Vps, sizeof(c_H265Vps), pBuffer, Size); }
/* void H265RtpStreamMonitorSetDirtySdp(IntPtr) */
ION_EXPORT void H265RtpStreamMonitorSetDirtySdp(void *Handle) { (void)Handle; }

/* IntPtr AudioRtpStreamMonitorCreate(uint StreamId) */
ION_EXPORT void *AudioRtpStreamMonitorCreate(uint32_t StreamId) { return monitor_new(StreamId); }
/* void AudioRtpStreamMonitorDelete(IntPtr) */
ION_EXPORT void AudioRtpStreamMonitorDelete(void *Handle) { free(Handle); }
/* void AudioRtpStreamMonitorQueryCfg(IntPtr, ref IntPtr pBuffer, ref int Size) */
ION_EXPORT void AudioRtpStreamMonitorQueryCfg(void *Handle, const void **pBuffer, int32_t *Size) { hand_out(Handle, c_AacConfig, sizeof(c_AacConfig), pBuffer, Size); }
