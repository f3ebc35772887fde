/*
 * Stand-in for the stream id generator of Ion.Unmanaged (DllImport "libIon.Unmanaged",
 * Ion.Framework's Core/StreamIdGenerator.cs): packs the source of a media or serial stream into a
 * 32-bit id and unpacks it. Layout (the fields the managed side decodes itself are fixed by it):
 *   bits 24-31  stream type (StreamIdGeneratorStreamType; 7 = external serial port)
 *   local streams: bits 16-23 board id + 1 (so no valid id is 0, the invalid id),
 *                  bits 12-15 cpu id
 *     video input:  bits 8-11 compression, bits 6-7 video source (encoder) index, bits 4-5 data
 *                   type, bits 0-3 local instance
 *     video output: bits 6-11 decoder instance, bits 0-5 local instance
 *     audio, serial: bits 0-11 local instance
 *   external streams: bits 12-23 external device id, bits 0-11 local instance
 *   playback: bits 0-23 archive id; the tracks of a playback instance: bit 23 set for the audio
 *             track, bits 0-22 the instance
 * External device ids are handed out from 1 per distinct device address, for the life of the
 * process.
 */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include "ionstub.h"

enum
{
    TYPE_VIDEO_INPUT, TYPE_VIDEO_OUTPUT, TYPE_AUDIO_INPUT, TYPE_AUDIO_OUTPUT, TYPE_SERIAL,
    TYPE_EXTERNAL_VIDEO_INPUT, TYPE_VIDEO_PLAYBACK, TYPE_EXTERNAL_SERIAL
};

#define BOARD_LOCAL 0xfffd
#define MAX_DEVICES 0xfff

typedef struct { int32_t BoardId; int32_t CpuId; } BoardInfoBoardCpuInfo;

extern int32_t GetLocalBoardId(void);

static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;
static char *s_devices[MAX_DEVICES + 1];
static uint32_t s_deviceCount;

static uint32_t local_stream(uint32_t type, int32_t board, uint32_t low)
{
    if (board == BOARD_LOCAL)
        board = GetLocalBoardId();
    /* The cpu of a local instance is the board's first cpu, the only one the stand-in has. */
    return (type << 24) | (((uint32_t)(board + 1) & 0xff) << 16) | (0u << 12) | (low & 0xfff);
}

static uint32_t external_stream(uint32_t type, uint32_t deviceId, uint32_t localInst)
{
    return (type << 24) | ((deviceId & 0xfff) << 12) | (localInst & 0xfff);
}

/* uint GetVideoInputStreamId(BoardInfoBoard, uint LocalInst, StreamIdGeneratorVideoCompression, StreamIdGeneratorVideoDataType) */
ION_EXPORT uint32_t GetVideoInputStreamId(int32_t BoardId, uint32_t LocalInst, int32_t Compression, int32_t Type)
{
    return local_stream(TYPE_VIDEO_INPUT, BoardId, (((uint32_t)Compression & 0xf) << 8) | (((uint32_t)Type & 0x3) << 4) | (LocalInst & 0xf));
}

/* uint GetVideoSourceStreamId(BoardInfoBoard, uint LocalInst, uint VideoSourceIndex, StreamIdGeneratorVideoCompression,
 * StreamIdGeneratorVideoDataType) */
ION_EXPORT uint32_t GetVideoSourceStreamId(int32_t BoardId, uint32_t LocalInst, uint32_t VideoSourceIndex, int32_t Compression, int32_t Type)
{
    return local_stream(TYPE_VIDEO_INPUT, BoardId, (((uint32_t)Compression & 0xf) << 8) | ((VideoSourceIndex & 0x3) << 6)
                        | (((uint32_t)Type & 0x3) << 4) | (LocalInst & 0xf));
}

/* uint GetVideoSourceIndex(uint StreamId): 0 for other streams than a video input's */
ION_EXPORT uint32_t GetVideoSourceIndex(uint32_t StreamId)
{
    return (StreamId >> 24) == TYPE_VIDEO_INPUT ? (StreamId >> 6) & 0x3 : 0;
}

/* uint GetPlaybackStreamId(uint PlaybackInstance, StreamIdGeneratorTrackId Track (0 video, 1 audio)) */
ION_EXPORT uint32_t GetPlaybackStreamId(uint32_t PlaybackInstance, int32_t Track)
{
    return ((uint32_t)TYPE_VIDEO_PLAYBACK << 24) | (Track == 1 ? 0x800000u : 0) | (PlaybackInstance & 0x7fffff);
}

/* uint GetVideoOutputStreamId(BoardInfoBoard, uint LocalInst, uint DecInst) */
ION_EXPORT uint32_t GetVideoOutputStreamId(int32_t BoardId, uint32_t LocalInst, uint32_t DecInst)
{
    return local_stream(TYPE_VIDEO_OUTPUT, BoardId, ((DecInst & 0x3f) << 6) | (LocalInst & 0x3f));
}

