/*
 * Stand-in for the RTP calls of Ion.Framework.Unmanaged (DllImport "Ion.Framework.Unmanaged.dll",
 * Ion.Services.Media's Rtsp/LibWrap.cs and the H264, H265 and Audio RtpStreamMonitor classes): the
 * RTP sinks that packetize an encoder's stream to a UDP or interleaved TCP destination, the named
 * locks the RTSP sessions share with them, and the monitors that read the parameter sets of a
 * running stream for the SDP.
 * A started sink sends what the encoder of its stream is, with the payload type the SDP announces:
 * the H.264 frames of the encoder stand-in (videoinput.c) as RTP (RFC 6184), 30 a second from a
 * key frame; for an MJPEG encoder, 30 JPEG frames a second of the encoder's size, the plain gray
 * picture of the snapshots (mediabuffer.c), as RTP/JPEG (RFC 2435, payload type 26); for an audio
 * input, G.711 mu-law silence (PCMU, payload type 0, 8000 Hz) in 20 ms packets. The packets go on
 * its UDP socket, or are queued for the RTSP server's TCP pull as interleaved packets. A sink of a
 * playback source's stream sends the frames of the clip the source plays (playback.c) instead,
 * stamped with their recording time. The H.264 monitor reports the parameter sets of the
 * stream's encoder at its configured size; the others hand out fixed, valid ones: H.265 Main
 * level 3.1 of a 1280x720 stream, and the AudioSpecificConfig of AAC-LC 16 kHz mono.
 */
#include <errno.h>
#include <sys/socket.h>
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include "ionstub.h"

/* The RtpTcpSinkPullNextPacketBatch results (Ion.Services.Media's Rtsp/LibWrap.cs). */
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

#define FRAME_RATE 30
#define TCP_MTU 1400
#define PENDING_MAX (1 << 20)

typedef struct
{
    pthread_mutex_t lock;
    pthread_cond_t changed;
    int tcp;
    int fd;                     /* UDP: the RTP socket, connected to the destination */
    uint8_t channel;            /* TCP: the interleaved channel of RTP */
    uint32_t payloadType;
    uint32_t mtu;
    uint32_t streamId;
    int running;                /* the sender thread runs */
    int stopping;
    int pullStopped;
    pthread_t thread;
    uint16_t nextSeq;
    uint16_t startSeq;          /* the sequence number of the first packet after the start */
    uint32_t ssrc;
    uint32_t timestamp;         /* RTP time of frame 0 */
    uint32_t bytesSent;
    uint8_t *pending;           /* TCP: interleaved packets not pulled yet */
    size_t pendingSize;
} RtpSink;

static RtpSink *sink_new(uint32_t payloadType, int tcp, uint32_t mtu)
{
    RtpSink *s = calloc(1, sizeof(*s));
    if (s == NULL)
        return NULL;
    pthread_mutex_init(&s->lock, NULL);
    pthread_cond_init(&s->changed, NULL);
    s->tcp = tcp;
    s->fd = -1;
    s->payloadType = payloadType;
    s->mtu = mtu > 100 && mtu < 1500 ? mtu : 1500;
    /* The first sequence number and RTP time and the SSRC, as a sink chooses them (RTP-Info seq
     * of the PLAY answer). */
    s->nextSeq = (uint16_t)(rand() & 0xffff);
    s->timestamp = (uint32_t)rand();
    s->ssrc = (uint32_t)rand();
    return s;
}

/* One RTP packet (RFC 3550: version 2, no padding, extension or CSRC) of the sink's payload type,
 * sent on the UDP socket or queued for the TCP pull behind its interleaved header (RFC 2326
 * 10.12: '$', the channel, the length). Called with the lock held. */
