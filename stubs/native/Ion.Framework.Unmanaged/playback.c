/*
 * Stand-in for the playback sources of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", Ion.Services.Media's Playback/LibWrap.cs): the player that streams
 * recorded clips (and MP3/WAV files) into the media pipeline, where the RTSP playback sessions and
 * the audio outputs pick them up. No decoder runs here. A video source plays the ASF clips it is
 * given one after the other while it plays: the RTP sink started on its video stream (rtp.c) takes
 * the clip's H.264 frames from it (ionstub_playback_frame), the first clip from the key frame its
 * simple index gives for the start of the requested range, up to the range's end; a clip played
 * through is done and the next one is asked for (NextVideoFile). Scale, speed and key frames only
 * are not applied, and the clips are read as the recorder stand-in writes them (not encrypted).
 * The other sources (MP3, WAV) take the files they are given in order, each as soon as they play,
 * and stream nothing. Once stopped or closed a source asks for no more (NotPlaying).
 */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "ionstub.h"

/* PlaybackBuffering (Ion.Services.Media's Playback/LibWrap.cs) */
enum { PB_PREVIOUS_FILE = -1, PB_SEEK_CURRENT_FILE = 0, PB_NEXT_FILE = 1, PB_NOT_PLAYING = 99 };

typedef enum { PS_PAUSED, PS_PLAYING, PS_STOPPED } PlayState;

/* ---- ASF clip reader ---- */

/* The ASF object GUIDs as stored in a file. */
static const uint8_t c_HeaderGuid[16] = { 0x30, 0x26, 0xB2, 0x75, 0x8E, 0x66, 0xCF, 0x11, 0xA6, 0xD9, 0x00, 0xAA, 0x00, 0x62, 0xCE, 0x6C };
static const uint8_t c_DataGuid[16] = { 0x36, 0x26, 0xB2, 0x75, 0x8E, 0x66, 0xCF, 0x11, 0xA6, 0xD9, 0x00, 0xAA, 0x00, 0x62, 0xCE, 0x6C };
static const uint8_t c_SimpleIndexGuid[16] = { 0x90, 0x08, 0x00, 0x33, 0xB1, 0xE5, 0xCF, 0x11, 0x89, 0xF4, 0x00, 0xA0, 0xC9, 0x03, 0x49, 0xCB };
static const uint8_t c_FilePropertiesGuid[16] = { 0xA1, 0xDC, 0xAB, 0x8C, 0x47, 0xA9, 0xCF, 0x11, 0x8E, 0xE4, 0x00, 0xC0, 0x0C, 0x20, 0x53, 0x65 };
static const uint8_t c_StreamPropertiesGuid[16] = { 0x91, 0x07, 0xDC, 0xB7, 0xB7, 0xA9, 0xCF, 0x11, 0x8E, 0xE6, 0x00, 0xC0, 0x0C, 0x20, 0x53, 0x65 };
static const uint8_t c_VideoMediaGuid[16] = { 0xC0, 0xEF, 0x19, 0xBC, 0x4D, 0x5B, 0xCF, 0x11, 0xA8, 0xFD, 0x00, 0x80, 0x5F, 0x5C, 0x44, 0x2B };
/* FILETIME of 1970-01-01 (100 ns units since 1601) */
#define FILETIME_UNIX_EPOCH 116444736000000000ull
#define PACKET_MAX (1u << 20)

typedef struct
{
    FILE *file;
    uint32_t packetSize;
    uint64_t packets;           /* the packets of the data object */
    long data;                  /* where packet 0 starts */
    long index;                 /* where the simple index object may start */
    int64_t startMs;            /* creation date less the preroll, ms since 1970 */
    uint8_t video;              /* the number of the video stream */
    uint64_t next;              /* the next packet to read */
    uint8_t *packet;            /* the packet read last */
    size_t at;                  /* its next payload */
    size_t end;                 /* the end of its payloads (padding left out) */
    uint32_t payloads;          /* its payloads not read yet */
    uint8_t properties;         /* its property flags: field sizes of each payload */
    uint8_t lengthType;         /* 0: a single payload, else 1 + the size type of payload lengths */
    uint8_t *object;            /* the video media object being put together */
    uint32_t objectSize;
    uint32_t objectHave;        /* its bytes read so far; objectSize + 1 when none is started */
    uint32_t objectTime;        /* its presentation time (ms) */
    int objectKey;              /* it is a key frame */
    int started;                /* a key frame was read: the frames from it on are played */
} Clip;

