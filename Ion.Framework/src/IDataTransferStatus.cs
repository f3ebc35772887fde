namespace Ion.Framework
{
    /// <summary>
    /// Generic interface to interract with data transfer
    /// </summary>
    public interface IDataTransferStatus
    {
        /// <summary>
        /// Returns the transfert state
        /// </summary>
        bool IsTransfertActive { get; }

        /// <summary>
        /// Enable or disable the service
        /// </summary>
        void ManagePermission();

    }

}