static void sink_packet(RtpSink *s, const uint8_t *head, size_t headSize, const uint8_t *data, size_t size, uint32_t timestamp, int marker)
{
    uint8_t packet[4 + 12 + 2 + 1500];
    uint8_t *rtp = packet + 4;
    size_t length = 12 + headSize + size;
    rtp[0] = 0x80;
    rtp[1] = (uint8_t)((marker ? 0x80 : 0) | (s->payloadType & 0x7f));
    rtp[2] = (uint8_t)(s->nextSeq >> 8);
    rtp[3] = (uint8_t)s->nextSeq;
    rtp[4] = (uint8_t)(timestamp >> 24);
    rtp[5] = (uint8_t)(timestamp >> 16);
    rtp[6] = (uint8_t)(timestamp >> 8);
    rtp[7] = (uint8_t)timestamp;
    rtp[8] = (uint8_t)(s->ssrc >> 24);
    rtp[9] = (uint8_t)(s->ssrc >> 16);
    rtp[10] = (uint8_t)(s->ssrc >> 8);
    rtp[11] = (uint8_t)s->ssrc;
    memcpy(rtp + 12, head, headSize);
    memcpy(rtp + 12 + headSize, data, size);
    s->nextSeq++;
    if (!s->tcp)
    {
        if (send(s->fd, rtp, length, MSG_DONTWAIT | MSG_NOSIGNAL) > 0)
            s->bytesSent += (uint32_t)length;
        return;
    }
    if (s->pendingSize + 4 + length > PENDING_MAX)
        return;                 /* nobody pulls: the packet is dropped */
    packet[0] = '$';
    packet[1] = s->channel;
    packet[2] = (uint8_t)(length >> 8);
    packet[3] = (uint8_t)length;
    memcpy(s->pending + s->pendingSize, packet, 4 + length);
    s->pendingSize += 4 + length;
    s->bytesSent += (uint32_t)length;
}

/* An access unit (Annex B, 4-byte start codes) as RTP packets (RFC 6184): a NAL unit that fits
 * the MTU in a single NAL unit packet, a larger one in FU-A fragments; the marker is set on the
 * last packet of the access unit. */
static void sink_access_unit(RtpSink *s, const uint8_t *unit, size_t size, uint32_t timestamp)
{
    size_t at = 4, max = (s->tcp ? TCP_MTU : s->mtu) - 40;
    while (at < size)
    {
        size_t end = at, length;
        while (end + 4 <= size && !(unit[end] == 0 && unit[end + 1] == 0 && unit[end + 2] == 0 && unit[end + 3] == 1))
            end++;
        end = end + 4 <= size ? end : size;
        length = end - at;
        if (length <= max)
        {
            sink_packet(s, NULL, 0, unit + at, length, timestamp, end == size);
        }
        else
        {
            /* FU indicator: the NAL unit's F and NRI, type 28; FU header: start, end, its type */
            size_t offset = 1;
            while (offset < length)
            {
                size_t chunk = length - offset < max - 2 ? length - offset : max - 2;
                uint8_t fu[2];
                fu[0] = (uint8_t)((unit[at] & 0xE0) | 28);
                fu[1] = (uint8_t)((offset == 1 ? 0x80 : 0) | (offset + chunk == length ? 0x40 : 0) | (unit[at] & 0x1F));
                sink_packet(s, fu, 2, unit + at + offset, chunk, timestamp, end == size && offset + chunk == length);
                offset += chunk;
            }
        }
        at = end + 4;
    }
}

/* The fields of a stream id (Ion.Unmanaged streamid.c): the stream type in bits 24-31, a video
 * input's compression in bits 8-11. */
#define STREAM_AUDIO_INPUT 2
#define COMPRESSION_MJPEG 1
#define AUDIO_PACKET_RATE 50    /* 20 ms, 160 samples at 8000 Hz */

/* A frame of a plain mid-gray picture of width x height as RTP/JPEG (RFC 2435): each packet has
 * the main JPEG header (type 1: YUV 4:2:0 in MCUs of 16x16; Q 50: the standard tables; the size
 * in units of 8 pixels) and the scan from the fragment offset it gives, the marker on the frame's
 * last packet. Coded with the standard Huffman tables the receiver's headers name, each MCU (four
 * luminance and two chrominance blocks, every one with no DC difference and an end of block) is
 * the same four bytes. */
