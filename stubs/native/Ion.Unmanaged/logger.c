/*
 * Stand-in for the native logger of Ion.Unmanaged (DllImport "Ion.Unmanaged.dll",
 * Ion.Framework's Logging/IonLogger.cs InternalUnmanagedLogger): on the device it buffers the log
 * lines of the native code and filters them by the managed trace settings. The stand-ins log
 * nothing there, so it keeps the settings and the buffer size and its buffer stays empty.
 */
#include <pthread.h>
#include "ionstub.h"

typedef struct { int32_t BoardId; int32_t CpuId; } BoardInfoBoardCpuInfo;

static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;
static uint32_t s_bufferSize;
static int32_t s_moduleMask = -1;
static int32_t s_consoleLevel;
static int32_t s_volatileLevel;

/* void LoggerInit(uint size) */
ION_EXPORT void LoggerInit(uint32_t size)
{
    pthread_mutex_lock(&s_lock);
    s_bufferSize = size;
    pthread_mutex_unlock(&s_lock);
}

/* void ResetBuffer(uint size): empties the buffer and gives it the new size */
ION_EXPORT void ResetBuffer(uint32_t size)
{
    LoggerInit(size);
}

/* void ExportVolatileLogs(BoardInfoBoardCpuInfo BoardCpu, ref IntPtr logItems): a VariantList of
 * five values per buffered line, or null when the buffer is empty (always, here). */
ION_EXPORT void ExportVolatileLogs(BoardInfoBoardCpuInfo BoardCpu, void **logItems)
{
    (void)BoardCpu;
    *logItems = NULL;
}

/* void SetTraceModuleMask(int moduleMask) */
ION_EXPORT void SetTraceModuleMask(int32_t moduleMask)
{
    s_moduleMask = moduleMask;
}

/* void SetTraceConsoleLevel(TraceLevel level) */
ION_EXPORT void SetTraceConsoleLevel(int32_t level)
{
    s_consoleLevel = level;
}

/* void SetTraceVolatileLevel(TraceLevel level) */
ION_EXPORT void SetTraceVolatileLevel(int32_t level)
{
    s_volatileLevel = level;
}
