using System;
using System.IO;

namespace Ion.Framework
{
    public interface IStatisticsManager
    {
        bool LogToConsole { get; set; }
        int RecordFrequency { get; set; }
        int Samples { get; set; }
        object GetStatistic(string category, string name);
        string GetInstanceStatistics(string[] category, string[] elementFilter);
        string GetRecordedStatistics(string[] category, string[] elementFilter);
        void WriteTo(StreamWriter writer, StatisticFilter filter, string[] category, string[] elementFilter);

        /// <summary>
        /// Register an object to be use with the statistics manager
        /// </summary>
        /// <param name="obj">The object to register</param>
        /// <remarks>This registers all the statistics in the object</remarks>
        void Register(Object obj);
        /// <summary>
        /// Registers one statistic described by the given attribute.
        /// </summary>
        void Register(Object obj, StatisticAttribute sa);
    }
}
