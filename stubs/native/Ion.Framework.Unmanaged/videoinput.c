/*
 * Stand-in for the video input calls of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", Ion.Services.Media's Video/LibWrap.cs and
 * VideoInputManagerService.cs): the device's capture inputs, sensors and H.264/H.265/MJPEG
 * encoders. No camera is wired to this machine: the native manager keeps its life-cycle state,
 * every create/configure/start call succeeds (0, no error list), and a status query answers each
 * requested identifier with the value 0 (no frame counted, input unlocked, PTZ at 0). Each encoder
 * keeps the picture size it is configured with (RESOLUTION, width then height), which its streams
 * follow. The stream an encoder produces is what the RTP sinks (rtp.c) send and the media buffer
 * sink (mediabuffer.c) hands out; its H.264 frames (ionstub_h264_access_unit, what the RTP sinks
 * and the recorder send) show a plain mid-gray picture of the encoder's size: a key frame is the
 * SPS, the PPS and an IDR slice of 16x16 DC-predicted macroblocks without residual, every other
 * frame a P slice whose macroblocks are all skipped.
 */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include "ionstub.h"

typedef enum { VIM_NONE, VIM_CREATED, VIM_INITIALIZED, VIM_STARTED, VIM_STOPPED } VimState;

#define MAX_INPUTS 16
#define MAX_ENCODERS 4
#define ENCODER_RESOLUTION 1    /* MediaProviderRpcEncoderConfig.RESOLUTION */

static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;
static VimState s_state = VIM_NONE;
/* width and height of each encoder of each input, 0 until configured */
static uint32_t s_sizes[MAX_INPUTS][MAX_ENCODERS][2];

static uint8_t vim_step(VimState from, VimState to)
{
    uint8_t ok;
    pthread_mutex_lock(&s_lock);
    ok = (from == VIM_NONE || s_state == from) ? 1 : 0;
    if (ok)
        s_state = to;
    pthread_mutex_unlock(&s_lock);
    return ok;
}

/* The answer to a status query: every requested identifier with the value 0. */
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

/* void VideoInputManagerServiceCreate() */
ION_EXPORT void VideoInputManagerServiceCreate(void) { vim_step(VIM_NONE, VIM_CREATED); }
/* [I1] bool VideoInputManagerServiceInitialize(): true once created */
ION_EXPORT uint8_t VideoInputManagerServiceInitialize(void) { return vim_step(VIM_CREATED, VIM_INITIALIZED); }
/* [I1] bool VideoInputManagerServiceStart(): true once initialized */
ION_EXPORT uint8_t VideoInputManagerServiceStart(void) { return vim_step(VIM_INITIALIZED, VIM_STARTED); }
/* void VideoInputManagerServiceStop() */
ION_EXPORT void VideoInputManagerServiceStop(void) { vim_step(VIM_STARTED, VIM_STOPPED); }
/* void VideoInputManagerServiceShutdown() */
ION_EXPORT void VideoInputManagerServiceShutdown(void) { }
/* void VideoInputManagerServiceDestroy() */
ION_EXPORT void VideoInputManagerServiceDestroy(void)
{
    pthread_mutex_lock(&s_lock);
    s_state = VIM_NONE;
    pthread_mutex_unlock(&s_lock);
}

/* int VideoInputManagerServiceConfigure(BoardInfoBoard, BoardInfoCpu, IntPtr pVariantList, ref IntPtr ppResult) */
ION_EXPORT int32_t VideoInputManagerServiceConfigure(int32_t Board, int32_t Cpu, const void *list, void **result)
{
    (void)Board; (void)Cpu; (void)list; (void)result;
    return 0;
}

/* int VideoInputManagerConfigureInput(Board, Cpu, int inputId, IntPtr pVariantList, ref IntPtr ppResult) */
ION_EXPORT int32_t VideoInputManagerConfigureInput(int32_t Board, int32_t Cpu, int32_t inputId, const void *list, void **result)
{
    (void)Board; (void)Cpu; (void)inputId; (void)list; (void)result;
    return 0;
}

