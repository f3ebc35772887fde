/*
 * Declares registration and removal of ThresholdAttribute instances, plus disposal.
 */
using System;

namespace Ion.Framework.Core
{
    public interface IThresholdManager : IDisposable
    {
        void Register(ThresholdAttribute ta);

        void Unregister(ThresholdAttribute ta);
    }
}
