/*
 * Stand-in for the PWM output calls of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", Ion.Services.Ports' Pwm/PwmManagerLibWrap.cs). No PWM output is
 * wired to this machine: the stand-in notes each enable (frequency in Hz, duty in 1/10000) and
 * disable on stderr and reports success.
 */
#include "ionstub.h"

static int s_instance;

/* IntPtr PwmManagerCreateInstance() */
ION_EXPORT void *PwmManagerCreateInstance(void)
{
    return &s_instance;
}

/* void PwmManagerDeleteInstance(IntPtr instance) */
ION_EXPORT void PwmManagerDeleteInstance(void *instance)
{
    (void)instance;
}

/* int PwmManagerSetPwmEnable(IntPtr, BoardInfoBoard, BoardInfoCpu, uint pwmNum, uint freq, uint duty) */
ION_EXPORT int32_t PwmManagerSetPwmEnable(void *instance, int32_t board, int32_t cpu, uint32_t pwmNum, uint32_t freq, uint32_t duty)
{
    (void)instance;
    ionstub_note("pwm output %u (board %d cpu %d) enabled at %u Hz, duty %u; no output is wired here", pwmNum, board, cpu, freq, duty);
    return 0;
}

/* int PwmManagerSetPwmDisable(IntPtr, BoardInfoBoard, BoardInfoCpu, uint pwmNum) */
ION_EXPORT int32_t PwmManagerSetPwmDisable(void *instance, int32_t board, int32_t cpu, uint32_t pwmNum)
{
    (void)instance;
    ionstub_note("pwm output %u (board %d cpu %d) disabled", pwmNum, board, cpu);
    return 0;
}