/* int VideoInputManagerConfigureInputMotion(Board, Cpu, int inputId, int MotionRoi, IntPtr, ref IntPtr) */
ION_EXPORT int32_t VideoInputManagerConfigureInputMotion(int32_t Board, int32_t Cpu, int32_t inputId, int32_t MotionRoi, const void *list, void **result)
{
    (void)Board; (void)Cpu; (void)inputId; (void)MotionRoi; (void)list; (void)result;
    return 0;
}

/* int VideoInputManagerConfigureInputText(Board, Cpu, int inputId, IntPtr, ref IntPtr) */
ION_EXPORT int32_t VideoInputManagerConfigureInputText(int32_t Board, int32_t Cpu, int32_t inputId, const void *list, void **result)
{
    (void)Board; (void)Cpu; (void)inputId; (void)list; (void)result;
    return 0;
}

/* int VideoInputManagerConfigureInputPrivacy(Board, Cpu, int inputId, IntPtr, ref IntPtr) */
ION_EXPORT int32_t VideoInputManagerConfigureInputPrivacy(int32_t Board, int32_t Cpu, int32_t inputId, const void *list, void **result)
{
    (void)Board; (void)Cpu; (void)inputId; (void)list; (void)result;
    return 0;
}

/* int VideoInputManagerCreateInput(Board, Cpu, int inputId, InputCreationMode, DigitalInputFormat, EncoderMirror) */
ION_EXPORT int32_t VideoInputManagerCreateInput(int32_t Board, int32_t Cpu, int32_t inputId, int32_t InputMode, int32_t InputFormat, int32_t encoderMirror)
{
    (void)Board; (void)Cpu; (void)inputId; (void)InputMode; (void)InputFormat; (void)encoderMirror;
    return 0;
}

/* int VideoInputManagerStartInput(Board, Cpu, int inputId) */
ION_EXPORT int32_t VideoInputManagerStartInput(int32_t Board, int32_t Cpu, int32_t inputId)
{
    (void)Board; (void)Cpu; (void)inputId;
    return 0;
}

/* int VideoInputManagerStopInput(Board, Cpu, int inputId) */
ION_EXPORT int32_t VideoInputManagerStopInput(int32_t Board, int32_t Cpu, int32_t inputId)
{
    (void)Board; (void)Cpu; (void)inputId;
    return 0;
}

/* int VideoInputManagerGetInputStatus(Board, Cpu, int inputId, IntPtr request, ref IntPtr result) */
ION_EXPORT int32_t VideoInputManagerGetInputStatus(int32_t Board, int32_t Cpu, int32_t inputId, const void *request, void **result)
{
    (void)Board; (void)Cpu; (void)inputId;
    return answer_status(request, result);
}

/* int VideoInputManagerConfigureSensor(Board, Cpu, int inputId, IntPtr, ref IntPtr) */
ION_EXPORT int32_t VideoInputManagerConfigureSensor(int32_t Board, int32_t Cpu, int32_t inputId, const void *list, void **result)
{
    (void)Board; (void)Cpu; (void)inputId; (void)list; (void)result;
    return 0;
}

/* int VideoInputManagerGetSensorStatus(Board, Cpu, int inputId, IntPtr request, ref IntPtr result) */
ION_EXPORT int32_t VideoInputManagerGetSensorStatus(int32_t Board, int32_t Cpu, int32_t inputId, const void *request, void **result)
{
    (void)Board; (void)Cpu; (void)inputId;
    return answer_status(request, result);
}

