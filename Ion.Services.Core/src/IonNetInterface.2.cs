using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;

using Ion.Framework;
using Ion.Common;

namespace Ion.Services.Core
{
    /// <summary>
    /// Network interface class encapsulating OS agonstic functionality.  Inherit the
    /// correct child class based upon underlying Host OS 
    /// 
    /// </summary>
    public abstract partial class IonNetInterface : IIonNetInterface, IDisposable
    {
        #region Private Implementation
        /// <summary>
        /// Null means no DNS list was gathered for the given adapter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected List<string> GetDnsListExt(NetworkInterface adapter)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsLocalHostAddress(string ip)
        {
            // Every address is treated as local here, so a caller filtering out local hosts
            // discards all addresses.
            return true;
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// IDisposable implementation
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }
        #endregion
    }
}
