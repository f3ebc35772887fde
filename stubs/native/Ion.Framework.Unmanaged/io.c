/*
 * Stand-in for the digital I/O calls of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", Ion.Services.Ports' IO/IOManager.cs IOManagerLibWrap): the board's
 * input pins and relay outputs. No pin or relay is wired to this machine: every input reads
 * INPUT_PIN_UNSET (the managed side shows "off"; its changes come as InputPin/StateChangeInternal
 * events), and a relay keeps the state last set (OUTPUT_RELAY_OPEN until then).
 */
#include <pthread.h>
#include "ionstub.h"

#define IO_BOARDS 8
#define IO_CPUS 8
#define IO_PINS 64
#define IO_LOCAL 0xfffd

/* Ion.Services.Ports' IO/InputPinState.cs and IO/OutputRelayState.cs */
#define INPUT_PIN_UNKNOWN (-1)
#define INPUT_PIN_UNSET 1
#define OUTPUT_RELAY_OPEN 0
#define OUTPUT_RELAY_CLOSED 1

static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;
static int32_t s_outputs[IO_BOARDS][IO_CPUS][IO_PINS];
static int s_instance;

/* The table slot of a board/cpu/pin (local ids count as 0), or NULL when out of range. */
static int32_t *output_of(int32_t board, int32_t cpu, uint32_t pin)
{
    if (board == IO_LOCAL)
        board = 0;
    if (cpu == IO_LOCAL)
        cpu = 0;
    if (board < 0 || board >= IO_BOARDS || cpu < 0 || cpu >= IO_CPUS || pin >= IO_PINS)
        return NULL;
    return &s_outputs[board][cpu][pin];
}

/* IntPtr IOManagerCreateInstance() */
ION_EXPORT void *IOManagerCreateInstance(void)
{
    return &s_instance;
}

/* void IOManagerDeleteInstance(IntPtr instance) */
ION_EXPORT void IOManagerDeleteInstance(void *instance)
{
    (void)instance;
}

/* InputPinState IOManagerGetIOInputState(IntPtr, BoardInfoBoard, BoardInfoCpu, uint inputNumber) */
ION_EXPORT int32_t IOManagerGetIOInputState(void *instance, int32_t board, int32_t cpu, uint32_t inputNumber)
{
    (void)instance;
    return output_of(board, cpu, inputNumber) != NULL ? INPUT_PIN_UNSET : INPUT_PIN_UNKNOWN;
}

/* OutputRelayState IOManagerGetIOOutputState(IntPtr, BoardInfoBoard, BoardInfoCpu, uint outputNumber) */
ION_EXPORT int32_t IOManagerGetIOOutputState(void *instance, int32_t board, int32_t cpu, uint32_t outputNumber)
{
    int32_t state = OUTPUT_RELAY_OPEN;
    int32_t *slot;
    (void)instance;
    pthread_mutex_lock(&s_lock);
    slot = output_of(board, cpu, outputNumber);
    if (slot != NULL)
        state = *slot;
    pthread_mutex_unlock(&s_lock);
    return state;
}

/* int IOManagerSetIOOutputState(IntPtr, BoardInfoBoard, BoardInfoCpu, uint outputNumber,
 * OutputRelayState newState): 0 when the relay exists */
ION_EXPORT int32_t IOManagerSetIOOutputState(void *instance, int32_t board, int32_t cpu, uint32_t outputNumber, int32_t newState)
{
    int32_t *slot;
    (void)instance;
    pthread_mutex_lock(&s_lock);
    slot = output_of(board, cpu, outputNumber);
    if (slot != NULL)
        *slot = newState == OUTPUT_RELAY_CLOSED ? OUTPUT_RELAY_CLOSED : OUTPUT_RELAY_OPEN;
    pthread_mutex_unlock(&s_lock);
    return slot != NULL ? 0 : -1;
}
