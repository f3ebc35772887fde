using System;
using Ion.Framework;

namespace Ion.Services.Core.Common
{
    /// <summary>
    /// Implementations must be disposed, since the interface derives from IDisposable.
    /// </summary>
    public interface IIlluminationDevice : IDataObject, IApiComponent, IDisposable
    {
        /// <summary>
        /// Narrower interfaces such as IZenvoniaIlluminatorDevice and IAimIlluminatorDevice derive
        /// from this type; callers cast to them for device-specific properties.
        /// </summary>
        string Type { get; }
        /// <summary>
        /// A liveness flag; the interface does not say how it is refreshed.
        /// </summary>
        bool IsAlive { get; }
    }
}
