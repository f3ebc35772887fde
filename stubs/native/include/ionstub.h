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

/* VariantEnum (009 Helpers/VariantEnum.cs). */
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
/* Finishes the header and returns the stream (to hand to managed code). */
ION_INTERNAL void *ionstub_vl_end(IonVariantWriter *w);

/* Install root of the running agent: the grandparent of the folder holding this library
 * (<root>/ionapp/bin), as EnvironmentInfo derives it. Writes into buf, returns buf. */
ION_INTERNAL char *ionstub_root_dir(char *buf, size_t size);

/* A line on stderr telling what the stand-in did instead of the device. */
ION_INTERNAL void ionstub_note(const char *fmt, ...) __attribute__((format(printf, 1, 2)));

#endif
