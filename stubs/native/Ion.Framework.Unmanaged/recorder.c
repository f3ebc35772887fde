/*
 * Stand-in for the recorder calls of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", Ion.Services.Media's Recorder/LibWrap.cs): the native recorder
 * that writes the encoders' streams as ASF clips into the archive, and the FFmpeg converter of the
 * MP4 export. When a recording of a registered input stops (IonRecorderStop) or its file is closed
 * (IonRecorderTriggerFileClose), the recorder writes the clip of the time it ran: the frames its
 * encoder gave meanwhile (30 per second, a key frame each second, see ionstub_h264_access_unit in
 * videoinput.c), as an ASF file (header with file properties, one H.264 video stream of the
 * encoder's size,
 * the binary stream of the alarm events with the alarm definitions and initial alarm state
 * objects, an encryption object telling it is not encrypted, a header extension with the
 * recorder's video stream info (target bitrate and frame rate) and the recording session and
 * wearer; a data object of 4096-byte packets, the first holding the alarm events payload of
 * stream 2 alone (no alarms: the stand-in records none), then each frame one media object of
 * stream 1 split over payloads; a simple index giving the key frame packet of each second) to
 *   <storage path>/<device serial>/videoinput_<input>-<board>/<yyyy-MM-dd>/<HHMMSS>_<id>.asf
 * (UTC; the serial in lower case, as the recorder's RecordingDirectoryName and the archive's default
 * unit name it) and reports it as the device does, with the System/RecorderClipUpdated event (action
 * "updated", creation time, duration in ticks), and the archive's input with
 * System/VideoArchiveInputUpdated (unit: the serial, input videoinput_<input>:<board>, action
 * "added"), which makes it playable. The converter writes the H.264 frames it is sent
 * (Annex B) as an MP4 file: ftyp, mdat with the frames as length-prefixed NAL units, and a moov
 * box with one video track whose avcC holds the first SPS and PPS of the stream.
 */
#include <ctype.h>
#include <errno.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/time.h>
#include <time.h>
#include "ionstub.h"

#define MAX_INPUTS 32
#define TEXT_MAX 256

typedef struct
{
    int used;
    char serial[TEXT_MAX];
    int32_t board;
    int32_t input;
    int32_t streamId;
    char name[TEXT_MAX];
    char wearer[TEXT_MAX];
    uint8_t session[16];
    int hasSession;
    int recording;
    int64_t startUs;
} RecorderInput;

typedef struct
{
    pthread_mutex_t lock;
    char storage[4096];
    char deviceName[TEXT_MAX];
    int signature;
    RecorderInput inputs[MAX_INPUTS + 1];
} Recorder;

static int64_t now_us(void)
{
    struct timeval tv;
    gettimeofday(&tv, NULL);
    return (int64_t)tv.tv_sec * 1000000 + tv.tv_usec;
}

static void copy_text(char *dst, size_t size, const char *src)
{
    snprintf(dst, size, "%s", src != NULL ? src : "");
}

static RecorderInput *input_of(Recorder *r, int id)
{
    return (r != NULL && id > 0 && id <= MAX_INPUTS && r->inputs[id].used) ? &r->inputs[id] : NULL;
}

/* mkdir -p */
static int make_dirs(const char *path)
{
    char buf[4608];
    char *p;
    snprintf(buf, sizeof(buf), "%s", path);
    for (p = buf + 1; *p != '\0'; p++)
    {
        if (*p == '/')
        {
            *p = '\0';
            if (mkdir(buf, 0755) != 0 && errno != EEXIST)
                return -1;
            *p = '/';
        }
    }
    return (mkdir(buf, 0755) != 0 && errno != EEXIST) ? -1 : 0;
}

/* ---- ASF writer ---- */

typedef struct
{
    uint8_t *data;
    size_t size;
    size_t capacity;
} Buffer;

static void put(Buffer *b, const void *bytes, size_t n)
{
    if (n == 0)
        return;
    if (b->size + n > b->capacity)
    {
        size_t capacity = b->capacity * 2 + n + 256;
        uint8_t *data = realloc(b->data, capacity);
        if (data == NULL)
            return;
        b->data = data;
        b->capacity = capacity;
    }
    memcpy(b->data + b->size, bytes, n);
    b->size += n;
}

static void put_u8(Buffer *b, uint8_t v) { put(b, &v, 1); }
static void put_u16(Buffer *b, uint16_t v) { put(b, &v, 2); }
static void put_u32(Buffer *b, uint32_t v) { put(b, &v, 4); }
static void put_u64(Buffer *b, uint64_t v) { put(b, &v, 8); }

/* A GUID as ASF stores it (the first three fields little-endian). */
static void put_guid(Buffer *b, uint32_t d1, uint16_t d2, uint16_t d3, const uint8_t d4[8])
{
    put_u32(b, d1);
    put_u16(b, d2);
    put_u16(b, d3);
    put(b, d4, 8);
}

#define GUID(name, d1, d2, d3, ...) static const uint8_t name##_4[8] = { __VA_ARGS__ }; \
    static void put_##name(Buffer *b) { put_guid(b, d1, d2, d3, name##_4); }
