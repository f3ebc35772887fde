/*
 * Stand-in for the VariantList stream calls of the device's native libraries (built into both
 * libIon.Unmanaged.so and libIon.Framework.Unmanaged.so, which both export them): the managed
 * VariantList (009 Helpers/VariantList.cs) writes and reads the stream; the native side only
 * allocates, frees and (for the self-test) copies it.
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

void *ionstub_vl_end(IonVariantWriter *w)
{
    int32_t size = (int32_t)w->size;
    if (w->data == NULL)
        return NULL;
    memcpy(w->data, &size, sizeof(size));
    memcpy(w->data + 4, &w->count, sizeof(w->count));
    return w->data;
}
