namespace Ion.Framework.Interfaces
{
    /// <summary>
    /// The reporting services of the applications, by name.
    /// </summary>
    public interface IReportManager
    {
        /// <summary>
        /// The reporting service registered under the name; null when there is none.
        /// </summary>
        IReportingService this[string name] { get; set; }
    }
}