GUID(header, 0x75B22630, 0x668E, 0x11CF, 0xA6, 0xD9, 0x00, 0xAA, 0x00, 0x62, 0xCE, 0x6C)
GUID(data, 0x75B22636, 0x668E, 0x11CF, 0xA6, 0xD9, 0x00, 0xAA, 0x00, 0x62, 0xCE, 0x6C)
GUID(simple_index, 0x33000890, 0xE5B1, 0x11CF, 0x89, 0xF4, 0x00, 0xA0, 0xC9, 0x03, 0x49, 0xCB)
GUID(file_properties, 0x8CABDCA1, 0xA947, 0x11CF, 0x8E, 0xE4, 0x00, 0xC0, 0x0C, 0x20, 0x53, 0x65)
GUID(stream_properties, 0xB7DC0791, 0xA9B7, 0x11CF, 0x8E, 0xE6, 0x00, 0xC0, 0x0C, 0x20, 0x53, 0x65)
GUID(extended_content, 0xD2D0A440, 0xE307, 0x11D2, 0x97, 0xF0, 0x00, 0xA0, 0xC9, 0x5E, 0xA8, 0x50)
GUID(video_media, 0xBC19EFC0, 0x5B4D, 0x11CF, 0xA8, 0xFD, 0x00, 0x80, 0x5F, 0x5C, 0x44, 0x2B)
GUID(encryption, 0x18890C99, 0xD83E, 0x4352, 0x8C, 0xF9, 0xAC, 0xB1, 0x65, 0xCA, 0x63, 0x9D)
GUID(no_error_correction, 0x20FB5700, 0x5B55, 0x11CF, 0xA8, 0xFD, 0x00, 0x80, 0x5F, 0x5C, 0x44, 0x2B)
GUID(binary_media, 0x3AFB65E2, 0x47EF, 0x40F2, 0xAC, 0x2C, 0x70, 0xA9, 0x0D, 0x71, 0xD3, 0x43)
GUID(alarm_subtype, 0x108E09AF, 0xDF50, 0x4D35, 0xA0, 0x07, 0x87, 0xBB, 0x9A, 0xC3, 0x2F, 0xAD)
GUID(alarm_definitions, 0xFFEBD357, 0x005B, 0x4E1D, 0xBA, 0x1D, 0xEE, 0x4F, 0x70, 0xD3, 0xC3, 0xE3)
GUID(alarm_initial_state, 0x26075665, 0xECF7, 0x4DA0, 0x8A, 0xF8, 0x73, 0x69, 0xF4, 0x45, 0xD0, 0xF0)
GUID(header_extension, 0x5FBF03B5, 0xA92E, 0x11CF, 0x8E, 0xE3, 0x00, 0xC0, 0x0C, 0x20, 0x53, 0x65)
GUID(reserved_1, 0xABD3D211, 0xA9BA, 0x11CF, 0x8E, 0xE6, 0x00, 0xC0, 0x0C, 0x20, 0x53, 0x65)
GUID(video_stream_info, 0x975647B9, 0x6450, 0x4169, 0xBE, 0xD3, 0xB3, 0x8C, 0xAA, 0x9E, 0x93, 0xC5)

/* An object: GUID, size (24-byte object header included), body. */
static void put_object(Buffer *b, void (*guid)(Buffer *), const Buffer *body)
{
    guid(b);
    put_u64(b, 24 + body->size);
    put(b, body->data, body->size);
}

static void random_bytes(uint8_t *out, size_t n)
{
    size_t i;
    for (i = 0; i < n; i++)
        out[i] = (uint8_t)(rand() & 0xff);
}

#define PACKET_SIZE 4096u
#define FRAME_RATE 30
#define PACKET_HEADER 14   /* error correction (3), flags (2), padding (2), send time, duration, payload flags */
#define PAYLOAD_HEADER 17  /* stream, object number, offset, replicated length, object size and time, length */
#define MAX_PAYLOADS 63
/* FILETIME of 1970-01-01 (100 ns units since 1601) */
#define FILETIME_UNIX_EPOCH 116444736000000000ull

static void put_descriptor(Buffer *b, const char *name, const void *value, uint16_t size)
{
    size_t i, n = strlen(name);
    put_u16(b, (uint16_t)((n + 1) * 2));
    for (i = 0; i <= n; i++)
        put_u16(b, (uint16_t)(unsigned char)name[i]);
    put_u16(b, 1); /* byte array */
    put_u16(b, size);
    put(b, value, size);
}

/* The data packets of a clip being written: packets holds the finished ones, body the payloads
 * of the one being filled. */
typedef struct
{
    Buffer packets;
    Buffer body;
    uint32_t count;             /* finished packets */
    uint32_t payloads;          /* payloads in body */
    uint32_t sendTime;          /* ms, of the first payload in body */
} Packetizer;

static void flush_packet(Packetizer *p)
{
    static const uint8_t zeros[PACKET_SIZE] = { 0 };
    uint16_t padding = (uint16_t)(PACKET_SIZE - PACKET_HEADER - p->body.size);
    if (p->payloads == 0)
        return;
    put_u8(&p->packets, 0x82);                  /* error correction data present, 2 bytes */
    put_u16(&p->packets, 0);
    put_u8(&p->packets, 0x11);                  /* multiple payloads, padding length WORD */
    put_u8(&p->packets, 0x5D);                  /* replicated length BYTE, offset DWORD, object number BYTE */
    put_u16(&p->packets, padding);
    put_u32(&p->packets, p->sendTime);
    put_u16(&p->packets, 0);                    /* duration */
    put_u8(&p->packets, (uint8_t)(0x80 | p->payloads)); /* payload lengths are WORDs */
    put(&p->packets, p->body.data, p->body.size);
    put(&p->packets, zeros, padding);
    p->body.size = 0;
    p->payloads = 0;
    p->count++;
}

/* Adds a media object of a stream (1 video, 2 alarm events) as object number, split over
 * payloads. Returns the packet that holds its first payload. */
static uint32_t put_frame(Packetizer *p, uint8_t stream, uint8_t number, const uint8_t *frame, uint32_t size, uint32_t timeMs, int key)
{
    uint32_t offset = 0, first = p->count;
    while (offset < size)
    {
        uint32_t room = PACKET_SIZE - PACKET_HEADER - (uint32_t)p->body.size, chunk;
        if (room <= PAYLOAD_HEADER || p->payloads == MAX_PAYLOADS)
        {
            flush_packet(p);
            continue;
        }
        chunk = size - offset < room - PAYLOAD_HEADER ? size - offset : room - PAYLOAD_HEADER;
        if (offset == 0)
            first = p->count;
        if (p->payloads == 0)
            p->sendTime = timeMs;
        put_u8(&p->body, (uint8_t)(key ? 0x80 | stream : stream));
        put_u8(&p->body, number);
        put_u32(&p->body, offset);
        put_u8(&p->body, 8);
        put_u32(&p->body, size);
        put_u32(&p->body, timeMs);
        put_u16(&p->body, (uint16_t)chunk);
        put(&p->body, frame + offset, chunk);
        p->payloads++;
        offset += chunk;
    }
    return first;
}

