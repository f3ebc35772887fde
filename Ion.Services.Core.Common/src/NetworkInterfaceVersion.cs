namespace Ion.Services.Core.Common
{
    /// <summary>
    /// The values follow declaration order, so add new ones only at the end.
    /// </summary>
    public enum NetworkInterfaceVersion
    {
        v4,
        v6,
        dual        // Support both v4 and v6
    }
}