static uint64_t le(const uint8_t *p, int bytes)
{
    uint64_t v = 0;
    while (bytes-- > 0)
        v = (v << 8) | p[bytes];
    return v;
}

/* A field of an ASF length type (0 absent, 1 BYTE, 2 WORD, 3 DWORD) at *at of a packet of size
 * end; 0 past the end. */
static uint32_t field(const uint8_t *p, size_t end, size_t *at, int type)
{
    int bytes = type == 3 ? 4 : type;
    uint32_t v = *at + (size_t)bytes <= end ? (uint32_t)le(p + *at, bytes) : 0;
    *at += (size_t)bytes;
    return v;
}

static int read_at(FILE *f, long offset, void *buffer, size_t size)
{
    return fseek(f, offset, SEEK_SET) == 0 && fread(buffer, 1, size, f) == size;
}

static void clip_close(Clip *c)
{
    if (c->file != NULL)
        fclose(c->file);
    free(c->packet);
    free(c->object);
    memset(c, 0, sizeof(*c));
}

/* Opens a clip: the packet size, creation date and preroll of its file properties, its video
 * stream, where its packets and its index lie. */
static int clip_open(Clip *c, const char *path)
{
    uint8_t head[30], object[24], body[80];
    long at, headerEnd;
    uint64_t dataSize;
    int64_t preroll = 0;
    clip_close(c);
    c->file = fopen(path, "rb");
    if (c->file == NULL || !read_at(c->file, 0, head, sizeof(head)) || memcmp(head, c_HeaderGuid, 16) != 0)
        return 0;
    headerEnd = (long)le(head + 16, 8);
    for (at = sizeof(head); at + 24 <= headerEnd && read_at(c->file, at, object, sizeof(object)); at += (long)le(object + 16, 8))
    {
        uint64_t size = le(object + 16, 8);
        if (size < 24)
            break;
        if (memcmp(object, c_FilePropertiesGuid, 16) == 0 && size >= 24 + 80 && read_at(c->file, at + 24, body, 80))
        {
            c->startMs = (int64_t)((le(body + 24, 8) - FILETIME_UNIX_EPOCH) / 10000);
            preroll = (int64_t)le(body + 56, 8);
            c->packetSize = (uint32_t)le(body + 68, 4);
        }
        else if (memcmp(object, c_StreamPropertiesGuid, 16) == 0 && size >= 24 + 50 && read_at(c->file, at + 24, body, 50) &&
                 memcmp(body, c_VideoMediaGuid, 16) == 0)
        {
            c->video = body[48] & 0x7F;
        }
    }
    if (!read_at(c->file, headerEnd, object, sizeof(object)) || memcmp(object, c_DataGuid, 16) != 0 || !read_at(c->file, headerEnd + 40, body, 8))
        return 0;
    dataSize = le(object + 16, 8);
    c->packets = le(body, 8);
    c->data = headerEnd + 50;
    c->index = headerEnd + (long)dataSize;
    c->startMs -= preroll;
    c->objectHave = 1;
    c->packet = c->packetSize >= 64 && c->packetSize <= PACKET_MAX ? malloc(c->packetSize) : NULL;
    return c->packet != NULL && c->video != 0;
}

/* Starts the clip at the key frame its simple index gives for the second of toMs. */
static void clip_seek(Clip *c, int64_t toMs)
{
    uint8_t index[56], entry[6];
    uint64_t interval, number;
    if (toMs <= c->startMs || !read_at(c->file, c->index, index, sizeof(index)) || memcmp(index, c_SimpleIndexGuid, 16) != 0)
        return;
    interval = le(index + 40, 8);
    if (interval == 0 || le(index + 52, 4) == 0)
        return;
    number = (uint64_t)(toMs - c->startMs) * 10000 / interval;
    if (number >= le(index + 52, 4))
        number = le(index + 52, 4) - 1;
    if (read_at(c->file, c->index + 56 + (long)number * 6, entry, sizeof(entry)))
        c->next = le(entry, 4);
}