static int write_clip(const char *path, const RecorderInput *in, int64_t startUs, int64_t endUs)
{
    Buffer fileProps = { 0 }, video = { 0 }, events = { 0 }, alarms = { 0 }, initial = { 0 }, content = { 0 }, encryption = { 0 }, streamInfo = { 0 }, extension = { 0 }, headerBody = { 0 }, dataBody = { 0 }, indexBody = { 0 }, file = { 0 };
    uint8_t fileId[16];
    uint64_t duration = (uint64_t)(endUs - startUs) * 10;
    uint16_t descriptors = (uint16_t)((in->hasSession ? 1 : 0) + (in->wearer[0] != '\0' ? 1 : 0));
    uint32_t frames = (uint32_t)((endUs - startUs) * FRAME_RATE / 1000000), i, entries = (uint32_t)((duration + 9999999) / 10000000), entry;
    uint32_t keyPacket = 0, keyCount = 0, maxCount = 0, *keyPackets, *keyCounts;
    uint8_t *frame, alarmEvents[4] = { 1, 0, 0, 0 };        /* UInt16 1 (version), UInt16 0 events */
    uint32_t width, height;
    size_t capacity;
    Packetizer packets = { { 0 } };
    FILE *f;
    int ok;

    /* the frames of the input's encoder, and for each second the packets of the key frame to
     * start from */
    ionstub_stream_size((uint32_t)in->streamId, &width, &height);
    capacity = ionstub_h264_frame_capacity(width, height);
    frame = malloc(capacity);
    frames = frame != NULL ? (frames > 0 ? frames : 1) : 0;
    entries = entries > 0 ? entries : 1;
    keyPackets = calloc(entries, sizeof(uint32_t));
    keyCounts = calloc(entries, sizeof(uint32_t));
    if (keyPackets == NULL || keyCounts == NULL)
        entries = 0;
    /* the first packet: the alarm events payload of stream 2, alone; media objects are numbered
     * in the order they are written (the events object 0, then the frames) */
    put_frame(&packets, 2, 0, alarmEvents, sizeof(alarmEvents), 0, 0);
    flush_packet(&packets);
    for (i = 0, entry = 0; i < frames; i++)
    {
        uint32_t timeMs = (uint32_t)((uint64_t)i * 1000 / FRAME_RATE), first;
        size_t size = ionstub_h264_access_unit(i, FRAME_RATE, width, height, frame, capacity);
        first = put_frame(&packets, 1, (uint8_t)(i + 1), frame, (uint32_t)size, timeMs, i % FRAME_RATE == 0);
        if (i % FRAME_RATE == 0)
        {
            keyPacket = first;
            keyCount = packets.count - first + (packets.payloads > 0 ? 1 : 0);
            maxCount = keyCount > maxCount ? keyCount : maxCount;
        }
        for (; entry < entries && (uint64_t)entry * 1000 <= timeMs; entry++)
        {
            keyPackets[entry] = keyPacket;
            keyCounts[entry] = keyCount;
        }
    }
    flush_packet(&packets);
    for (; entry < entries; entry++)
    {
        keyPackets[entry] = keyPacket;
        keyCounts[entry] = keyCount;
    }

    random_bytes(fileId, sizeof(fileId));

    put(&fileProps, fileId, 16);
    put_u64(&fileProps, 0);                                                   /* file size: set below */
    put_u64(&fileProps, FILETIME_UNIX_EPOCH + (uint64_t)startUs * 10);      /* creation date */
    put_u64(&fileProps, packets.count);                                       /* data packets */
    put_u64(&fileProps, duration);                                            /* play duration */
    put_u64(&fileProps, duration);                                            /* send duration */
    put_u64(&fileProps, 0);                                                   /* preroll (ms) */
    put_u32(&fileProps, 2);                                                   /* seekable */
    put_u32(&fileProps, PACKET_SIZE);
    put_u32(&fileProps, PACKET_SIZE);
    put_u32(&fileProps, 4000000);                                             /* max bitrate */

    put_video_media(&video);
    put_no_error_correction(&video);
    put_u64(&video, 0);                                                       /* time offset */
    put_u32(&video, 11 + 40);                                                 /* type-specific length */
    put_u32(&video, 0);                                                       /* error correction length */
    put_u16(&video, 1);                                                       /* stream number 1 */
    put_u32(&video, 0);                                                       /* reserved */
    put_u32(&video, width);
    put_u32(&video, height);
    put_u8(&video, 2);
    put_u16(&video, 40);                                                      /* format data size */
    put_u32(&video, 40);                                                      /* BITMAPINFOHEADER */
    put_u32(&video, width);
    put_u32(&video, height);
    put_u16(&video, 1);
    put_u16(&video, 24);
    put(&video, "h264", 4);
    put_u32(&video, 0);
    put_u32(&video, 0);
    put_u32(&video, 0);
    put_u32(&video, 0);
    put_u32(&video, 0);

    /* the alarm events stream: binary media of the alarm subtype (type-specific data: major
     * type, left zero, subtype, fixed-size samples, temporal compression, sample size, format
     * type, left zero, and no format data) */
    put_binary_media(&events);
    put_no_error_correction(&events);
    put_u64(&events, 0);                                                      /* time offset */
    put_u32(&events, 64);                                                     /* type-specific length */
    put_u32(&events, 0);                                                      /* error correction length */
    put_u16(&events, 2);                                                      /* stream number 2 */
    put_u32(&events, 0);                                                      /* reserved */
    put_u64(&events, 0);                                                      /* major type */
    put_u64(&events, 0);
    put_alarm_subtype(&events);
    put_u32(&events, 0);                                                      /* fixed-size samples */
    put_u32(&events, 0);                                                      /* temporal compression */
    put_u32(&events, 0);                                                      /* sample size */
    put_u64(&events, 0);                                                      /* format type */
    put_u64(&events, 0);
    put_u32(&events, 0);                                                      /* format data size */
    /* the alarm initial state: no alarm active (mask 0, no sources); no alarm definitions */
    put_u16(&initial, 0);

    put_u16(&content, descriptors);
    if (in->hasSession)
        put_descriptor(&content, "RecordingSessionId", in->session, 16);
    if (in->wearer[0] != '\0')
        put_descriptor(&content, "WearerId", in->wearer, (uint16_t)strlen(in->wearer));

    /* the encryption object: scheme 0, the clip is not encrypted (no key is set here) */
    put_u32(&encryption, 0);
    /* the header extension: the recorder's video stream info, the encoder's target bitrate and
     * frame rate */
    put_u32(&streamInfo, 4000000);
    put_u32(&streamInfo, FRAME_RATE);
    put_reserved_1(&extension);
    put_u16(&extension, 6);
    put_u32(&extension, (uint32_t)(24 + streamInfo.size));
    put_object(&extension, put_video_stream_info, &streamInfo);
    put_u32(&headerBody, descriptors > 0 ? 8 : 7);
    put_u8(&headerBody, 1);
    put_u8(&headerBody, 2);
    put_object(&headerBody, put_file_properties, &fileProps);
    put_object(&headerBody, put_stream_properties, &video);
    put_object(&headerBody, put_stream_properties, &events);
    put_object(&headerBody, put_alarm_definitions, &alarms);
    put_object(&headerBody, put_alarm_initial_state, &initial);
    put_object(&headerBody, put_encryption, &encryption);
    put_object(&headerBody, put_header_extension, &extension);
    if (descriptors > 0)
        put_object(&headerBody, put_extended_content, &content);


    put(&dataBody, fileId, 16);
    put_u64(&dataBody, packets.count);                                        /* total data packets */
    put_u16(&dataBody, 0x0101);
    put(&dataBody, packets.packets.data, packets.packets.size);

    put(&indexBody, fileId, 16);
    put_u64(&indexBody, 10000000);                                            /* entry interval: 1 s */
    put_u32(&indexBody, maxCount);                                            /* max packet count */
    put_u32(&indexBody, entries);
    for (entry = 0; entry < entries; entry++)
    {
        put_u32(&indexBody, keyPackets[entry]);
        put_u16(&indexBody, (uint16_t)keyCounts[entry]);
    }
    free(frame);
    free(keyPackets);
    free(keyCounts);
    free(packets.packets.data);
    free(packets.body.data);

    put_object(&file, put_header, &headerBody);
    put_object(&file, put_data, &dataBody);
    put_object(&file, put_simple_index, &indexBody);
    /* the file size field of the file properties: header object (30) + its 24-byte header + file id */
    if (file.data != NULL)
    {
        uint64_t size = file.size;
        memcpy(file.data + 30 + 24 + 16, &size, sizeof(size));
    }

    f = fopen(path, "wb");
    ok = f != NULL && file.data != NULL && fwrite(file.data, 1, file.size, f) == file.size;
    if (f != NULL)
        ok = (fclose(f) == 0) && ok;
    free(fileProps.data);
    free(video.data);
    free(events.data);
    free(initial.data);
    free(content.data);
    free(encryption.data);
    free(streamInfo.data);
    free(extension.data);
    free(headerBody.data);
    free(dataBody.data);
    free(indexBody.data);
    free(file.data);
    return ok ? 0 : -1;
}

