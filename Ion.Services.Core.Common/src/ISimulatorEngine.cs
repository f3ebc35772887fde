namespace Ion.Services.Core.Common
{
    /// <summary>
    /// This interface can be used to control simulators.
    /// </summary>
    public interface ISimulatorEngine
    {
        /// <summary>
        /// This property allows you to turn on and off the alarm generator.
        /// </summary>
        bool IsAlarmGeneratorActive { get; set; }

        /// <summary>
        /// This property allows yout to get and set the interval between generated alarms
        /// in the range 1msec-10000msec
        /// </summary>
        int AlarmGeneratorIntervalMsec { get; set; }
    }
}