static void sink_jpeg(RtpSink *s, uint32_t width, uint32_t height, uint32_t timestamp)
{
    static const uint8_t mcu[4] = { 0x28, 0xA2, 0x8A, 0x00 };
    uint8_t head[8], scan[1500];
    size_t max = (s->tcp ? TCP_MTU : s->mtu) - 40 - sizeof(head), size, offset, i;
    width = (width + 7) / 8;
    height = (height + 7) / 8;
    size = (size_t)((width + 1) / 2) * ((height + 1) / 2) * sizeof(mcu);
    max -= max % sizeof(mcu);
    for (i = 0; i < max; i++)
        scan[i] = mcu[i % sizeof(mcu)];
    for (offset = 0; offset < size; offset += max)
    {
        size_t chunk = size - offset < max ? size - offset : max;
        head[0] = 0;
        head[1] = (uint8_t)(offset >> 16);
        head[2] = (uint8_t)(offset >> 8);
        head[3] = (uint8_t)offset;
        head[4] = 1;
        head[5] = 50;
        head[6] = (uint8_t)width;
        head[7] = (uint8_t)height;
        sink_packet(s, head, sizeof(head), scan, chunk, timestamp, offset + chunk == size);
    }
}

/* The sender: the encoder's frames of the sink's stream (or the played clip's), 30 a second from
 * a key frame, or an audio input's packets, 50 a second, until the sink is stopped. */
static void *sink_run(void *arg)
{
    RtpSink *s = arg;
    uint8_t silence[8000 / AUDIO_PACKET_RATE];
    uint8_t *frame = NULL;
    size_t capacity = 0;
    uint32_t index = 0;
    int audio, mjpeg;
    struct timespec next;
    memset(silence, 0xFF, sizeof(silence));     /* mu-law 0 */
    clock_gettime(CLOCK_REALTIME, &next);
    pthread_mutex_lock(&s->lock);
    /* the static payload types the SDP announces for them (RFC 3551): PCMU 0, JPEG 26 */
    audio = s->streamId >> 24 == STREAM_AUDIO_INPUT;
    mjpeg = s->streamId >> 24 == 0 && ((s->streamId >> 8) & 0xf) == COMPRESSION_MJPEG;
    s->payloadType = audio ? 0 : mjpeg ? 26 : s->payloadType;
    while (!s->stopping)
    {
        uint8_t *played;
        uint64_t timeMs;
        size_t size;
        if (ionstub_playback_frame(s->streamId, &played, &size, &timeMs))
        {
            /* a playback stream: the frames of the clip it plays, stamped with their time (90 kHz) */
            if (played != NULL)
                sink_access_unit(s, played, size, (uint32_t)(timeMs * 90));
            free(played);
        }
        else if (audio)
        {
            sink_packet(s, NULL, 0, silence, sizeof(silence), s->timestamp + index * sizeof(silence), 0);
            index++;
        }
        else if (mjpeg)
        {
            uint32_t width, height;
            ionstub_stream_size(s->streamId, &width, &height);
            sink_jpeg(s, width, height, s->timestamp + index * (90000 / FRAME_RATE));
            index++;
        }
        else
        {
            uint32_t width, height;
            size_t need;
            ionstub_stream_size(s->streamId, &width, &height);
            need = ionstub_h264_frame_capacity(width, height);
            if (need > capacity)
            {
                free(frame);
                frame = malloc(need);
                capacity = frame != NULL ? need : 0;
            }
            size = frame != NULL ? ionstub_h264_access_unit(index, FRAME_RATE, width, height, frame, capacity) : 0;
            sink_access_unit(s, frame, size, s->timestamp + index * (90000 / FRAME_RATE));
            index++;
        }
        pthread_cond_broadcast(&s->changed);
        next.tv_nsec += 1000000000L / (audio ? AUDIO_PACKET_RATE : FRAME_RATE);
        if (next.tv_nsec >= 1000000000L)
        {
            next.tv_sec++;
            next.tv_nsec -= 1000000000L;
        }
        while (!s->stopping && pthread_cond_timedwait(&s->changed, &s->lock, &next) != ETIMEDOUT)
            ;
    }
    pthread_mutex_unlock(&s->lock);
    free(frame);
    return NULL;
}