/* Writes the clip of a recording that ends now and reports it; the recording goes on in a new
 * clip when restart is set. Called with the recorder's lock held. */
static void close_clip(Recorder *r, int id, RecorderInput *in, int restart, int endOfSession)
{
    char dir[4608], path[4700], created[64], input[64];
    int64_t endUs = now_us();
    time_t start = (time_t)(in->startUs / 1000000);
    struct tm tm;
    IonVariantWriter names, values;

    gmtime_r(&start, &tm);
    snprintf(dir, sizeof(dir), "%s/%s/videoinput_%d-%d/%04d-%02d-%02d", r->storage, in->serial, in->input, in->board,
             tm.tm_year + 1900, tm.tm_mon + 1, tm.tm_mday);
    snprintf(path, sizeof(path), "%s/%02d%02d%02d_%d.asf", dir, tm.tm_hour, tm.tm_min, tm.tm_sec, id);
    snprintf(created, sizeof(created), "%04d-%02d-%02dT%02d:%02d:%02d.%03dZ", tm.tm_year + 1900, tm.tm_mon + 1, tm.tm_mday,
             tm.tm_hour, tm.tm_min, tm.tm_sec, (int)((in->startUs / 1000) % 1000));

    if (r->storage[0] == '\0' || make_dirs(dir) != 0 || write_clip(path, in, in->startUs, endUs) != 0)
    {
        ionstub_note("recorder: cannot write the clip %s", path);
    }
    else
    {
        ionstub_vl_begin(&names);
        ionstub_vl_begin(&values);
        ionstub_vl_add_string8(&names, 0, "clip");
        ionstub_vl_add_string8(&values, 0, path);
        ionstub_vl_add_string8(&names, 1, "action");
        ionstub_vl_add_string8(&values, 1, "updated");
        ionstub_vl_add_string8(&names, 2, "creationtime");
        ionstub_vl_add_string8(&values, 2, created);
        ionstub_vl_add_string8(&names, 3, "duration");
        ionstub_vl_add_int64(&values, 3, (endUs - in->startUs) * 10);
        ionstub_vl_add_string8(&names, 4, "lockstate");
        ionstub_vl_add_string8(&values, 4, "Unlocked");
        ionstub_vl_add_string8(&names, 5, "hasaudio");
        ionstub_vl_add_int32(&values, 5, 0);
        ionstub_vl_add_string8(&names, 6, "endofsession");
        ionstub_vl_add_int32(&values, 6, endOfSession);
        ionstub_event_post("Recorder", "System/RecorderClipUpdated", in->board, 0, ionstub_vl_end(&names), ionstub_vl_end(&values));
        /* the archive holds the input (unit: the serial's folder), which playback can open */
        snprintf(input, sizeof(input), "videoinput_%d:%d", in->input, in->board);
        ionstub_vl_begin(&names);
        ionstub_vl_begin(&values);
        ionstub_vl_add_string8(&names, 0, "unit");
        ionstub_vl_add_string8(&values, 0, in->serial);
        ionstub_vl_add_string8(&names, 1, "input");
        ionstub_vl_add_string8(&values, 1, input);
        ionstub_vl_add_string8(&names, 2, "action");
        ionstub_vl_add_string8(&values, 2, "added");
        ionstub_event_post("Recorder", "System/VideoArchiveInputUpdated", in->board, 0, ionstub_vl_end(&names), ionstub_vl_end(&values));
    }
    in->recording = restart;
    in->startUs = endUs;
}

/* IntPtr IonRecorderCreateInstance() */
ION_EXPORT void *IonRecorderCreateInstance(void)
{
    Recorder *r = calloc(1, sizeof(*r));
    if (r != NULL)
        pthread_mutex_init(&r->lock, NULL);
    return r;
}

/* void IonRecorderDeleteInstance(IntPtr instance) */
ION_EXPORT void IonRecorderDeleteInstance(void *instance)
{
    Recorder *r = instance;
    if (r == NULL)
        return;
    pthread_mutex_destroy(&r->lock);
    free(r);
}

