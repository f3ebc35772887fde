/*
 * Simulated alarm generator settings: an on/off switch and an interval in milliseconds.
 */
namespace Ion.Services.Core;

public interface ISimulatorEngine
{
    bool IsAlarmGeneratorActive { get; set; }
    int AlarmGeneratorIntervalMsec { get; set; }
}
