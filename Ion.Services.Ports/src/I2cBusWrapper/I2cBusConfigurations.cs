namespace Ion.Services.Ports.I2cBusWrapper
{
    // This enumeration must be same source with the one in OSAL.
    public enum I2cBusConfigurations : uint
    {
        FREQUENCY = 0u,
    }
}