static void sink_stop(RtpSink *s)
{
    int running;
    pthread_mutex_lock(&s->lock);
    running = s->running;
    s->stopping = 1;
    s->running = 0;
    pthread_cond_broadcast(&s->changed);
    pthread_mutex_unlock(&s->lock);
    if (running)
        pthread_join(s->thread, NULL);
}

/* IntPtr RtpSinkCreateInstance(uint rtpPayloadType, uint numChannels, uint Mtu, uint AddSpsPpsMarker) */
ION_EXPORT void *RtpSinkCreateInstance(uint32_t rtpPayloadType, uint32_t numChannels, uint32_t Mtu, uint32_t AddSpsPpsMarker)
{
    (void)numChannels; (void)AddSpsPpsMarker;
    return sink_new(rtpPayloadType, 0, Mtu);
}

/* IntPtr RtpTcpSinkCreateInstance(uint rtpPayloadType, uint numChannels, string SyncSemName, byte rtpChannelId, byte rtcpChannelId) */
ION_EXPORT void *RtpTcpSinkCreateInstance(uint32_t rtpPayloadType, uint32_t numChannels, const char *SyncSemName, uint8_t rtpChannelId, uint8_t rtcpChannelId)
{
    RtpSink *s = sink_new(rtpPayloadType, 1, TCP_MTU);
    (void)numChannels; (void)SyncSemName; (void)rtcpChannelId;
    if (s != NULL && (s->pending = malloc(PENDING_MAX)) == NULL)
    {
        free(s);
        return NULL;
    }
    if (s != NULL)
        s->channel = rtpChannelId;
    return s;
}

/* int RtpTcpSinkPullNextPacketBatch(IntPtr, [Out] byte[] buffer, uint bufferSize, out uint outLength,
 * out uint outPacketCount, uint timeoutMs): the interleaved packets sent since the last pull, as
 * many whole ones as the buffer takes; the caller waits at least 100 ms for them (so its loop does
 * not spin) and gets "would wait" when none came, "stopped" once the pull is stopped, and the
 * size it needs when the first packet is larger than its buffer. */
ION_EXPORT int32_t RtpTcpSinkPullNextPacketBatch(void *instance, uint8_t *buffer, uint32_t bufferSize, uint32_t *outLength, uint32_t *outPacketCount, uint32_t timeoutMs)
{
    RtpSink *s = instance;
    struct timespec until;
    int32_t result = PULL_WOULD_WAIT;
    size_t length = 0;
    uint32_t count = 0;
    *outLength = 0;
    *outPacketCount = 0;
    if (s == NULL)
        return PULL_ERROR;
    deadline(&until, timeoutMs > 100 ? timeoutMs : 100);
    pthread_mutex_lock(&s->lock);
    while (!s->pullStopped && s->pendingSize == 0)
    {
        if (pthread_cond_timedwait(&s->changed, &s->lock, &until) == ETIMEDOUT)
            break;
    }
    while (length < s->pendingSize)
    {
        size_t packet = 4 + (((size_t)s->pending[length + 2] << 8) | s->pending[length + 3]);
        if (length + packet > bufferSize)
            break;
        length += packet;
        count++;
    }
    if (s->pullStopped)
        result = PULL_STOPPED;
    else if (count > 0)
    {
        memcpy(buffer, s->pending, length);
        memmove(s->pending, s->pending + length, s->pendingSize - length);
        s->pendingSize -= length;
        *outLength = (uint32_t)length;
        *outPacketCount = count;
        result = PULL_SUCCESS;
    }
    else if (s->pendingSize > 0)
    {
        *outLength = 4 + (((uint32_t)s->pending[2] << 8) | s->pending[3]);
        result = PULL_ERROR;
    }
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
    sink_stop(s);
    pthread_cond_destroy(&s->changed);
    pthread_mutex_destroy(&s->lock);
    free(s->pending);
    free(s);
}

