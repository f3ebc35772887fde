/*
 * Contract for one SIM card: read-only identity, data and SIM state, and APN operations that each
 * take a caller-supplied list of configuration changes.
 */
using System.Collections.Generic;

using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Helpers;
using Ion.Services.Core.Common;

namespace Ion.Services.Core.Cellular
{
    public interface ISimCard : IApiComponent
    {
        /// <summary>
        /// Mnc is a string while Mcc is an int, so the two codes can't be joined or compared as the
        /// same type.
        /// </summary>
        string Mnc { get; }
        int Mcc { get; }
        int SimIndex { get; }
        bool DataEnabled { get;}

        void UpdateActiveDataSim(bool isDefault);
        void SetPreferedApn(string name, List<ConfigurationChangedInfo> modifiedList);
        void ResetApn(List<ConfigurationChangedInfo> modifiedList);
        /// <summary>
        /// Unlike SetPreferedApn and ResetApn, this returns a bool to the caller.
        /// </summary>
        bool RefreshApns(IEnumerable<IApnInfo> apns, List<ConfigurationChangedInfo> modifiedList);
        void InhibitSimRebootTrace();

        SimState State { get; }
        DataState DataState { get; }
        SimStatus GetStatus();
    }
}
