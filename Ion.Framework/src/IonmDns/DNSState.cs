namespace Ion.IonmDns
{
    /// <summary>
    /// State of an mDNS instance: announcing its services, announced (answering), canceled when
    /// its socket could not be opened, closed.
    /// </summary>
    public enum DNSState
    {
        ANNOUNCING,
        ANNOUNCED,
        CANCELED,
        CLOSED,
    }
}