/* void IonRecorderStart(IntPtr instance, int id) */
ION_EXPORT void IonRecorderStart(void *instance, int32_t id)
{
    Recorder *r = instance;
    RecorderInput *in;
    if (r == NULL)
        return;
    pthread_mutex_lock(&r->lock);
    in = input_of(r, id);
    if (in != NULL && !in->recording)
    {
        in->recording = 1;
        in->startUs = now_us();
    }
    pthread_mutex_unlock(&r->lock);
}

/* void IonRecorderStop(IntPtr instance, int id) */
ION_EXPORT void IonRecorderStop(void *instance, int32_t id)
{
    Recorder *r = instance;
    RecorderInput *in;
    if (r == NULL)
        return;
    pthread_mutex_lock(&r->lock);
    in = input_of(r, id);
    if (in != NULL && in->recording)
        close_clip(r, id, in, 0, 1);
    pthread_mutex_unlock(&r->lock);
}

/* void IonRecorderTriggerFileClose(IntPtr instance, int id) */
ION_EXPORT void IonRecorderTriggerFileClose(void *instance, int32_t id)
{
    Recorder *r = instance;
    RecorderInput *in;
    if (r == NULL)
        return;
    pthread_mutex_lock(&r->lock);
    in = input_of(r, id);
    if (in != NULL && in->recording)
        close_clip(r, id, in, 1, 0);
    pthread_mutex_unlock(&r->lock);
}

/* void IonRecorderSetStorageParams(IntPtr, string storagePath, uint minFileDuration, uint maxFileDuration,
 * uint maxFileSize, bool useLocalTime, uint recEventId, bool simpleMode) */
ION_EXPORT void IonRecorderSetStorageParams(void *instance, const char *storagePath, uint32_t minFileDuration, uint32_t maxFileDuration,
                                            uint32_t maxFileSize, int32_t useLocalTime, uint32_t recEventId, int32_t simpleMode)
{
    Recorder *r = instance;
    (void)minFileDuration; (void)maxFileDuration; (void)maxFileSize; (void)useLocalTime; (void)recEventId; (void)simpleMode;
    if (r == NULL)
        return;
    pthread_mutex_lock(&r->lock);
    copy_text(r->storage, sizeof(r->storage), storagePath);
    pthread_mutex_unlock(&r->lock);
}

/* int IonRecorderRegisterVideoSource(IntPtr, string deviceSerial, int board, int input, int streamId,
 * string friendlyCameraName, int isPreBuffered): the input's id (1..32), -1 when all are used */
ION_EXPORT int32_t IonRecorderRegisterVideoSource(void *instance, const char *deviceSerial, int32_t board, int32_t input, int32_t streamId,
                                                  const char *friendlyCameraName, int32_t isPreBuffered)
{
    Recorder *r = instance;
    int32_t id;
    (void)isPreBuffered;
    if (r == NULL)
        return -1;
    pthread_mutex_lock(&r->lock);
    for (id = 1; id <= MAX_INPUTS && r->inputs[id].used; id++)
        ;
    if (id <= MAX_INPUTS)
    {
        RecorderInput *in = &r->inputs[id];
        memset(in, 0, sizeof(*in));
        in->used = 1;
        copy_text(in->serial, sizeof(in->serial), deviceSerial);
        for (char *c = in->serial; *c; c++)
            *c = (char)tolower((unsigned char)*c);
        copy_text(in->name, sizeof(in->name), friendlyCameraName);
        in->board = board;
        in->input = input;
        in->streamId = streamId;
    }
    else
    {
        id = -1;
    }
    pthread_mutex_unlock(&r->lock);
    return id;
}

/* void IonRecorderUnregisterVideoSource(IntPtr, int id): a running recording ends with its clip */
ION_EXPORT void IonRecorderUnregisterVideoSource(void *instance, int32_t id)
{
    Recorder *r = instance;
    RecorderInput *in;
    if (r == NULL)
        return;
    pthread_mutex_lock(&r->lock);
    in = input_of(r, id);
    if (in != NULL)
    {
        if (in->recording)
            close_clip(r, id, in, 0, 1);
        in->used = 0;
    }
    pthread_mutex_unlock(&r->lock);
}

/* void IonRecorderUpdateMediaAssociation(IntPtr, int id, int audioStreamId): no audio is recorded */
ION_EXPORT void IonRecorderUpdateMediaAssociation(void *instance, int32_t id, int32_t audioStreamId) { (void)instance; (void)id; (void)audioStreamId; }

/* void IonRecorderUpdateFriendlyCameraName(IntPtr, int id, string friendlyCameraName) */
ION_EXPORT void IonRecorderUpdateFriendlyCameraName(void *instance, int32_t id, const char *friendlyCameraName)
{
    Recorder *r = instance;
    RecorderInput *in;
    if (r == NULL)
        return;
    pthread_mutex_lock(&r->lock);
    in = input_of(r, id);
    if (in != NULL)
        copy_text(in->name, sizeof(in->name), friendlyCameraName);
    pthread_mutex_unlock(&r->lock);
}

/* void IonRecorderMuteAudio(IntPtr, int id, int mute) */
ION_EXPORT void IonRecorderMuteAudio(void *instance, int32_t id, int32_t mute) { (void)instance; (void)id; (void)mute; }

/* SignatureFormat IonRecorderGetSupportedSignatureFormat(IntPtr): SHA256 per frame and file */
ION_EXPORT int32_t IonRecorderGetSupportedSignatureFormat(void *instance) { (void)instance; return 1; }

/* [I1] bool IonRecorderSetSignatureFormat(IntPtr, SignatureFormat) */
ION_EXPORT uint8_t IonRecorderSetSignatureFormat(void *instance, int32_t format)
{
    Recorder *r = instance;
    if (r == NULL || (format & ~1) != 0)
        return 0;
    r->signature = format;
    return 1;
}

/* void IonRecorderSetEncryptionKey(IntPtr, string key, EncryptionType type): the stand-in writes its
 * clips unencrypted (encryption scheme 0) */
ION_EXPORT void IonRecorderSetEncryptionKey(void *instance, const char *key, int32_t type) { (void)instance; (void)key; (void)type; }

/* void IonRecorderSetDeviceName(IntPtr, string deviceName) */
ION_EXPORT void IonRecorderSetDeviceName(void *instance, const char *deviceName)
{
    Recorder *r = instance;
    if (r == NULL)
        return;
    pthread_mutex_lock(&r->lock);
    copy_text(r->deviceName, sizeof(r->deviceName), deviceName);
    pthread_mutex_unlock(&r->lock);
}

