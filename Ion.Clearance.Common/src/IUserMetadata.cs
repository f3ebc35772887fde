using System;
using System.Collections.Generic;

namespace Ion.Clearance.Common
{
    /// <summary>
    ///     User metadata interface.
    /// </summary>
    public interface IUserMetadata : ICloneable
    {
        /// <summary>
        ///     Returns the metadata to be added to a metadata file upon request.
        /// </summary>
        Dictionary<string, string> ToDictionary();

        /// <summary>
        ///     Validates that the user matadata are used and implemented correctly.
        /// </summary>
        void Validate();
    }
}