/* int VideoInputManagerCreateEncoder(Board, Cpu, int inputId, int encoderId, uint videoSourceType, uint width, uint height) */
ION_EXPORT int32_t VideoInputManagerCreateEncoder(int32_t Board, int32_t Cpu, int32_t inputId, int32_t encoderId, uint32_t videoSourceType, uint32_t width, uint32_t height)
{
    (void)Board; (void)Cpu; (void)inputId; (void)encoderId; (void)videoSourceType; (void)width; (void)height;
    return 0;
}

/* int VideoInputManagerConfigureEncoder(Board, Cpu, int inputId, int encoderId, IntPtr, ref IntPtr):
 * keeps the encoder's size, the two uint values of RESOLUTION (width, then height) */
ION_EXPORT int32_t VideoInputManagerConfigureEncoder(int32_t Board, int32_t Cpu, int32_t inputId, int32_t encoderId, const void *list, void **result)
{
    uint32_t i, count = ionstub_vl_count(list), id, size[2], n = 0;
    uint16_t type;
    const void *value;
    (void)Board; (void)Cpu; (void)result;
    for (i = 0; i < count && n < 2; i++)
    {
        if (ionstub_vl_element(list, i, &id, &type, &value) == 0 && id == ENCODER_RESOLUTION && type == VT_UINT32)
            memcpy(&size[n++], value, sizeof(uint32_t));
    }
    if (n == 2 && size[0] > 0 && size[1] > 0 && inputId >= 0 && inputId < MAX_INPUTS && encoderId >= 0 && encoderId < MAX_ENCODERS)
    {
        pthread_mutex_lock(&s_lock);
        s_sizes[inputId][encoderId][0] = size[0];
        s_sizes[inputId][encoderId][1] = size[1];
        pthread_mutex_unlock(&s_lock);
    }
    return 0;
}

/* The stream id of a video input's encoder (streamid.c): the input in bits 0-3, the encoder in
 * bits 6-7. */
ION_INTERNAL void ionstub_stream_size(uint32_t streamId, uint32_t *width, uint32_t *height)
{
    uint32_t input = streamId & 0xf, encoder = (streamId >> 6) & 0x3;
    pthread_mutex_lock(&s_lock);
    *width = s_sizes[input][encoder][0] > 0 ? s_sizes[input][encoder][0] : 1280;
    *height = s_sizes[input][encoder][1] > 0 ? s_sizes[input][encoder][1] : 720;
    pthread_mutex_unlock(&s_lock);
}

/* int VideoInputManagerRequestIFrame(Board, Cpu, int inputId, int encoderId) */
ION_EXPORT int32_t VideoInputManagerRequestIFrame(int32_t Board, int32_t Cpu, int32_t inputId, int32_t encoderId)
{
    (void)Board; (void)Cpu; (void)inputId; (void)encoderId;
    return 0;
}

/* int VideoInputManagerGetEncoderStatus(Board, Cpu, int inputId, int encoderId, IntPtr request, ref IntPtr result) */
ION_EXPORT int32_t VideoInputManagerGetEncoderStatus(int32_t Board, int32_t Cpu, int32_t inputId, int32_t encoderId, const void *request, void **result)
{
    (void)Board; (void)Cpu; (void)inputId; (void)encoderId;
    return answer_status(request, result);
}

/* int SetDecoratorParameters(uint StreamManagerID, DecoratorType, IntPtr, ref IntPtr) */
ION_EXPORT int32_t SetDecoratorParameters(uint32_t StreamManagerID, int32_t DecoratorType, const void *list, void **result)
{
    (void)StreamManagerID; (void)DecoratorType; (void)list; (void)result;
    return 0;
}

/* int VideoInputManagerIsAlive(Board, Cpu): 0 = the board's video core answers */
ION_EXPORT int32_t VideoInputManagerIsAlive(int32_t Board, int32_t Cpu)
{
    (void)Board; (void)Cpu;
    return 0;
}