/* void IonRecorderSetAlarmsDefinition(IntPtr, IntPtr variant) */
ION_EXPORT void IonRecorderSetAlarmsDefinition(void *instance, const void *variant) { (void)instance; (void)variant; }
/* void IonRecorderAddAlarmsDefinition(IntPtr, int alarmId, string alarmName) */
ION_EXPORT void IonRecorderAddAlarmsDefinition(void *instance, int32_t alarmId, const char *alarmName) { (void)instance; (void)alarmId; (void)alarmName; }
/* void IonRecorderTriggerAlarm(IntPtr, int id, int alarmId, int on, string pSource, ulong timestamp) */
ION_EXPORT void IonRecorderTriggerAlarm(void *instance, int32_t id, int32_t alarmId, int32_t on, const char *pSource, uint64_t timestamp)
{
    (void)instance; (void)id; (void)alarmId; (void)on; (void)pSource; (void)timestamp;
}

/* bool IonRecorderGetFirstIframeTs(IntPtr, int id, ref ulong timestamp) (Win32 BOOL): no frame was buffered */
ION_EXPORT int32_t IonRecorderGetFirstIframeTs(void *instance, int32_t id, uint64_t *timestamp) { (void)instance; (void)id; (void)timestamp; return 0; }

/* bool IonRecorderGetRecordingStartWall(IntPtr, int id, ref ulong wallUs) (Win32 BOOL): the wall
 * clock (us since 1970) at which the input's recording started */
ION_EXPORT int32_t IonRecorderGetRecordingStartWall(void *instance, int32_t id, uint64_t *wallUs)
{
    Recorder *r = instance;
    RecorderInput *in;
    int32_t found = 0;
    if (r == NULL)
        return 0;
    pthread_mutex_lock(&r->lock);
    in = input_of(r, id);
    if (in != NULL && in->recording)
    {
        *wallUs = (uint64_t)in->startUs;
        found = 1;
    }
    pthread_mutex_unlock(&r->lock);
    return found;
}

/* void IonRecorderSetSavePreBuffered(IntPtr, int id, uint duration, ulong lastTimestamp, ulong mainStartWall) */
ION_EXPORT void IonRecorderSetSavePreBuffered(void *instance, int32_t id, uint32_t duration, uint64_t lastTimestamp, uint64_t mainStartWall)
{
    (void)instance; (void)id; (void)duration; (void)lastTimestamp; (void)mainStartWall;
}

/* void IonRecorderUpdateMetadata(IntPtr, int id, string metadata) */
ION_EXPORT void IonRecorderUpdateMetadata(void *instance, int32_t id, const char *metadata) { (void)instance; (void)id; (void)metadata; }

/* void IonRecorderUpdateWearerId(IntPtr, int id, string wearerId) */
ION_EXPORT void IonRecorderUpdateWearerId(void *instance, int32_t id, const char *wearerId)
{
    Recorder *r = instance;
    RecorderInput *in;
    if (r == NULL)
        return;
    pthread_mutex_lock(&r->lock);
    in = input_of(r, id);
    if (in != NULL)
        copy_text(in->wearer, sizeof(in->wearer), wearerId);
    pthread_mutex_unlock(&r->lock);
}

/* void IonRecorderUpdateRecordingSession(IntPtr, int id, byte[] sessionId): the 16 bytes of the session Guid */
ION_EXPORT void IonRecorderUpdateRecordingSession(void *instance, int32_t id, const uint8_t *sessionId)
{
    Recorder *r = instance;
    RecorderInput *in;
    if (r == NULL || sessionId == NULL)
        return;
    pthread_mutex_lock(&r->lock);
    in = input_of(r, id);
    if (in != NULL)
    {
        memcpy(in->session, sessionId, 16);
        in->hasSession = 1;
    }
    pthread_mutex_unlock(&r->lock);
}

/* ---- MP4 converter ---- */

enum { CODEC_INVALID, CODEC_H264, CODEC_H265, CODEC_AAC, CODEC_NO_AUDIO };   /* LibWrap.CodecType */
#define MP4_TIMESCALE 10000   /* the time base of the frames Mp4Converter sends */

typedef struct
{
    FILE *file;
    long mdatStart;
    int32_t codec;
    int32_t width;
    int32_t height;
    uint32_t samples;
    Buffer sizes;               /* uint32 per sample */
    Buffer times;               /* int64 pts per sample */
    Buffer keys;                /* uint32 number (from 1) of each key sample */
    uint32_t keyCount;
    Buffer sps;
    Buffer pps;
} Converter;

static void put_be16(Buffer *b, uint16_t v) { uint8_t x[2] = { (uint8_t)(v >> 8), (uint8_t)v }; put(b, x, 2); }
static void put_be32(Buffer *b, uint32_t v) { uint8_t x[4] = { (uint8_t)(v >> 24), (uint8_t)(v >> 16), (uint8_t)(v >> 8), (uint8_t)v }; put(b, x, 4); }

/* Starts a box (its size is written by box_end) and returns where it starts. */
static size_t box_begin(Buffer *b, const char *type, int fullBox, uint32_t flags)
{
    size_t start = b->size;
    put_be32(b, 0);
    put(b, type, 4);
    if (fullBox)
        put_be32(b, flags);     /* version 0 and flags */
    return start;
}

static void box_end(Buffer *b, size_t start)
{
    uint32_t size = (uint32_t)(b->size - start);
    if (b->data == NULL)
        return;
    b->data[start] = (uint8_t)(size >> 24);
    b->data[start + 1] = (uint8_t)(size >> 16);
    b->data[start + 2] = (uint8_t)(size >> 8);
    b->data[start + 3] = (uint8_t)size;
}

static void put_matrix(Buffer *b)
{
    static const uint32_t unity[9] = { 0x10000, 0, 0, 0, 0x10000, 0, 0, 0, 0x40000000 };
    int i;
    for (i = 0; i < 9; i++)
        put_be32(b, unity[i]);
}

/* The moov box of the converted file: one video track whose samples lie one after the other in
 * a single chunk at chunkOffset. */
