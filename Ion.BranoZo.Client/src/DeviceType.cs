/*
 * Device kinds as combinable bit flags; None is int.MaxValue, so it has all four flag bits set.
 */
using System;

namespace Ion.BranoZo.Client
{
    /// <summary>
    /// Describes possible Device Type
    /// </summary>
    [Flags]
    public enum DeviceType
    {
        Unknown = 0,
        PerceptGateway8R1 = 1 << 0,
        PerceptGateway32P1 = 1 << 1,
        PerceptGateway32R1 = 1 << 2,
        PerceptGatewayEmulator = 1 << 3,
        None = int.MaxValue,
    }       
}
