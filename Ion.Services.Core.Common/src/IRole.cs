using System.Xml.Serialization;

namespace Ion.Services.Core.Common
{
    /// <summary>
    /// Definition of a role.
    /// </summary>
    public interface IRole
    {
        /// <summary>
        /// The of the role.
        /// </summary>
        string Name { get; }
    }
}
