namespace Ion.Services.Core
{
    /// <summary>
    /// ION UNit event argument interface
    /// </summary>
    public interface IIonUnitEventArgument
    {
        /// <summary>
        /// Name
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// Value (string)
        /// </summary>
        string Value { get; set; }
    }
}