/* int MediaGetCodecStatus(Board, Cpu, uint CodecId, IntPtr request, ref IntPtr result) */
ION_EXPORT int32_t MediaGetCodecStatus(int32_t Board, int32_t Cpu, uint32_t CodecId, const void *request, void **result)
{
    (void)Board; (void)Cpu; (void)CodecId;
    return answer_status(request, result);
}

/* int VideoInputManagerChangeHpdState(Board, Cpu, int inputId, int HpdState) */
ION_EXPORT int32_t VideoInputManagerChangeHpdState(int32_t Board, int32_t Cpu, int32_t inputId, int32_t HpdState)
{
    (void)Board; (void)Cpu; (void)inputId; (void)HpdState;
    return 0;
}

/* int VideoInputManagerSetEdidData(Board, Cpu, int inputId, IntPtr pData, int DataSize) */
ION_EXPORT int32_t VideoInputManagerSetEdidData(int32_t Board, int32_t Cpu, int32_t inputId, const void *pData, int32_t DataSize)
{
    (void)Board; (void)Cpu; (void)inputId; (void)pData; (void)DataSize;
    return 0;
}

/* int VideoInputManagerSetColorSpace(Board, Cpu, int inputId, int Color) */
ION_EXPORT int32_t VideoInputManagerSetColorSpace(int32_t Board, int32_t Cpu, int32_t inputId, int32_t Color)
{
    (void)Board; (void)Cpu; (void)inputId; (void)Color;
    return 0;
}

/* int VideoInputManagerSendSerialToSensor(Board, Cpu, int inputId, IntPtr pVariantList) */
ION_EXPORT int32_t VideoInputManagerSendSerialToSensor(int32_t Board, int32_t Cpu, int32_t inputId, const void *list)
{
    (void)Board; (void)Cpu; (void)inputId; (void)list;
    return 0;
}

/* int VideoInputManagerGetSensorSerial(Board, Cpu, int inputId, ref IntPtr ppVariantList): no
 * sensor answers on the serial line; the reader is kept waiting 100 ms and gets no data. */
ION_EXPORT int32_t VideoInputManagerGetSensorSerial(int32_t Board, int32_t Cpu, int32_t inputId, void **list)
{
    struct timespec wait = { 0, 100 * 1000000L };
    (void)Board; (void)Cpu; (void)inputId;
    nanosleep(&wait, NULL);
    *list = NULL;
    return 0;
}

/* void VideoInputManagerSetHdmiSpecialMode(Board, Cpu, int On) */
ION_EXPORT void VideoInputManagerSetHdmiSpecialMode(int32_t Board, int32_t Cpu, int32_t On)
{
    (void)Board; (void)Cpu; (void)On;
}

/* int VideoInputManagerConfigureInputCtrl(Board, Cpu, int inst, IntPtr, ref IntPtr) */
ION_EXPORT int32_t VideoInputManagerConfigureInputCtrl(int32_t Board, int32_t Cpu, int32_t inst, const void *list, void **result)
{
    (void)Board; (void)Cpu; (void)inst; (void)list; (void)result;
    return 0;
}

/* int VideoInputManagerGetInputCtrl(Board, Cpu, int inst, IntPtr request, ref IntPtr result) */
ION_EXPORT int32_t VideoInputManagerGetInputCtrl(int32_t Board, int32_t Cpu, int32_t inst, const void *request, void **result)
{
    (void)Board; (void)Cpu; (void)inst;
    return answer_status(request, result);
}

/* bool RegisterExternalSource(uint sourceId) (Win32 BOOL) */
ION_EXPORT int32_t RegisterExternalSource(uint32_t sourceId) { (void)sourceId; return 1; }
/* bool UnregisterExternalSource(uint sourceId) */
ION_EXPORT int32_t UnregisterExternalSource(uint32_t sourceId) { (void)sourceId; return 1; }
/* bool SendDataFromExternalSource(uint sourceId, byte[] data, uint startIndex, uint dataLen) */
ION_EXPORT int32_t SendDataFromExternalSource(uint32_t sourceId, const uint8_t *data, uint32_t startIndex, uint32_t dataLen)
{
    (void)sourceId; (void)data; (void)startIndex; (void)dataLen;
    return 1;
}
/* void FreeVariant(IntPtr variant) */
ION_EXPORT void FreeVariant(void *variant) { free(variant); }

