/*
 * Declares the contract for tracking named health checks. Callers register an identifier with a
 * category, description and sub-category, or from a HealthCheckAttribute, then read or set its
 * HealthCheckState through the indexer and attach or remove error codes on it. Condition queries
 * take one HealthConditionType or a list, for both the current and the previous value, and
 * emulation methods let callers inject a condition or temperatures. Two events report state and
 * condition changes, and the manager is IDisposable.
 */
using Ion.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Ion.Framework.Core
{
    public interface IHealthCheckManager : IDisposable
    {
        event HealthCheckStatusChangedHandler HealthCheckStatusChanged;
        event HealthConditionChanged HealthCheckConditionChanged;

        HealthCheckState this[string identifier] { get; set; }

        void AddErrorCode(string identifier, HealthCheckErrorCode errorCode);
        /// <summary>
        /// Takes an extra info string with the code, and GetAllErrorCodesAndInfo returns codes
        /// paired with strings.
        /// </summary>
        void AddErrorCode(string identifier, string additionalInfo, HealthCheckErrorCode errorCode);

        void RemoveErrorCode(string identifier, HealthCheckErrorCode errorCode);

        HealthCheckErrorCode[] GetErrorCodes(string identifier);

        KeyValuePair<HealthCheckErrorCode, string>[] GetAllErrorCodesAndInfo();

        void ExportHealthCheckInformation(StreamWriter writer);

        string ExportHealthCheckStatus();

        void Register(string identifier, string category, string description, string subCategory);

        void Register(HealthCheckAttribute hca);

        void Unregister(string identifier);

        void RegisterWindowsService(string serviceName, string description, string subCategory);

        void UnregisterWindowsService(string serviceName);

        HealthCondition CurrentHealthCondition(HealthConditionType type);

        HealthCondition CurrentHealthCondition(List<HealthConditionType> typeList);

        HealthCondition PreviousHealthCondition(HealthConditionType type);

        HealthCondition PreviousHealthCondition(List<HealthConditionType> typeList);

        void ChangeHealthConditionEmulation(bool enabled, HealthConditionType type, HealthCondition condition);

        void ChangeTemperatureEmulation(float system, float sensor, float battery);

        void SetBatteryFacade(IBatteryFacade helper);
    }
}
