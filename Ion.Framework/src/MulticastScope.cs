namespace Ion.Framework
{
    /// <summary>
    /// IPv6 multicast address scopes (the scope field of an ff0X:: address); SystemService accepts
    /// these values for MulticastIPv6Scope.
    /// </summary>
    public enum MulticastScope
    {
        InterfaceLocal = 0x1,
        LinkLocal = 0x2,
        SiteLocal = 0x5,
        OrganizationLocal = 0x8,
        Global = 0xe
    }
}