/* ---- the encoder's H.264 frames ---- */

/* macroblocks across and down a picture */
#define MBS(size) (((size) + 15) / 16)

typedef struct
{
    uint8_t *out;
    size_t capacity;
    size_t size;
    uint32_t bits;              /* pending bits, most significant first */
    int count;                  /* number of pending bits */
    int zeros;                  /* zero bytes just written (emulation prevention) */
} NalWriter;

static void nal_byte(NalWriter *w, uint8_t b)
{
    if (w->zeros >= 2 && b <= 3)
    {
        if (w->size < w->capacity)
            w->out[w->size] = 3;
        w->size++;
        w->zeros = 0;
    }
    if (w->size < w->capacity)
        w->out[w->size] = b;
    w->size++;
    w->zeros = b == 0 ? w->zeros + 1 : 0;
}

static void nal_bits(NalWriter *w, uint32_t value, int n)
{
    while (n-- > 0)
    {
        w->bits = (w->bits << 1) | ((value >> n) & 1);
        if (++w->count == 8)
        {
            nal_byte(w, (uint8_t)w->bits);
            w->bits = 0;
            w->count = 0;
        }
    }
}

/* ue(v): Exp-Golomb code of value */
static void nal_ue(NalWriter *w, uint32_t value)
{
    uint32_t v = value + 1;
    int n = 0;
    while ((v >> n) > 1)
        n++;
    nal_bits(w, 0, n);
    nal_bits(w, v, n + 1);
}

/* A start code and a NAL unit header. */
static void nal_begin(NalWriter *w, uint8_t header)
{
    static const uint8_t startCode[] = { 0, 0, 0, 1 };
    size_t i;
    for (i = 0; i < sizeof(startCode); i++)
    {
        if (w->size < w->capacity)
            w->out[w->size] = startCode[i];
        w->size++;
    }
    w->zeros = 0;
    nal_bits(w, header, 8);
}

/* rbsp_trailing_bits */
static void nal_end(NalWriter *w)
{
    nal_bits(w, 1, 1);
    if (w->count > 0)
        nal_bits(w, 0, 8 - w->count);
}

static void nal_copy(NalWriter *w, const uint8_t *nal, size_t n)
{
    size_t i;
    nal_begin(w, nal[0]);
    for (i = 1; i < n; i++)
        nal_byte(w, nal[i]);
}

/* seq_parameter_set: constrained baseline (profile 66, constraint sets 0 and 1), the lowest
 * level whose frame size and macroblock rate at 30 frames per second take the picture, POC type
 * 2, one reference frame, frame MBs only, direct 8x8 inference, the picture cropped from the
 * macroblocks when its size is not a multiple of 16. */
static void sps_write(NalWriter *w, uint32_t width, uint32_t height)
{
    uint32_t mbs = MBS(width) * MBS(height);
    int crop = width % 16 != 0 || height % 16 != 0;
    nal_begin(w, 0x67);
    nal_bits(w, 66, 8);                 /* profile_idc */
    nal_bits(w, 0xC0, 8);               /* constraint_set0 and 1 */
    nal_bits(w, mbs <= 1350 ? 30 : mbs <= 3600 ? 31 : mbs <= 8192 ? 40 : mbs <= 19660 ? 50 : 51, 8);
    nal_ue(w, 0);                       /* seq_parameter_set_id */
    nal_ue(w, 0);                       /* log2_max_frame_num_minus4 */
    nal_ue(w, 2);                       /* pic_order_cnt_type */
    nal_ue(w, 1);                       /* max_num_ref_frames */
    nal_bits(w, 0, 1);                  /* gaps_in_frame_num_value_allowed */
    nal_ue(w, MBS(width) - 1);
    nal_ue(w, MBS(height) - 1);
    nal_bits(w, 3, 2);                  /* frame_mbs_only, direct_8x8_inference */
    nal_bits(w, crop, 1);               /* frame_cropping */
    if (crop)
    {
        nal_ue(w, 0);
        nal_ue(w, (MBS(width) * 16 - width) / 2);
        nal_ue(w, 0);
        nal_ue(w, (MBS(height) * 16 - height) / 2);
    }
    nal_bits(w, 0, 1);                  /* vui_parameters_present */
    nal_end(w);
}