/* Reads the next packet and its header (error correction, length type and property flags,
 * packet length, sequence, padding, send time, duration, the payload flags of several). */
static int clip_packet(Clip *c)
{
    uint8_t *p = c->packet, types;
    size_t at = 0, padding;
    if (c->next >= c->packets || !read_at(c->file, c->data + (long)(c->next * c->packetSize), p, c->packetSize))
        return 0;
    c->next++;
    if (p[at] & 0x80)
        at += 1 + (p[at] & 0x0F);
    types = p[at++];
    c->properties = p[at++];
    field(p, c->packetSize, &at, (types >> 5) & 3);
    field(p, c->packetSize, &at, (types >> 1) & 3);
    padding = field(p, c->packetSize, &at, (types >> 3) & 3);
    at += 6;
    c->payloads = 1;
    c->lengthType = 0;
    if ((types & 1) && at < c->packetSize)
    {
        c->payloads = p[at] & 0x3F;
        c->lengthType = (uint8_t)(1 + (p[at] >> 6));
        at++;
    }
    c->at = at;
    c->end = padding < c->packetSize ? c->packetSize - padding : 0;
    return 1;
}

/* The next video media object put together from its payloads, from a key frame on: 1 with it in
 * c->object, 0 at the end of the clip. */
static int clip_frame(Clip *c)
{
    for (;;)
    {
        uint8_t *p = c->packet, stream;
        size_t at, length;
        uint32_t offset, replicated, size = 0, time = 0;
        while (c->payloads == 0)
        {
            if (!clip_packet(c))
                return 0;
        }
        at = c->at;
        c->payloads--;
        stream = at < c->end ? p[at++] : 0;
        field(p, c->end, &at, (c->properties >> 4) & 3);
        offset = field(p, c->end, &at, (c->properties >> 2) & 3);
        replicated = field(p, c->end, &at, c->properties & 3);
        if (replicated >= 8 && at + 8 <= c->end)
        {
            size = (uint32_t)le(p + at, 4);
            time = (uint32_t)le(p + at + 4, 4);
        }
        at += replicated;
        length = c->lengthType != 0 ? field(p, c->end, &at, c->lengthType - 1) : (at < c->end ? c->end - at : 0);
        if (replicated < 8 || at + length > c->end)
        {
            c->payloads = 0;            /* compressed payloads or a damaged packet: skipped */
            continue;
        }
        c->at = at + length;
        if ((stream & 0x7F) != c->video)
            continue;
        if (offset == 0)
        {
            uint8_t *object = realloc(c->object, size > 0 ? size : 1);
            if (object == NULL)
                return 0;
            c->object = object;
            c->objectSize = size;
            c->objectHave = 0;
            c->objectTime = time;
            c->objectKey = (stream & 0x80) != 0;
        }
        if (c->objectHave > c->objectSize || offset != c->objectHave || length > c->objectSize - c->objectHave)
            continue;                   /* no start seen, or a payload out of place */
        memcpy(c->object + offset, p + at, length);
        c->objectHave += (uint32_t)length;
        if (c->objectHave == c->objectSize)
        {
            c->objectHave = c->objectSize + 1;
            c->started = c->started || c->objectKey;
            if (c->started)
                return 1;
        }
    }
}

/* ---- playback sources ---- */

typedef struct PlaybackSource
{
    pthread_mutex_t lock;
    pthread_cond_t changed;
    PlayState state;
    int32_t type;
    int video;                  /* a video source, streaming on videoStreamId */
    uint32_t videoStreamId;
    int32_t start;              /* the requested range (s since 1970, -1 open) */
    int32_t end;
    Clip clip;
    int done;                   /* the clip handed over last is played through */
    int32_t elapsedMs;
    char file[4096];
    struct PlaybackSource *next;
} PlaybackSource;

/* The video sources, by their stream id. */
static pthread_mutex_t s_sourcesLock = PTHREAD_MUTEX_INITIALIZER;
static PlaybackSource *s_sources;

