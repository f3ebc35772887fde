using System;


namespace Ion.Services.Core.Common
{
    /// <summary>
    /// This interface allows the querying of events recorded in the database.
    /// </summary>
    public interface IEventRecorderService
    {
        /// <summary>
        /// This method can be used to query for events recorded in the Event Recorder.
        /// It has the following signature:
        /// 
        /// The first element (the root element) of the XML-string should be named EventQuery.
        /// 
        ///  &lt;EventQuery&gt;
        ///  &lt;/EventQuery&gt;
        /// 
        /// </summary>
        /// <param name="xpath">The query to use.</param>
        /// <exception cref="ArgumentException">Is thrown if the xpath query is not valid.</exception>
        /// <returns>The results.</returns>
        string Query(string xpath);

        /// <summary>
        /// This method can be used to query for events in the database.
        /// </summary>
        /// <param name="topic">The topic to search for.</param>
        /// <param name="startDate">The starting date.</param>
        /// <param name="endDate">The ending date.</param>
        string Query(string topic, DateTime startDate, DateTime endDate);


    }
}
