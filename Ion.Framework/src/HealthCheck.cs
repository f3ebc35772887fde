/*
 * Declares a change notification delegate that takes no arguments and returns nothing, together
 * with two health enums. A handler therefore learns only that a status changed, not the new value.
 */
namespace Ion.Framework
{
    public delegate void HealthCheckStatusChangedHandler();

    public enum HealthCondition 
    {
        /// <summary>
        /// Nothreat is 0, Defcon_5 is 1, through Defcon_0 at 6.
        /// </summary>
        Nothreat,
        Defcon_5,
        Defcon_4,
        Defcon_3,
        Defcon_2,
        Defcon_1,
        Defcon_0,
    }

    public enum HealthConditionType
    {
        Temperature,
        Cpu,
        BatteryCurrent,
        // Members other parts name.
        NetworkOverload = 3,
        VideoResolutionThrottle = 4,
        EN_POWERSAVINGLEVEL = 5,
        BoardConditionOverall = 6,
        Health = 7,
        ImageQuality = 8,
        MultipleHealthConditions = 9,
        VideoSignalLoss = 10,
    }
}