/* uint GetAudioInputStreamId(BoardInfoBoard, uint LocalInst) */
ION_EXPORT uint32_t GetAudioInputStreamId(int32_t BoardId, uint32_t LocalInst)
{
    return local_stream(TYPE_AUDIO_INPUT, BoardId, LocalInst);
}

/* uint GetAudioOutputStreamId(BoardInfoBoard, uint LocalInst) */
ION_EXPORT uint32_t GetAudioOutputStreamId(int32_t BoardId, uint32_t LocalInst)
{
    return local_stream(TYPE_AUDIO_OUTPUT, BoardId, LocalInst);
}

/* uint GetSerialPortStreamId(BoardInfoBoard, uint LocalInst) */
ION_EXPORT uint32_t GetSerialPortStreamId(int32_t BoardId, uint32_t LocalInst)
{
    return local_stream(TYPE_SERIAL, BoardId, LocalInst);
}

/* uint GetVideoPlaybackStreamId(uint UniqueArchiveId) */
ION_EXPORT uint32_t GetVideoPlaybackStreamId(uint32_t UniqueArchiveId)
{
    return ((uint32_t)TYPE_VIDEO_PLAYBACK << 24) | (UniqueArchiveId & 0xffffff);
}

/* uint GetExternalVideoInputStreamId(uint DeviceId, uint LocalInst) */
ION_EXPORT uint32_t GetExternalVideoInputStreamId(uint32_t DeviceId, uint32_t LocalInst)
{
    return external_stream(TYPE_EXTERNAL_VIDEO_INPUT, DeviceId, LocalInst);
}

/* uint GetExternalSerialPortStreamId(uint DeviceId, uint LocalInst) */
ION_EXPORT uint32_t GetExternalSerialPortStreamId(uint32_t DeviceId, uint32_t LocalInst)
{
    return external_stream(TYPE_EXTERNAL_SERIAL, DeviceId, LocalInst);
}

/* uint GetExternalDeviceId(string DeviceAddr): the same address always gives the same id;
 * 0 when the address is null or the 4095 ids are used up. */
ION_EXPORT uint32_t GetExternalDeviceId(const char *DeviceAddr)
{
    uint32_t id = 0, i;
    if (DeviceAddr == NULL)
        return 0;
    pthread_mutex_lock(&s_lock);
    for (i = 1; i <= s_deviceCount && id == 0; i++)
    {
        if (strcmp(s_devices[i], DeviceAddr) == 0)
            id = i;
    }
    if (id == 0 && s_deviceCount < MAX_DEVICES && (s_devices[s_deviceCount + 1] = strdup(DeviceAddr)) != NULL)
        id = ++s_deviceCount;
    pthread_mutex_unlock(&s_lock);
    return id;
}

static int is_external(uint32_t StreamId)
{
    uint32_t type = StreamId >> 24;
    return type == TYPE_EXTERNAL_VIDEO_INPUT || type == TYPE_EXTERNAL_SERIAL || type == TYPE_VIDEO_PLAYBACK;
}

/* BoardInfoBoard GetBoardId(uint StreamId): BOARDINFO_BOARD_INVALID (-1) for external streams */
ION_EXPORT int32_t GetBoardId(uint32_t StreamId)
{
    return is_external(StreamId) ? -1 : (int32_t)((StreamId >> 16) & 0xff) - 1;
}

/* BoardInfoBoardCpuInfo GetBoardCpuId(uint StreamId) */
ION_EXPORT BoardInfoBoardCpuInfo GetBoardCpuId(uint32_t StreamId)
{
    BoardInfoBoardCpuInfo info;
    info.BoardId = GetBoardId(StreamId);
    info.CpuId = info.BoardId < 0 ? -1 : (int32_t)((StreamId >> 12) & 0xf);
    return info;
}

/* uint GetLocalInstance(uint StreamId) */
ION_EXPORT uint32_t GetLocalInstance(uint32_t StreamId)
{
    switch (StreamId >> 24)
    {
    case TYPE_VIDEO_INPUT:
        return StreamId & 0xf;
    case TYPE_VIDEO_OUTPUT:
        return StreamId & 0x3f;
    case TYPE_VIDEO_PLAYBACK:
        return StreamId & 0xffffff;
    default:
        return StreamId & 0xfff;
    }
}

/* uint ExtractExternalDeviceId(uint StreamId): 0 for local streams */
ION_EXPORT uint32_t ExtractExternalDeviceId(uint32_t StreamId)
{
    uint32_t type = StreamId >> 24;
    return (type == TYPE_EXTERNAL_VIDEO_INPUT || type == TYPE_EXTERNAL_SERIAL) ? (StreamId >> 12) & 0xfff : 0;
}