static PlaybackSource *source_new(int32_t type)
{
    PlaybackSource *p = calloc(1, sizeof(*p));
    if (p == NULL)
        return NULL;
    pthread_mutex_init(&p->lock, NULL);
    pthread_cond_init(&p->changed, NULL);
    p->type = type;
    p->state = PS_PAUSED;
    p->start = -1;
    p->end = -1;
    return p;
}

static uint8_t set_state(void *instance, PlayState state)
{
    PlaybackSource *p = instance;
    if (p == NULL)
        return 0;
    pthread_mutex_lock(&p->lock);
    p->state = state;
    pthread_cond_broadcast(&p->changed);
    pthread_mutex_unlock(&p->lock);
    return 1;
}

/* IntPtr PlaybackSourceCreateInstance(PlaybackSourceType SourceType, uint streamId) */
ION_EXPORT void *PlaybackSourceCreateInstance(int32_t SourceType, uint32_t streamId)
{
    (void)streamId;
    return source_new(SourceType);
}

/* IntPtr VideoPlaybackSourceCreateInstance(uint videoStreamId, uint audioStreamId): no audio is
 * recorded */
ION_EXPORT void *VideoPlaybackSourceCreateInstance(uint32_t videoStreamId, uint32_t audioStreamId)
{
    PlaybackSource *p = source_new(0);
    (void)audioStreamId;
    if (p == NULL)
        return NULL;
    p->video = 1;
    p->videoStreamId = videoStreamId;
    pthread_mutex_lock(&s_sourcesLock);
    p->next = s_sources;
    s_sources = p;
    pthread_mutex_unlock(&s_sourcesLock);
    return p;
}

/* void PlaybackSourceDeleteInstance(IntPtr instance) */
ION_EXPORT void PlaybackSourceDeleteInstance(void *instance)
{
    PlaybackSource *p = instance, **at;
    if (p == NULL)
        return;
    pthread_mutex_lock(&s_sourcesLock);
    for (at = &s_sources; *at != NULL; at = &(*at)->next)
    {
        if (*at == p)
        {
            *at = p->next;
            break;
        }
    }
    pthread_mutex_unlock(&s_sourcesLock);
    clip_close(&p->clip);
    pthread_cond_destroy(&p->changed);
    pthread_mutex_destroy(&p->lock);
    free(p);
}

/* void PlaybackSourceSetParameters(IntPtr, int start, int end, int scale, int speed, int keyFramesOnly,
 * int keyFramesInterval, int repeat, string password): the range (s since 1970, -1 open) of the
 * playback that the next play starts; a stopped source plays again */
ION_EXPORT void PlaybackSourceSetParameters(void *instance, int32_t start, int32_t end, int32_t scale, int32_t speed, int32_t keyFramesOnly,
                                            int32_t keyFramesInterval, int32_t repeat, const char *password)
{
    PlaybackSource *p = instance;
    (void)scale; (void)speed; (void)keyFramesOnly; (void)keyFramesInterval; (void)repeat; (void)password;
    if (p == NULL)
        return;
    pthread_mutex_lock(&p->lock);
    p->start = start;
    p->end = end;
    if (p->state == PS_STOPPED)
        p->state = PS_PAUSED;
    pthread_mutex_unlock(&p->lock);
}

/* void PlaybackSourceSetRepeat(IntPtr, int repeat) */
ION_EXPORT void PlaybackSourceSetRepeat(void *instance, int32_t repeat) { (void)instance; (void)repeat; }

/* void PlaybackSourceGetPlaybackInfo(IntPtr, ref int ElapseMs, int Len, StringBuilder FileName):
 * the file taken last and the time of its frame streamed last */
ION_EXPORT void PlaybackSourceGetPlaybackInfo(void *instance, int32_t *ElapseMs, int32_t Len, char *FileName)
{
    PlaybackSource *p = instance;
    *ElapseMs = 0;
    if (FileName == NULL || Len <= 0)
        return;
    FileName[0] = '\0';
    if (p == NULL)
        return;
    pthread_mutex_lock(&p->lock);
    *ElapseMs = p->elapsedMs;
    strncpy(FileName, p->file, (size_t)Len - 1);
    FileName[Len - 1] = '\0';
    pthread_mutex_unlock(&p->lock);
}

