/*
 * Stand-in for the media buffer sinks of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", Ion.Services.Media's Video/MediaBufferCallbackSink.cs and
 * MediaBufferCallbackBuffer.cs): a sink registered on an encoder's stream hands the managed side
 * each frame as a list of buffers. No camera runs here: every frame of a registered sink is one
 * buffer holding a plain mid-gray baseline JPEG of the size the stream's encoder is configured
 * with (videoinput.c), at most one every 100 ms; a sink registered for one frame hands out one
 * until ResetOnlyOnce.
 */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include "ionstub.h"

/* The headers of a baseline JPEG, one gray component, up to its scan: quantization table of
 * ones, one-code Huffman tables (DC category 0, AC end of block); the frame header's height and
 * width are set at JPEG_HEIGHT and JPEG_WIDTH. Each 8x8 block of samples 128 is then coded as
 * "0 0", the scan padded with ones. */
#define JPEG_HEIGHT 94
#define JPEG_WIDTH 96
static const uint8_t c_JpegHeaders[] = {
    0xFF, 0xD8, 0xFF, 0xE0, 0x00, 0x10, 0x4A, 0x46, 0x49, 0x46, 0x00, 0x01, 0x01, 0x00, 0x00, 0x01,
    0x00, 0x01, 0x00, 0x00, 0xFF, 0xDB, 0x00, 0x43, 0x00, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
    0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
    0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
    0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
    0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0xFF, 0xC0, 0x00, 0x0B, 0x08, 0x00, 0x08,
    0x00, 0x08, 0x01, 0x01, 0x11, 0x00, 0xFF, 0xC4, 0x00, 0x14, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00,
    0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0xFF, 0xC4, 0x00, 0x14,
    0x10, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
    0x00, 0x00, 0xFF, 0xDA, 0x00, 0x08, 0x01, 0x01, 0x00, 0x00, 0x3F, 0x00
};

#define FRAME_INTERVAL_MS 100

typedef struct
{
    pthread_mutex_t lock;
    pthread_cond_t changed;
    uint32_t sourceId;
    int registered;
    int onlyOnce;
    int delivered;
    struct timespec next;
} Sink;

/* One frame: the buffer list and the size list the managed side copies, and the JPEG. */
typedef struct
{
    const void *buffers[1];
    int32_t sizes[1];
    uint8_t jpeg[];
} Frame;

/* The size of the JPEG of a width x height picture. */
static size_t jpeg_size(uint32_t width, uint32_t height)
{
    size_t bits = (size_t)((width + 7) / 8) * ((height + 7) / 8) * 2;
    return sizeof(c_JpegHeaders) + (bits + 7) / 8 + 2;
}

static void jpeg_write(uint8_t *out, uint32_t width, uint32_t height)
{
    size_t bits = (size_t)((width + 7) / 8) * ((height + 7) / 8) * 2, at = sizeof(c_JpegHeaders);
    memcpy(out, c_JpegHeaders, at);
    out[JPEG_HEIGHT] = (uint8_t)(height >> 8);
    out[JPEG_HEIGHT + 1] = (uint8_t)height;
    out[JPEG_WIDTH] = (uint8_t)(width >> 8);
    out[JPEG_WIDTH + 1] = (uint8_t)width;
    memset(out + at, 0, bits / 8);
    at += bits / 8;
    if (bits % 8 != 0)
        out[at++] = (uint8_t)(0xFF >> (bits % 8));
    out[at++] = 0xFF;                  /* EOI */
    out[at] = 0xD9;
}

static void add_ms(struct timespec *t, long ms)
{
    t->tv_nsec += ms * 1000000L;
    while (t->tv_nsec >= 1000000000L)
    {
        t->tv_sec++;
        t->tv_nsec -= 1000000000L;
    }
}

static int before(const struct timespec *a, const struct timespec *b)
{
    return a->tv_sec < b->tv_sec || (a->tv_sec == b->tv_sec && a->tv_nsec < b->tv_nsec);
}

/* IntPtr CreateMediaBufferCallbackSink(uint QueueDepth, uint FrameSize) */
ION_EXPORT void *CreateMediaBufferCallbackSink(uint32_t QueueDepth, uint32_t FrameSize)
{
    Sink *s = calloc(1, sizeof(*s));
    (void)QueueDepth; (void)FrameSize;
    if (s == NULL)
        return NULL;
    pthread_mutex_init(&s->lock, NULL);
    pthread_cond_init(&s->changed, NULL);
    return s;
}

