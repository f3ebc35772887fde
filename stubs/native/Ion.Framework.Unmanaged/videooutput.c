/*
 * Stand-in for the video output calls of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", Ion.Services.Media's Video/OutputLibWrap.cs): the decoder's
 * HDMI/analog outputs, their H.264/MJPEG decoders and output OSD. No display is wired to this
 * machine: the manager is a handle of its own, every create/configure/start/stop call succeeds (0,
 * no error list), and a status query answers each requested identifier with the value 0.
 */
#include <stdlib.h>
#include "ionstub.h"

static int32_t answer_status(const void *request, void **result)
{
    IonVariantWriter w;
    uint32_t i, count = ionstub_vl_count(request), id;
    uint16_t type;
    ionstub_vl_begin(&w);
    for (i = 0; i < count; i++)
    {
        if (ionstub_vl_element(request, i, &id, &type, NULL) == 0)
            ionstub_vl_add_uint32(&w, id, 0);
    }
    *result = ionstub_vl_end(&w);
    return 0;
}

/* IntPtr VideoOutputManagerCreate() */
ION_EXPORT void *VideoOutputManagerCreate(void) { return calloc(1, 16); }
/* void VideoOutputManagerDelete(IntPtr) */
ION_EXPORT void VideoOutputManagerDelete(void *inst) { free(inst); }

/* int VideoOutputManagerConfigureOutput(inst, board, cpu, outputId, IntPtr list, ref IntPtr result) */
ION_EXPORT int32_t VideoOutputManagerConfigureOutput(void *inst, int32_t Board, int32_t Cpu, int32_t outputId, const void *list, void **result)
{
    (void)inst; (void)Board; (void)Cpu; (void)outputId; (void)list; (void)result;
    return 0;
}

/* int VideoOutputManagerCreateOutput(inst, board, cpu, outputId, decoderCount, decoderInfo) */
ION_EXPORT int32_t VideoOutputManagerCreateOutput(void *inst, int32_t Board, int32_t Cpu, int32_t outputId, int32_t decCount, uint32_t decInfo)
{
    (void)inst; (void)Board; (void)Cpu; (void)outputId; (void)decCount; (void)decInfo;
    return 0;
}

/* int VideoOutputManagerStartOutput(inst, board, cpu, outputId) */
ION_EXPORT int32_t VideoOutputManagerStartOutput(void *inst, int32_t Board, int32_t Cpu, int32_t outputId)
{
    (void)inst; (void)Board; (void)Cpu; (void)outputId;
    return 0;
}

/* int VideoOutputManagerStopOutput(inst, board, cpu, outputId) */
ION_EXPORT int32_t VideoOutputManagerStopOutput(void *inst, int32_t Board, int32_t Cpu, int32_t outputId)
{
    (void)inst; (void)Board; (void)Cpu; (void)outputId;
    return 0;
}

/* int VideoOutputManagerGetOutputStatus(inst, board, cpu, outputId, IntPtr request, ref IntPtr result) */
ION_EXPORT int32_t VideoOutputManagerGetOutputStatus(void *inst, int32_t Board, int32_t Cpu, int32_t outputId, const void *request, void **result)
{
    (void)inst; (void)Board; (void)Cpu; (void)outputId;
    return answer_status(request, result);
}

/* int VideoOutputManagerConfigureOutputText(board, cpu, outputId, osdId, IntPtr list, ref IntPtr result) */
ION_EXPORT int32_t VideoOutputManagerConfigureOutputText(int32_t Board, int32_t Cpu, int32_t outputId, int32_t osdId, const void *list, void **result)
{
    (void)Board; (void)Cpu; (void)outputId; (void)osdId; (void)list; (void)result;
    return 0;
}

/* int VideoOutputManagerSetStreamState(board, cpu, outputId, osdId, status) */
ION_EXPORT int32_t VideoOutputManagerSetStreamState(int32_t Board, int32_t Cpu, int32_t outputId, int32_t osdId, int32_t status)
{
    (void)Board; (void)Cpu; (void)outputId; (void)osdId; (void)status;
    return 0;
}

/* int VideoOutputManagerConfigureDecoder(inst, board, cpu, outputId, decoderId, IntPtr list, ref IntPtr result) */
ION_EXPORT int32_t VideoOutputManagerConfigureDecoder(void *inst, int32_t Board, int32_t Cpu, int32_t outputId, int32_t decoderId, const void *list, void **result)
{
    (void)inst; (void)Board; (void)Cpu; (void)outputId; (void)decoderId; (void)list; (void)result;
    return 0;
}

/* int VideoOutputManagerGetDecoderStatus(inst, board, cpu, outputId, decoderId, IntPtr request, ref IntPtr result) */
ION_EXPORT int32_t VideoOutputManagerGetDecoderStatus(void *inst, int32_t Board, int32_t Cpu, int32_t outputId, int32_t decoderId, const void *request, void **result)
{
    (void)inst; (void)Board; (void)Cpu; (void)outputId; (void)decoderId;
    return answer_status(request, result);
}

/* int VideoOutputManagerSetDecoderActiveState(inst, board, cpu, outputNo, decoderId, uint active) */
ION_EXPORT int32_t VideoOutputManagerSetDecoderActiveState(void *inst, int32_t Board, int32_t Cpu, int32_t outputNo, int32_t decoderId, uint32_t active)
{
    (void)inst; (void)Board; (void)Cpu; (void)outputNo; (void)decoderId; (void)active;
    return 0;
}
