namespace Ion.Framework
{
    /// <summary>
    /// Watch a GUID between Bres Service and File Transfert Service transaction
    /// </summary>
    public interface IDataTransferWatcher
    {
       
        /// <summary>
        /// Returns an id string; pass that same id to Unregister to remove the client.
        /// </summary>
        string Register(IDataTransferStatus client);

        void Unregister(string id);
    }
}