/* [I1] bool RtpSinkInit(IntPtr instance, IntPtr socketHandle, IntPtr rtcpSocketHandle): the
 * sockets are descriptors under Mono; the TCP sink's packets are pulled instead */
ION_EXPORT uint8_t RtpSinkInit(void *instance, void *socketHandle, void *rtcpSocketHandle)
{
    RtpSink *s = instance;
    (void)rtcpSocketHandle;
    if (s == NULL)
        return 0;
    s->fd = (int)(intptr_t)socketHandle;
    return 1;
}

/* [I1] bool RtpSinkStart(IntPtr instance, uint srcId, uint waitForIFrame): sends the stream srcId
 * of an encoder, from a key frame */
ION_EXPORT uint8_t RtpSinkStart(void *instance, uint32_t srcId, uint32_t waitForIFrame)
{
    RtpSink *s = instance;
    uint8_t started = 1;
    (void)waitForIFrame;
    if (s == NULL)
        return 0;
    sink_stop(s);
    pthread_mutex_lock(&s->lock);
    s->streamId = srcId;
    s->startSeq = s->nextSeq;
    s->stopping = 0;
    s->pullStopped = 0;
    s->running = pthread_create(&s->thread, NULL, sink_run, s) == 0;
    started = (uint8_t)s->running;
    pthread_mutex_unlock(&s->lock);
    return started;
}

/* void RtpSinkShutdown(IntPtr instance) */
ION_EXPORT void RtpSinkShutdown(void *instance)
{
    if (instance == NULL)
        return;
    RtpTcpSinkStopPull(instance);
    sink_stop(instance);
}

/* void RtpSinkStop(IntPtr instance) */
ION_EXPORT void RtpSinkStop(void *instance)
{
    if (instance != NULL)
        sink_stop(instance);
}

/* [I1] bool RtpSinkSendSingleFrame(IntPtr instance, uint srcId) */
ION_EXPORT uint8_t RtpSinkSendSingleFrame(void *instance, uint32_t srcId) { (void)srcId; return instance != NULL; }

/* uint RtpSinkBytesSent(IntPtr instance, uint srcId): the RTP bytes sent (TCP: queued) */
ION_EXPORT uint32_t RtpSinkBytesSent(void *instance, uint32_t srcId)
{
    RtpSink *s = instance;
    uint32_t sent;
    (void)srcId;
    if (s == NULL)
        return 0;
    pthread_mutex_lock(&s->lock);
    sent = s->bytesSent;
    pthread_mutex_unlock(&s->lock);
    return sent;
}

/* ushort RtpSinkGetNextSeqNumber(IntPtr instance): the first sequence number of the stream
 * started last (RTP-Info of the PLAY answer), the next one before a start */
ION_EXPORT uint16_t RtpSinkGetNextSeqNumber(void *instance)
{
    RtpSink *s = instance;
    uint16_t seq;
    if (s == NULL)
        return 0;
    pthread_mutex_lock(&s->lock);
    seq = s->running ? s->startSeq : s->nextSeq;
    pthread_mutex_unlock(&s->lock);
    return seq;
}

/* void RtpSinkActivate(IntPtr instance) */
ION_EXPORT void RtpSinkActivate(void *instance) { (void)instance; }

/* ---- stream monitors ---- */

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

typedef struct { uint32_t streamId; uint8_t sps[64]; } StreamMonitor;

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
/* void H264RtpStreamMonitorQuerySps(IntPtr, ref IntPtr pBuffer, ref int Size): the SPS of the
 * stream's encoder at its configured size */
ION_EXPORT void H264RtpStreamMonitorQuerySps(void *Handle, const void **pBuffer, int32_t *Size)
{
    StreamMonitor *m = Handle;
    uint32_t width, height;
    if (m == NULL)
        return;
    ionstub_stream_size(m->streamId, &width, &height);
    hand_out(m, m->sps, (int32_t)ionstub_h264_sps(width, height, m->sps, sizeof(m->sps)), pBuffer, Size);
}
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