static void put_moov(Buffer *b, const Converter *c, uint32_t chunkOffset)
{
    const uint32_t *sizes = (const uint32_t *)c->sizes.data;
    const int64_t *times = (const int64_t *)c->times.data;
    uint32_t i, runs = 0, last = MP4_TIMESCALE / 30, duration;
    size_t moov, trak, mdia, minf, dinf, stbl, stsd, entry, config, stts, runsAt;
    int zeros[10] = { 0 };

    duration = c->samples > 0 ? (uint32_t)(times[c->samples - 1] - times[0]) : 0;
    if (c->samples > 1)
        last = (uint32_t)(times[c->samples - 1] - times[c->samples - 2]);
    duration += c->samples > 0 ? last : 0;

    moov = box_begin(b, "moov", 0, 0);
    box_begin(b, "mvhd", 1, 0);
    put_be32(b, 0);
    put_be32(b, 0);
    put_be32(b, MP4_TIMESCALE);
    put_be32(b, duration);
    put_be32(b, 0x10000);                       /* rate 1.0 */
    put_be16(b, 0x100);                         /* volume 1.0 */
    put(b, zeros, 10);
    put_matrix(b);
    put(b, zeros, 24);
    put_be32(b, 2);                             /* next track id */
    box_end(b, moov + 8);

    trak = box_begin(b, "trak", 0, 0);
    box_begin(b, "tkhd", 1, 3);                 /* enabled, in movie */
    put_be32(b, 0);
    put_be32(b, 0);
    put_be32(b, 1);                             /* track id */
    put_be32(b, 0);
    put_be32(b, duration);
    put(b, zeros, 16);                          /* reserved, layer, group, volume, reserved */
    put_matrix(b);
    put_be32(b, (uint32_t)c->width << 16);
    put_be32(b, (uint32_t)c->height << 16);
    box_end(b, trak + 8);

    mdia = box_begin(b, "mdia", 0, 0);
    box_begin(b, "mdhd", 1, 0);
    put_be32(b, 0);
    put_be32(b, 0);
    put_be32(b, MP4_TIMESCALE);
    put_be32(b, duration);
    put_be16(b, 0x55C4);                        /* language "und" */
    put_be16(b, 0);
    box_end(b, mdia + 8);
    {
        size_t hdlr = box_begin(b, "hdlr", 1, 0);
        put_be32(b, 0);
        put(b, "vide", 4);
        put(b, zeros, 12);
        put(b, "VideoHandler", 13);
        box_end(b, hdlr);
    }

    minf = box_begin(b, "minf", 0, 0);
    box_begin(b, "vmhd", 1, 1);
    put(b, zeros, 8);
    box_end(b, minf + 8);
    dinf = box_begin(b, "dinf", 0, 0);
    box_begin(b, "dref", 1, 0);
    put_be32(b, 1);
    box_end(b, box_begin(b, "url ", 1, 1));     /* the media is in this file */
    box_end(b, dinf + 8);
    box_end(b, dinf);

    stbl = box_begin(b, "stbl", 0, 0);
    stsd = box_begin(b, "stsd", 1, 0);
    put_be32(b, 1);
    entry = box_begin(b, c->codec == CODEC_H265 ? "hev1" : "avc1", 0, 0);
    put(b, zeros, 6);
    put_be16(b, 1);                             /* data reference index */
    put(b, zeros, 16);
    put_be16(b, (uint16_t)c->width);
    put_be16(b, (uint16_t)c->height);
    put_be32(b, 0x480000);                      /* 72 dpi */
    put_be32(b, 0x480000);
    put_be32(b, 0);
    put_be16(b, 1);                             /* frame count */
    put(b, zeros, 32);                          /* compressor name */
    put_be16(b, 0x18);                          /* depth */
    put_be16(b, 0xFFFF);
    if (c->codec == CODEC_H264 && c->sps.size >= 4 && c->pps.size > 0)
    {
        config = box_begin(b, "avcC", 0, 0);
        put_u8(b, 1);
        put(b, c->sps.data + 1, 3);             /* profile, compatibility, level */
        put_u8(b, 0xFF);                        /* 4-byte NAL lengths */
        put_u8(b, 0xE1);                        /* one SPS */
        put_be16(b, (uint16_t)c->sps.size);
        put(b, c->sps.data, c->sps.size);
        put_u8(b, 1);                           /* one PPS */
        put_be16(b, (uint16_t)c->pps.size);
        put(b, c->pps.data, c->pps.size);
        box_end(b, config);
    }
    box_end(b, entry);
    box_end(b, stsd);

    stts = box_begin(b, "stts", 1, 0);
    runsAt = b->size;
    put_be32(b, 0);
    for (i = 0; i < c->samples;)
    {
        uint32_t delta = i + 1 < c->samples ? (uint32_t)(times[i + 1] - times[i]) : last, count = 0;
        while (i < c->samples && (i + 1 < c->samples ? (uint32_t)(times[i + 1] - times[i]) : last) == delta)
        {
            count++;
            i++;
        }
        put_be32(b, count);
        put_be32(b, delta);
        runs++;
    }
    if (b->data != NULL)
    {
        b->data[runsAt] = (uint8_t)(runs >> 24); b->data[runsAt + 1] = (uint8_t)(runs >> 16);
        b->data[runsAt + 2] = (uint8_t)(runs >> 8); b->data[runsAt + 3] = (uint8_t)runs;
    }
    box_end(b, stts);
    {
        size_t stss = box_begin(b, "stss", 1, 0), stsz, stsc, stco;
        put_be32(b, c->keyCount);
        for (i = 0; i < c->keyCount; i++)
            put_be32(b, ((const uint32_t *)c->keys.data)[i]);
        box_end(b, stss);
        stsz = box_begin(b, "stsz", 1, 0);
        put_be32(b, 0);
        put_be32(b, c->samples);
        for (i = 0; i < c->samples; i++)
            put_be32(b, sizes[i]);
        box_end(b, stsz);
        stsc = box_begin(b, "stsc", 1, 0);
        put_be32(b, 1);
        put_be32(b, 1);                         /* first chunk */
        put_be32(b, c->samples);                /* samples per chunk */
        put_be32(b, 1);                         /* sample description */
        box_end(b, stsc);
        stco = box_begin(b, "stco", 1, 0);
        put_be32(b, 1);
        put_be32(b, chunkOffset);
        box_end(b, stco);
    }
    box_end(b, stbl);
    box_end(b, minf);
    box_end(b, mdia);
    box_end(b, trak);
    box_end(b, moov);
}

