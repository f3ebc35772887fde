namespace Ion.Services.Core.Common
{
    /// <summary>
    /// The values are set by hand and may be stored, so do not renumber.
    /// </summary>
    public enum NtpServerMode
    {
        manual = 0,
        fromdhcp = 1            // will use the ntp server provided by dhcp
    }
}