/* PlaybackBuffering PlaybackBufferringSetFile(IntPtr, int start, int end, string filePath): blocks
 * until the player wants another file. A video source plays the clip through (NextVideoFile), the
 * others take a file once playing; with no file (start -1) the player waits to be stopped; a
 * stopped player answers NotPlaying. */
ION_EXPORT int32_t PlaybackBufferringSetFile(void *instance, int32_t start, int32_t end, const char *filePath)
{
    PlaybackSource *p = instance;
    int32_t result;
    (void)end;
    if (p == NULL)
        return PB_NOT_PLAYING;
    pthread_mutex_lock(&p->lock);
    if (start < 0 || filePath == NULL || filePath[0] == '\0')
    {
        while (p->state != PS_STOPPED)
            pthread_cond_wait(&p->changed, &p->lock);
    }
    else if (p->video)
    {
        strncpy(p->file, filePath, sizeof(p->file) - 1);
        p->done = !clip_open(&p->clip, filePath);
        if (p->start >= 0)
            clip_seek(&p->clip, (int64_t)p->start * 1000);
        while (!p->done && p->state != PS_STOPPED)
            pthread_cond_wait(&p->changed, &p->lock);
        clip_close(&p->clip);
    }
    else
    {
        while (p->state == PS_PAUSED)
            pthread_cond_wait(&p->changed, &p->lock);
        strncpy(p->file, filePath, sizeof(p->file) - 1);
    }
    result = p->state == PS_STOPPED ? PB_NOT_PLAYING : PB_NEXT_FILE;
    pthread_mutex_unlock(&p->lock);
    return result;
}

int ionstub_playback_frame(uint32_t streamId, uint8_t **frame, size_t *size, uint64_t *timeMs)
{
    PlaybackSource *p;
    *frame = NULL;
    pthread_mutex_lock(&s_sourcesLock);
    for (p = s_sources; p != NULL && p->videoStreamId != streamId; p = p->next)
        ;
    if (p != NULL)
    {
        pthread_mutex_lock(&p->lock);
        if (p->state == PS_PLAYING && !p->done && p->clip.file != NULL)
        {
            int more = clip_frame(&p->clip);
            *timeMs = (uint64_t)(p->clip.startMs + p->clip.objectTime);
            if (more && (p->end < 0 || *timeMs <= (uint64_t)p->end * 1000) && (*frame = malloc(p->clip.objectSize)) != NULL)
            {
                memcpy(*frame, p->clip.object, p->clip.objectSize);
                *size = p->clip.objectSize;
                p->elapsedMs = (int32_t)p->clip.objectTime;
            }
            else
            {
                p->done = 1;
                pthread_cond_broadcast(&p->changed);
            }
        }
        pthread_mutex_unlock(&p->lock);
    }
    pthread_mutex_unlock(&s_sourcesLock);
    return p != NULL;
}

/* [I1] bool PlaybackSourcePlay(IntPtr) */
ION_EXPORT uint8_t PlaybackSourcePlay(void *instance) { return set_state(instance, PS_PLAYING); }
/* [I1] bool PlaybackSourcePause(IntPtr) */
ION_EXPORT uint8_t PlaybackSourcePause(void *instance) { return set_state(instance, PS_PAUSED); }
/* [I1] bool PlaybackSourceStop(IntPtr) */
ION_EXPORT uint8_t PlaybackSourceStop(void *instance) { return set_state(instance, PS_STOPPED); }
/* [I1] bool PlaybackSourceClose(IntPtr) */
ION_EXPORT uint8_t PlaybackSourceClose(void *instance) { return set_state(instance, PS_STOPPED); }
/* void PlaybackSourceActivateStream(IntPtr) */
ION_EXPORT void PlaybackSourceActivateStream(void *instance) { (void)instance; }
/* void PlaybackSourceEnableSeamless(IntPtr) */
ION_EXPORT void PlaybackSourceEnableSeamless(void *instance) { (void)instance; }
