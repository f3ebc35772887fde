/*
 * Stand-in for the VariantList stream calls of the device's native libraries (built into both
 * libIon.Unmanaged.so and libIon.Framework.Unmanaged.so, which both export them): the managed
 * VariantList (Ion.Framework's Helpers/VariantList.cs) writes and reads the stream; the native side
 * only allocates, frees and (for the self-test) copies it.
 */
#include <stdlib.h>
#include <string.h>
#include "ionstub.h"

/* IntPtr VariantListAllocStream(int size) */
ION_EXPORT void *VariantListAllocStream(int32_t size)
{
    return calloc(1, size > 0 ? (size_t)size : 1);
}

/* void VariantListReleaseStream(IntPtr stream) */
ION_EXPORT void VariantListReleaseStream(void *stream)
{
    free(stream);
}

/* void VariantListTest(IntPtr stream1, out IntPtr stream2): hands back a copy of stream1,
 * whose first int32 is its total size. */
ION_EXPORT void VariantListTest(const void *stream1, void **stream2)
{
    int32_t size = 0;
    *stream2 = NULL;
    if (stream1 == NULL)
        return;
    memcpy(&size, stream1, sizeof(size));
    if (size < 8)
        return;
    *stream2 = malloc((size_t)size);
    if (*stream2 != NULL)
        memcpy(*stream2, stream1, (size_t)size);
}

static void vl_put(IonVariantWriter *w, const void *bytes, size_t n)
{
    if (w->size + n > w->capacity)
    {
        size_t capacity = w->capacity * 2 + n + 64;
        uint8_t *data = realloc(w->data, capacity);
        if (data == NULL)
            return;
        w->data = data;
        w->capacity = capacity;
    }
    memcpy(w->data + w->size, bytes, n);
    w->size += n;
}

static void vl_head(IonVariantWriter *w, uint32_t id, uint16_t type)
{
    vl_put(w, &id, sizeof(id));
    vl_put(w, &type, sizeof(type));
    w->count++;
}

void ionstub_vl_begin(IonVariantWriter *w)
{
    uint32_t zero = 0;
    memset(w, 0, sizeof(*w));
    vl_put(w, &zero, sizeof(zero));
    vl_put(w, &zero, sizeof(zero));
}

void ionstub_vl_add_string8(IonVariantWriter *w, uint32_t id, const char *value)
{
    size_t n = strlen(value);
    uint16_t length;
    if (n > 65534)
        n = 65534;
    length = (uint16_t)(n + 1);
    vl_head(w, id, VT_STRING8);
    vl_put(w, &length, sizeof(length));
    vl_put(w, value, n);
    vl_put(w, "", 1);
}

void ionstub_vl_add_int32(IonVariantWriter *w, uint32_t id, int32_t value)
{
    vl_head(w, id, VT_INT32);
    vl_put(w, &value, sizeof(value));
}

void ionstub_vl_add_uint32(IonVariantWriter *w, uint32_t id, uint32_t value)
{
    vl_head(w, id, VT_UINT32);
    vl_put(w, &value, sizeof(value));
}

void ionstub_vl_add_int64(IonVariantWriter *w, uint32_t id, int64_t value)
{
    vl_head(w, id, VT_INT64);
    vl_put(w, &value, sizeof(value));
}

void ionstub_vl_add_boolean(IonVariantWriter *w, uint32_t id, int value)
{
    uint8_t b = value ? 1 : 0;
    vl_head(w, id, VT_BOOLEAN);
    vl_put(w, &b, sizeof(b));
}

void ionstub_vl_add_bytes(IonVariantWriter *w, uint32_t id, const void *value, uint32_t size)
{
    vl_head(w, id, VT_BYTEARRAY);
    vl_put(w, &size, sizeof(size));
    vl_put(w, value, size);
}

/* Size of the value of an element of the given type at p (end: first byte past the stream),
 * or 0 when it runs past the end. */
static size_t vl_value_size(const uint8_t *p, const uint8_t *end, uint16_t type)
{
    uint16_t len16;
    uint32_t len32;
    switch (type)
    {
    case VT_INT16: case VT_UINT16: case VT_CHAR16:
        return 2;
    case VT_INT32: case VT_UINT32: case VT_RESULT:
        return 4;
    case VT_INT64: case VT_UINT64:
        return 8;
    case VT_BOOLEAN: case VT_CHAR: case VT_BYTE:
        return 1;
    case VT_STRING8: case VT_STRING16:
        if (p + 2 > end)
            return 0;
        memcpy(&len16, p, 2);
        return 2 + (size_t)len16;
    case VT_BYTEARRAY: case VT_SERIALIZEDVARIANT:
        if (p + 4 > end)
            return 0;
        memcpy(&len32, p, 4);
        return 4 + (size_t)len32;
    default:
        return 0;
    }
}

uint32_t ionstub_vl_count(const void *stream)
{
    uint32_t count = 0;
    if (stream != NULL)
        memcpy(&count, (const uint8_t *)stream + 4, sizeof(count));
    return count;
}

int ionstub_vl_element(const void *stream, uint32_t index, uint32_t *id, uint16_t *type, const void **value)
{
    const uint8_t *p, *end;
    int32_t size;
    uint32_t i;
    if (stream == NULL || index >= ionstub_vl_count(stream))
        return -1;
    memcpy(&size, stream, sizeof(size));
    p = (const uint8_t *)stream + 8;
    end = (const uint8_t *)stream + size;
    for (i = 0; p + 6 <= end; i++)
    {
        size_t n;
        memcpy(id, p, 4);
        memcpy(type, p + 4, 2);
        if (i == index)
        {
            if (value != NULL)
                *value = p + 6;
            return 0;
        }
        n = vl_value_size(p + 6, end, *type);
        if (n == 0)
            return -1;
        p += 6 + n;
    }
    return -1;
}

void *ionstub_vl_end(IonVariantWriter *w)
{
    int32_t size = (int32_t)w->size;
    if (w->data == NULL)
        return NULL;
    memcpy(w->data, &size, sizeof(size));
    memcpy(w->data + 4, &w->count, sizeof(w->count));
    return w->data;
}
