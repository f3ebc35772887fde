/*
 * Declares read-only diagnostic queries, each returning one kind of data such as logs, audit,
 * statistics, configuration or device information. Most return a string, and several take a filter
 * object to narrow the result. List forms return several entries, and GetHealthCheck alone returns
 * a Stream.
 */
using System.Collections.Generic;
using System.IO;

namespace Ion.Framework.Core
{
    public interface ITroubleshooting
    {
        string GetLogs(LogFilter filter);
        string GetPersistedLogs();

        List<string> GetServicesLogs();

        string GetFirmwareUpdateLogs();

        List<string> GetSlaveVolatileLogs();

        List<string> GetJausCrashDump();

        string GetAudit(AuditFilter filter, string deviceName);

        string GetNetLogs();
        string GetDeviceInfo(DeviceInfoFilter filter);
        string GetStatistic(StatisticFilter filter, string[] category, string[] elementFilter);
        string GetConfiguration(ConfigurationFilter filter);
        Stream GetHealthCheck();

        string GetWindowsEventLogs(string logName);

        string GetProfiler();

        string GetParamList();

        string GetSystemInformation();
    }
}
