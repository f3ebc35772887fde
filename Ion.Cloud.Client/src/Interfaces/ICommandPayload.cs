namespace Ion.Cloud.Client.Interfaces
{
    /// <summary>
    /// Payload a cloud command carries to the device.
    /// </summary>
    public interface ICommandPayload
    {
        string ToString();
    }
}
