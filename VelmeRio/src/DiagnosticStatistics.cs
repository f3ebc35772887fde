/*
 * Collects per-type counters of shell objects and writes them to the shell log, together with
 * figures for the current process. View changes ViewCount with Interlocked from its constructor
 * and finalizer, and that needs a ref to a field, so the counters are plain public fields. Print
 * reads them with ordinary reads and no lock. After the counters, it walks the shell context's
 * data source dictionary and logs each entry's own status line.
 */
using System;
using Ion.Framework.Logging;

namespace VelmeRio
{
    public class DiagnosticStatistics
    {
        /// <summary>
        /// The DataSources counters.
        /// </summary>
        public int DataSourceHttpVideoCount;
        public int DataSourcePassiveRtpVideoCount;
        public int DataSourceRtspVideoCount;
        public int DataSourceVideoFileCount;
        public int DataSourceImageCarouselCount;
        public int DataSourceWebContentCount;
        public int DataSourceOnvifVideoCount;
        public int DataSourceMilestoneVideoCount;

        /// <summary>
        /// These three counters are logged on their own lines and are not part of the data source
        /// total.
        /// </summary>
        public int OsdCount;
        public int ViewCount;
        public int DisplayOutputCount;

        /// <summary>
        /// Log the diagnostic statistics packet.
        /// </summary>
        /// <param name="level">The trace level to associate to the logged message.</param>
        public void Print(TraceLevel level = TraceLevel.Info)
        {
            ILogger logger = ShellContext.GetInstance().Logger;
            System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess();
            // Sum of the eight data source counters. For example, 2 RTSP, 1 ONVIF and 3 image
            // carousel sources give 6.
            int dataSourceCount = DataSourceOnvifVideoCount +
                                  DataSourceRtspVideoCount +
                                  DataSourceHttpVideoCount +
                                  DataSourcePassiveRtpVideoCount +
                                  DataSourceMilestoneVideoCount +
                                  DataSourceVideoFileCount +
                                  DataSourceImageCarouselCount +
                                  DataSourceWebContentCount;
            // Every line goes to the SHELL module at the caller's level, Info by default, so the
            // whole report is filtered as one unit.
            logger.Log(TraceModule.SHELL, level, "*** Diagnostic Statistics ***");
            logger.Log(TraceModule.SHELL, level, "*Process:");
            // WorkingSet64 is in bytes. Integer division by 1024 truncates to whole kilobytes, so
            // 1,050,000 bytes logs as 1025 KB.
            logger.Log(TraceModule.SHELL, level, $"*  Physical Memory Usage: {(process.WorkingSet64/1024)} KB");
            logger.Log(TraceModule.SHELL, level, $"*  Peak Physical Memory Usage: {(process.PeakWorkingSet64 / 1024)} KB");
            logger.Log(TraceModule.SHELL, level, $"*  Handles: {process.HandleCount}");
            logger.Log(TraceModule.SHELL, level, $"*  Threads: {process.Threads.Count}");
            // Local current time minus the local process start time. It prints in TimeSpan's
            // default d.hh:mm:ss.fffffff form.
            logger.Log(TraceModule.SHELL, level, $"*  Process Up Time: {(DateTime.Now - process.StartTime)}");
            // TotalProcessorTime adds up time across all threads, so it can exceed the uptime on a
            // multi-core machine. The processor count is logged beside it so the two can be
            // compared.
            logger.Log(TraceModule.SHELL, level, $"*  Process CPU Time: {process.TotalProcessorTime} over {Environment.ProcessorCount} logical processors");
            logger.Log(TraceModule.SHELL, level, $"*DataSource Count: {dataSourceCount}");
            logger.Log(TraceModule.SHELL, level, $"*  DataSourceOnvifVideo Count: {DataSourceOnvifVideoCount}");
            logger.Log(TraceModule.SHELL, level, $"*  DataSourceRtspVideo Count: {DataSourceRtspVideoCount}");
            logger.Log(TraceModule.SHELL, level, $"*  DataSourceHttpVideo Count: {DataSourceHttpVideoCount}");
            logger.Log(TraceModule.SHELL, level, $"*  DataSourcePassiveRtpVideo Count: {DataSourcePassiveRtpVideoCount}");
            logger.Log(TraceModule.SHELL, level, $"*  DataSourceMilestoneVideo Count: {DataSourceMilestoneVideoCount}");
            logger.Log(TraceModule.SHELL, level, $"*  DataSourceVideoFile Count: {DataSourceVideoFileCount}");
            logger.Log(TraceModule.SHELL, level, $"*  DataSourceImageCarousel Count: {DataSourceImageCarouselCount}");
            logger.Log(TraceModule.SHELL, level, $"*  DataSourceWebContent Count: {DataSourceWebContentCount}");
            logger.Log(TraceModule.SHELL, level, $"*Osd Count: {OsdCount}");
            logger.Log(TraceModule.SHELL, level, $"*View Count: {ViewCount}");
            logger.Log(TraceModule.SHELL, level, $"*DisplayOutput Count: {DisplayOutputCount}");
            logger.Log(TraceModule.SHELL, level, "*** End of Diagnostic Statistics ***");
            // The empty message separates the statistics block from the status block that follows.
            logger.Log(TraceModule.SHELL, level, "");

            logger.Log(TraceModule.SHELL, level, "*** DataSources Status ***");
            // Entries are listed in the dictionary's enumeration order. A null value gets a
            // placeholder line instead of a GetInternalStatus call, so one unallocated entry
            // cannot end the report with an exception.
            foreach (BaseDataSource dataSource in ShellContext.GetInstance().DataSources.Values)
            {
                if (dataSource != null)
                {
                    logger.Log(TraceModule.SHELL, level, "*" + dataSource.GetInternalStatus());
                }
                else
                {
                    logger.Log(TraceModule.SHELL, level, "*  Not allocated (null)");
                }
            }
            logger.Log(TraceModule.SHELL, level, "*** End of DataSources Status ***");
            logger.Log(TraceModule.SHELL, level, "");
        }
    }
}