static void converter_reset(Converter *c)
{
    free(c->sizes.data);
    free(c->times.data);
    free(c->keys.data);
    free(c->sps.data);
    free(c->pps.data);
    memset(&c->samples, 0, sizeof(*c) - offsetof(Converter, samples));
}

/* IntPtr FfmpegConverterInit() */
ION_EXPORT void *FfmpegConverterInit(void) { return calloc(1, sizeof(Converter)); }

/* int FfmpegConverterCreateMp4File(IntPtr, string fileName, CodecType video, CodecType audio, int width, int height,
 * int audioSampleRate, int framerate): 0, or -1 when the file cannot be created; the video track
 * only (the recorder writes no audio) */
ION_EXPORT int32_t FfmpegConverterCreateMp4File(void *converter, const char *fileName, int32_t videoCodecType, int32_t audioCodecType,
                                                int32_t videoWidth, int32_t videoHeight, int32_t audioSampleRate, int32_t framerate)
{
    static const uint8_t ftyp[] = { 0, 0, 0, 24, 'f', 't', 'y', 'p', 'i', 's', 'o', 'm', 0, 0, 2, 0,
                                    'i', 's', 'o', 'm', 'm', 'p', '4', '1' };
    static const uint8_t mdat[] = { 0, 0, 0, 8, 'm', 'd', 'a', 't' };
    Converter *c = converter;
    (void)audioCodecType; (void)audioSampleRate; (void)framerate;
    if (c == NULL || fileName == NULL || (videoCodecType != CODEC_H264 && videoCodecType != CODEC_H265) || (c->file = fopen(fileName, "wb")) == NULL)
        return -1;
    converter_reset(c);
    c->codec = videoCodecType;
    c->width = videoWidth;
    c->height = videoHeight;
    fwrite(ftyp, 1, sizeof(ftyp), c->file);
    c->mdatStart = ftell(c->file);
    fwrite(mdat, 1, sizeof(mdat), c->file);
    return 0;
}

/* int FfmpegConverterSendFrame(IntPtr, long pts, long dts, long duration, int framerate, byte[] data, int size, CodecType):
 * a video frame (Annex B) becomes one sample of length-prefixed NAL units; the first SPS and PPS
 * go into the avcC */
ION_EXPORT int32_t FfmpegConverterSendFrame(void *converter, int64_t pts, int64_t dts, int64_t duration, int32_t framerate,
                                            const uint8_t *data, int32_t size, int32_t codecType)
{
    Converter *c = converter;
    int32_t i = 0, start, end;
    uint32_t sampleSize = 0;
    int key = 0;
    (void)dts; (void)duration; (void)framerate;
    if (c == NULL || c->file == NULL || size < 0)
        return -1;
    if (codecType != c->codec)
        return 0;
    while (i + 3 <= size)
    {
        /* the NAL unit after the start code at i runs to the next start code (or the end) */
        if (!(data[i] == 0 && data[i + 1] == 0 && data[i + 2] == 1))
        {
            i++;
            continue;
        }
        start = i + 3;
        for (end = start; end + 3 <= size && !(data[end] == 0 && data[end + 1] == 0 && (data[end + 2] == 1 || (data[end + 2] == 0 && end + 3 < size && data[end + 3] == 1))); end++)
            ;
        if (end + 3 > size)
            end = size;
        if (end > start)
        {
            uint8_t length[4] = { (uint8_t)((end - start) >> 24), (uint8_t)((end - start) >> 16), (uint8_t)((end - start) >> 8), (uint8_t)(end - start) };
            int type = c->codec == CODEC_H264 ? (data[start] & 0x1F) : ((data[start] >> 1) & 0x3F);
            if (fwrite(length, 1, 4, c->file) != 4 || fwrite(data + start, 1, (size_t)(end - start), c->file) != (size_t)(end - start))
                return -1;
            sampleSize += 4 + (uint32_t)(end - start);
            if (c->codec == CODEC_H264 ? type == 5 : (type >= 16 && type <= 21))
                key = 1;
            if (c->codec == CODEC_H264 && type == 7 && c->sps.size == 0)
                put(&c->sps, data + start, (size_t)(end - start));
            if (c->codec == CODEC_H264 && type == 8 && c->pps.size == 0)
                put(&c->pps, data + start, (size_t)(end - start));
        }
        i = end;
    }
    if (sampleSize == 0)
        return 0;
    put(&c->sizes, &sampleSize, sizeof(sampleSize));
    put(&c->times, &pts, sizeof(pts));
    c->samples++;
    if (key)
    {
        put(&c->keys, &c->samples, sizeof(c->samples));
        c->keyCount++;
    }
    return 0;
}

/* int FfmpegAddMetadata(IntPtr, string title, string content) */
ION_EXPORT int32_t FfmpegAddMetadata(void *converter, const char *title, const char *content) { (void)title; (void)content; return converter != NULL ? 0 : -1; }

/* int FfmpegConverterCloseMp4File(IntPtr): writes the size of the mdat box and the moov box */
ION_EXPORT int32_t FfmpegConverterCloseMp4File(void *converter)
{
    Converter *c = converter;
    long end;
    uint32_t size;
    uint8_t be[4];
    Buffer moov = { 0 };
    int ok;
    if (c == NULL || c->file == NULL)
        return -1;
    end = ftell(c->file);
    size = (uint32_t)(end - c->mdatStart);
    be[0] = (uint8_t)(size >> 24); be[1] = (uint8_t)(size >> 16); be[2] = (uint8_t)(size >> 8); be[3] = (uint8_t)size;
    put_moov(&moov, c, (uint32_t)c->mdatStart + 8);
    ok = moov.data != NULL && fwrite(moov.data, 1, moov.size, c->file) == moov.size;
    fseek(c->file, c->mdatStart, SEEK_SET);
    ok = fwrite(be, 1, 4, c->file) == 4 && ok;
    ok = fclose(c->file) == 0 && ok;
    free(moov.data);
    c->file = NULL;
    converter_reset(c);
    return ok ? 0 : -1;
}

/* int FfmpegConverterDestroy(IntPtr) */
ION_EXPORT int32_t FfmpegConverterDestroy(void *converter)
{
    Converter *c = converter;
    if (c == NULL)
        return -1;
    if (c->file != NULL)
        fclose(c->file);
    converter_reset(c);
    free(c);
    return 0;
}
