namespace Ion.Services.Media.Common
{
    /// <summary>
    /// Interface that all Data Sources must implement.
    /// </summary>
    public interface IDataSource
    {
        /// <summary>
        /// Id is get-only, while Name and the other members can be set.
        /// </summary>
        int Id { get; }
        bool Enabled { get; set; }
        string Name { get; set; }
        string DataType { get; set; }

        string TestConnection();
    }
}