/* [I1] bool RegisterMediaBufferCallbackSink(IntPtr sink, uint sourceId, bool GetOnly1Frame (Win32 BOOL)) */
ION_EXPORT uint8_t RegisterMediaBufferCallbackSink(void *UnmanagedSink, uint32_t sourceId, int32_t GetOnly1Frame)
{
    Sink *s = UnmanagedSink;
    if (s == NULL)
        return 0;
    pthread_mutex_lock(&s->lock);
    s->sourceId = sourceId;
    s->registered = 1;
    s->onlyOnce = GetOnly1Frame != 0;
    s->delivered = 0;
    clock_gettime(CLOCK_REALTIME, &s->next);
    pthread_cond_broadcast(&s->changed);
    pthread_mutex_unlock(&s->lock);
    return 1;
}

/* [I1] bool UnregisterMediaBufferCallbackSink(IntPtr sink) */
ION_EXPORT uint8_t UnregisterMediaBufferCallbackSink(void *UnmanagedSink)
{
    Sink *s = UnmanagedSink;
    if (s == NULL)
        return 0;
    pthread_mutex_lock(&s->lock);
    s->registered = 0;
    pthread_cond_broadcast(&s->changed);
    pthread_mutex_unlock(&s->lock);
    return 1;
}

/* void DeleteMediaBufferCallbackSink(IntPtr sink) */
ION_EXPORT void DeleteMediaBufferCallbackSink(void *UnmanagedSink)
{
    Sink *s = UnmanagedSink;
    if (s == NULL)
        return;
    pthread_cond_destroy(&s->changed);
    pthread_mutex_destroy(&s->lock);
    free(s);
}

/* IntPtr MediaBufferCallbackSinkGetFrame(IntPtr sink, ref IntPtr pData, ref IntPtr pSize, ref uint NbElement,
 * uint Timeout): the frame (to release), its buffer and size lists and their count; NULL when no
 * frame comes within Timeout ms. */
ION_EXPORT void *MediaBufferCallbackSinkGetFrame(void *UnmanagedSink, void **pData, void **pSize, uint32_t *NbElement, uint32_t Timeout)
{
    Sink *s = UnmanagedSink;
    struct timespec until;
    Frame *frame = NULL;
    uint32_t width, height;
    size_t size;
    if (s == NULL)
        return NULL;
    clock_gettime(CLOCK_REALTIME, &until);
    add_ms(&until, Timeout);
    pthread_mutex_lock(&s->lock);
    for (;;)
    {
        struct timespec now, wake;
        int ready = s->registered && !(s->onlyOnce && s->delivered);
        clock_gettime(CLOCK_REALTIME, &now);
        if (ready && !before(&now, &s->next))
            break;
        if (!before(&now, &until))
        {
            pthread_mutex_unlock(&s->lock);
            return NULL;
        }
        wake = (ready && before(&s->next, &until)) ? s->next : until;
        pthread_cond_timedwait(&s->changed, &s->lock, &wake);
    }
    s->delivered = 1;
    clock_gettime(CLOCK_REALTIME, &s->next);
    add_ms(&s->next, FRAME_INTERVAL_MS);
    ionstub_stream_size(s->sourceId, &width, &height);
    pthread_mutex_unlock(&s->lock);

    size = jpeg_size(width, height);
    frame = calloc(1, sizeof(*frame) + size);
    if (frame == NULL)
        return NULL;
    jpeg_write(frame->jpeg, width, height);
    frame->buffers[0] = frame->jpeg;
    frame->sizes[0] = (int32_t)size;
    *pData = frame->buffers;
    *pSize = frame->sizes;
    *NbElement = 1;
    return frame;
}

/* void MediaBufferCallbackSinkReleaseFrame(IntPtr sink, IntPtr Frame) */
ION_EXPORT void MediaBufferCallbackSinkReleaseFrame(void *UnmanagedSink, void *frame)
{
    (void)UnmanagedSink;
    free(frame);
}

/* void MediaBufferCallbackSinkResetOnlyOnce(IntPtr sink): a one-frame sink hands out one more */
ION_EXPORT void MediaBufferCallbackSinkResetOnlyOnce(void *UnmanagedSink)
{
    Sink *s = UnmanagedSink;
    if (s == NULL)
        return;
    pthread_mutex_lock(&s->lock);
    s->delivered = 0;
    pthread_cond_broadcast(&s->changed);
    pthread_mutex_unlock(&s->lock);
}

/* void UnlockIonBuffer(IntPtr ionBuffer): the buffers are freed with their frame here */
ION_EXPORT void UnlockIonBuffer(void *ionBuffer) { (void)ionBuffer; }
/* void UnlockIonBuffers(IntPtr[] ionBuffer, uint NbBuffers) */
ION_EXPORT void UnlockIonBuffers(void **ionBuffer, uint32_t NbBuffers) { (void)ionBuffer; (void)NbBuffers; }
