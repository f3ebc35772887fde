using System;

namespace Ion.Services.Core.Common
{
    /// <summary>  
    /// Flags for HW Temperature Sensor configuration  
    /// </summary>  
    [Flags]
    public enum HWTemperatureSensorConfiguration
    {
        /// <summary>  
        /// No configured flags.  
        /// </summary>  
        None = 0,

        /// <summary>  
        /// Has a corresponding HW recovery output.  
        /// </summary>  
        HasRecovery = 1 << 0,

        /// <summary>  
        /// Has a corresponding HW shutdown output.  
        /// </summary>  
        HasShutdown = 1 << 1,
    }
}