ION_INTERNAL size_t ionstub_h264_sps(uint32_t width, uint32_t height, uint8_t *out, size_t capacity)
{
    uint8_t nal[64];
    NalWriter w;
    memset(&w, 0, sizeof(w));
    w.out = nal;
    w.capacity = sizeof(nal);
    sps_write(&w, width, height);
    /* without its start code */
    if (w.size > sizeof(nal) || w.size - 4 > capacity)
        return 0;
    memcpy(out, nal + 4, w.size - 4);
    return w.size - 4;
}

ION_INTERNAL size_t ionstub_h264_frame_capacity(uint32_t width, uint32_t height)
{
    /* a byte a macroblock of the key frame, and its headers */
    return (size_t)MBS(width) * MBS(height) + 256;
}

ION_INTERNAL size_t ionstub_h264_access_unit(uint32_t index, uint32_t gop, uint32_t width, uint32_t height, uint8_t *out, size_t capacity)
{
    NalWriter w;
    uint32_t inGop = gop > 0 ? index % gop : index, mbs = MBS(width) * MBS(height), mb;
    memset(&w, 0, sizeof(w));
    w.out = out;
    w.capacity = capacity;
    if (inGop == 0)
    {
        sps_write(&w, width, height);
        nal_copy(&w, c_H264Pps, sizeof(c_H264Pps));
        nal_begin(&w, 0x65);            /* nal_ref_idc 3, IDR slice */
        nal_ue(&w, 0);                  /* first_mb_in_slice */
        nal_ue(&w, 7);                  /* slice_type: I */
        nal_ue(&w, 0);                  /* pic_parameter_set_id */
        nal_bits(&w, 0, 4);             /* frame_num */
        nal_ue(&w, (index / (gop > 0 ? gop : 1)) & 0xffff); /* idr_pic_id */
        nal_bits(&w, 0, 2);             /* no_output_of_prior_pics, long_term_reference */
    }
    else
    {
        nal_begin(&w, 0x41);            /* nal_ref_idc 2, non-IDR slice */
        nal_ue(&w, 0);                  /* first_mb_in_slice */
        nal_ue(&w, 5);                  /* slice_type: P */
        nal_ue(&w, 0);                  /* pic_parameter_set_id */
        nal_bits(&w, inGop & 15, 4);    /* frame_num */
        nal_bits(&w, 0, 3);             /* num_ref_idx_active_override, ref_pic_list_modification_l0,
                                           adaptive_ref_pic_marking_mode */
    }
    nal_bits(&w, 1, 1);                 /* slice_qp_delta: se(0) */
    nal_ue(&w, 1);                      /* disable_deblocking_filter_idc */
    if (inGop == 0)
    {
        /* per macroblock: mb_type I_16x16_2_0_0, intra_chroma_pred_mode DC, mb_qp_delta 0, an
           Intra16x16 DC block with no coefficient (coeff_token 1) */
        for (mb = 0; mb < mbs; mb++)
            nal_bits(&w, 0x27, 8);
    }
    else
    {
        nal_ue(&w, mbs);                /* mb_skip_run */
    }
    nal_end(&w);
    return w.size <= capacity ? w.size : 0;
}
