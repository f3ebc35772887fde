/*
 * Disposable contract for setting thermal shutdown and recovery temperatures and reporting whether
 * the feature is available.
 */
#region inclusions
using System;
#endregion

namespace Ion.Services.Core
{
    public interface IThermalShutdownManager
        : IDisposable
    {
        void SetShutdownTemperature(Int32 temperature);
        void SetRecoveryTemperature(Int32 temperature);
        bool Available { get; }
    }
}
