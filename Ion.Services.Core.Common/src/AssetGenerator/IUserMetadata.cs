/*
 * Cloneable metadata contract: Validate checks it, ToDictionary exports string key-value pairs.
 */
namespace Ion.Services.Core.Common.AssetGenerator
{
    using System;
    using System.Collections.Generic;

    public interface IUserMetadata: ICloneable
    {
        Dictionary<string, string> ToDictionary();
        void Validate();
    }
}
