using System;

namespace Ion.Services.Core
{
    public interface IEventRecorderService
    {
        /// <summary>
        /// Query Event recorder events by xpath
        /// </summary>
        string Query(string xpath);

        /// <summary>
        /// Query log topic events
        /// </summary>
        /// <returns>All events for given arguments</returns>
        string Query(string topic, DateTime startDate, DateTime endDate);
    }
}
