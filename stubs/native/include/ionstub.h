/*
 * Stand-in for the device's native libraries (Ion.Unmanaged, Ion.Framework.Unmanaged): shared
 * declarations of the stand-in sources in stubs/native. The real libraries drive the board
 * (codecs, I/O, watchdog); these answer the calls the managed code makes with plain values.
 * Marshalling rules used throughout: C# string -> const char*, ref/out IntPtr -> void**,
 * bool with MarshalAs(I1) -> uint8_t, plain bool -> int32_t (Win32 BOOL), enums -> int32_t,
 * structs as laid out sequentially in the C# declaration.
 */
#ifndef IONSTUB_H
#define IONSTUB_H

#include <stdint.h>
#include <stddef.h>

#define ION_EXPORT __attribute__((visibility("default")))
#define ION_INTERNAL __attribute__((visibility("hidden")))

/* VariantEnum (Ion.Framework's Helpers/VariantEnum.cs). */
enum
{
    VT_NULL0 = 0, VT_INT16, VT_UINT16, VT_INT32, VT_UINT32, VT_INT64, VT_UINT64, VT_BOOLEAN,
    VT_CHAR, VT_BYTE, VT_CHAR16, VT_RESULT, VT_STRING8, VT_STRING16, VT_BYTEARRAY,
    VT_SERIALIZEDVARIANT
};

/*
 * Writer of a VariantList stream as VariantList.DeserializeFromUnmanaged reads it: int32 total
 * size, uint32 count, then per element uint32 identifier, uint16 type and the value (strings as
 * uint16 length incl. terminator + bytes). The buffer is malloc'ed; the managed side frees it
 * with VariantListReleaseStream.
 */
typedef struct
{
    uint8_t *data;
    size_t size;
    size_t capacity;
    uint32_t count;
} IonVariantWriter;

ION_INTERNAL void ionstub_vl_begin(IonVariantWriter *w);
ION_INTERNAL void ionstub_vl_add_string8(IonVariantWriter *w, uint32_t id, const char *value);
ION_INTERNAL void ionstub_vl_add_int32(IonVariantWriter *w, uint32_t id, int32_t value);
ION_INTERNAL void ionstub_vl_add_uint32(IonVariantWriter *w, uint32_t id, uint32_t value);
ION_INTERNAL void ionstub_vl_add_int64(IonVariantWriter *w, uint32_t id, int64_t value);
ION_INTERNAL void ionstub_vl_add_boolean(IonVariantWriter *w, uint32_t id, int value);
ION_INTERNAL void ionstub_vl_add_bytes(IonVariantWriter *w, uint32_t id, const void *value, uint32_t size);
/* Finishes the header and returns the stream (to hand to managed code). */
ION_INTERNAL void *ionstub_vl_end(IonVariantWriter *w);

/* Reader of a VariantList stream written by VariantList.SerializeToUnmanaged: the number of
 * elements, and the identifier, type and (when value is not NULL) the value bytes of element i
 * (-1 past the end or on a malformed stream). */
ION_INTERNAL uint32_t ionstub_vl_count(const void *stream);
ION_INTERNAL int ionstub_vl_element(const void *stream, uint32_t index, uint32_t *id, uint16_t *type, const void **value);

/* Native event queue (Ion.Framework.Unmanaged only): the next EventManagerGetEvent hands the
 * event to the managed EventManager, which fires topic with the given arguments. The streams
 * are the names and values of the arguments, in the same order (ownership passes to the
 * queue). */
ION_INTERNAL void ionstub_event_post(const char *eventName, const char *topic, int32_t board, int32_t cpu,
                                     void *argumentNames, void *argumentValues);

/* Install root of the running agent: the grandparent of the folder holding this library
 * (<root>/ionapp/bin), as EnvironmentInfo derives it. Writes into buf, returns buf. */
ION_INTERNAL char *ionstub_root_dir(char *buf, size_t size);

/* A line on stderr telling what the stand-in did instead of the device. */
ION_INTERNAL void ionstub_note(const char *fmt, ...) __attribute__((format(printf, 1, 2)));

/* The encoders (Ion.Framework.Unmanaged only, videoinput.c). ionstub_stream_size: the picture
 * size an encoder is configured with, for the stream id of one of its streams (1280x720 until
 * it is configured). The H.264 stream of an encoder of that size: its sequence parameter set
 * (a NAL unit without start code) and the picture parameter set the stream monitors report
 * (rtp.c), and frame number index of a stream whose key frame comes every gop frames, as one
 * Annex B access unit. Each is written into out (at most capacity bytes) and returns its size,
 * 0 when it does not fit; ionstub_h264_frame_capacity is the size a frame needs at most. */
ION_INTERNAL void ionstub_stream_size(uint32_t streamId, uint32_t *width, uint32_t *height);
ION_INTERNAL extern const uint8_t c_H264Pps[4];
ION_INTERNAL size_t ionstub_h264_sps(uint32_t width, uint32_t height, uint8_t *out, size_t capacity);
ION_INTERNAL size_t ionstub_h264_frame_capacity(uint32_t width, uint32_t height);
ION_INTERNAL size_t ionstub_h264_access_unit(uint32_t index, uint32_t gop, uint32_t width, uint32_t height, uint8_t *out, size_t capacity);

/* The playback sources (Ion.Framework.Unmanaged only, playback.c): 0 when streamId is not the
 * video stream of a playback source; else 1, with the next H.264 access unit it plays (malloc'ed,
 * for the caller to free), its size and its time (ms since 1970) in frame, size and timeMs, or a
 * NULL frame when none is due (not playing, between clips, past the range). */
ION_INTERNAL int ionstub_playback_frame(uint32_t streamId, uint8_t **frame, size_t *size, uint64_t *timeMs);

#endif
