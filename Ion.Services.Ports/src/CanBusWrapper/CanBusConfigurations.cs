namespace Ion.Services.Ports.CanBusWrapper
{
    // This enumeration must be same source with the one in OSAL.
    public enum CanBusConfigurations : uint
    {
        MODE = 0,
        FREQUENCY = 1,
        QUEUE_MASK = 2,
        QUEUE_FILTER = 3,
        // Names CanBus uses for the same entries.
        BUS_FREQ = FREQUENCY,
        RX_MASK = QUEUE_MASK,
        FILTER = QUEUE_FILTER,
    }
}
