namespace Ion.Cloud.Client.Interfaces
{
    /// <summary>
    /// Payload the device returns in the answer to a cloud command.
    /// </summary>
    public interface ICommandResponsePayload
    {
        string ToString();
    }
}
