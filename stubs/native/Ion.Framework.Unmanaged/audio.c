/*
 * Stand-in for the audio calls of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", Ion.Services.Media's Audio/LibWrap.cs and Audio/OutputLibWrap.cs):
 * the device's audio capture inputs with their G.711/AAC encoders, and its speaker outputs with
 * their decoders. No audio codec is wired to this machine: the native managers keep their
 * life-cycle state, and every create/configure/start/stop call succeeds (0, no error list).
 */
#include <pthread.h>
#include <stdlib.h>
#include "ionstub.h"

typedef enum { AIM_NONE, AIM_CREATED, AIM_INITIALIZED, AIM_STARTED, AIM_STOPPED } AimState;

static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;
static AimState s_state = AIM_NONE;

static uint8_t aim_step(AimState from, AimState to)
{
    uint8_t ok;
    pthread_mutex_lock(&s_lock);
    ok = (from == AIM_NONE || s_state == from) ? 1 : 0;
    if (ok)
        s_state = to;
    pthread_mutex_unlock(&s_lock);
    return ok;
}

/* void AudioInputManagerServiceCreate() */
ION_EXPORT void AudioInputManagerServiceCreate(void) { aim_step(AIM_NONE, AIM_CREATED); }
/* [I1] bool AudioInputManagerServiceInitialize(): true once created */
ION_EXPORT uint8_t AudioInputManagerServiceInitialize(void) { return aim_step(AIM_CREATED, AIM_INITIALIZED); }
/* [I1] bool AudioInputManagerServiceStart(): true once initialized */
ION_EXPORT uint8_t AudioInputManagerServiceStart(void) { return aim_step(AIM_INITIALIZED, AIM_STARTED); }
/* void AudioInputManagerServiceStop() */
ION_EXPORT void AudioInputManagerServiceStop(void) { aim_step(AIM_STARTED, AIM_STOPPED); }
/* void AudioInputManagerServiceShutdown() */
ION_EXPORT void AudioInputManagerServiceShutdown(void) { }
/* void AudioInputManagerServiceDestroy() */
ION_EXPORT void AudioInputManagerServiceDestroy(void)
{
    pthread_mutex_lock(&s_lock);
    s_state = AIM_NONE;
    pthread_mutex_unlock(&s_lock);
}

/* int AudioInputManagerConfigureInput(board, cpu, inputId, IntPtr list, ref IntPtr result) */
ION_EXPORT int32_t AudioInputManagerConfigureInput(int32_t Board, int32_t Cpu, int32_t inputId, const void *list, void **result)
{
    (void)Board; (void)Cpu; (void)inputId; (void)list; (void)result;
    return 0;
}

/* int AudioInputManagerCreateInput(board, cpu, inputId, creationMode) */
ION_EXPORT int32_t AudioInputManagerCreateInput(int32_t Board, int32_t Cpu, int32_t inputId, int32_t Mode)
{
    (void)Board; (void)Cpu; (void)inputId; (void)Mode;
    return 0;
}

/* int AudioInputManagerStartInput(board, cpu, inputId) */
ION_EXPORT int32_t AudioInputManagerStartInput(int32_t Board, int32_t Cpu, int32_t inputId)
{
    (void)Board; (void)Cpu; (void)inputId;
    return 0;
}

/* int AudioInputManagerStopInput(board, cpu, inputId) */
ION_EXPORT int32_t AudioInputManagerStopInput(int32_t Board, int32_t Cpu, int32_t inputId)
{
    (void)Board; (void)Cpu; (void)inputId;
    return 0;
}

/* int AudioInputManagerConfigureEncoder(board, cpu, inputId, IntPtr list, ref IntPtr result) */
ION_EXPORT int32_t AudioInputManagerConfigureEncoder(int32_t Board, int32_t Cpu, int32_t inputId, const void *list, void **result)
{
    (void)Board; (void)Cpu; (void)inputId; (void)list; (void)result;
    return 0;
}

/* IntPtr AudioOutputManagerCreate(): a handle of its own */
ION_EXPORT void *AudioOutputManagerCreate(void) { return calloc(1, 16); }
/* void AudioOutputManagerDelete(IntPtr) */
ION_EXPORT void AudioOutputManagerDelete(void *inst) { free(inst); }

/* int AudioOutputManagerConfigureOutput(inst, board, cpu, outputId, IntPtr list, ref IntPtr result) */
ION_EXPORT int32_t AudioOutputManagerConfigureOutput(void *inst, int32_t Board, int32_t Cpu, int32_t outputId, const void *list, void **result)
{
    (void)inst; (void)Board; (void)Cpu; (void)outputId; (void)list; (void)result;
    return 0;
}

/* int AudioOutputManagerCreateOutput(inst, board, cpu, outputId, creationMode) */
ION_EXPORT int32_t AudioOutputManagerCreateOutput(void *inst, int32_t Board, int32_t Cpu, int32_t outputId, int32_t Mode)
{
    (void)inst; (void)Board; (void)Cpu; (void)outputId; (void)Mode;
    return 0;
}

/* int AudioOutputManagerStartOutput(inst, board, cpu, outputId) */
ION_EXPORT int32_t AudioOutputManagerStartOutput(void *inst, int32_t Board, int32_t Cpu, int32_t outputId)
{
    (void)inst; (void)Board; (void)Cpu; (void)outputId;
    return 0;
}

/* int AudioOutputManagerStopOutput(inst, board, cpu, outputId) */
ION_EXPORT int32_t AudioOutputManagerStopOutput(void *inst, int32_t Board, int32_t Cpu, int32_t outputId)
{
    (void)inst; (void)Board; (void)Cpu; (void)outputId;
    return 0;
}

/* int AudioOutputManagerConfigureDecoder(inst, board, cpu, outputId, decoderId, IntPtr list, ref IntPtr result) */
ION_EXPORT int32_t AudioOutputManagerConfigureDecoder(void *inst, int32_t Board, int32_t Cpu, int32_t outputId, int32_t decoderId, const void *list, void **result)
{
    (void)inst; (void)Board; (void)Cpu; (void)outputId; (void)decoderId; (void)list; (void)result;
    return 0;
}
