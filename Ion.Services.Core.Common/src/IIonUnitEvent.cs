using System.Collections.Generic;

namespace Ion.Services.Core.Common
{
    /// <summary>
    /// Definition of an ION System event for the Event Recorder Service.
    /// 
    /// ION System events is a way of executing action when defined unit events occur.
    /// You could for example define rules such that when a motion occurance on an analytic is ceased
    /// then a scene transition may occur on the displayed analytic.
    /// </summary>
    public interface IIonUnitEvent
    {
        /// <summary>
        /// The number of the tick when the event occurred.
        /// </summary>
        long EventTicks { get; set; }

        /// <summary>
        /// The topic.
        /// </summary>
        string Topic { get; set; }

        /// <summary>
        /// The source.
        /// </summary>
        string Source { get; set; }

        /// <summary>
        /// Gets and sets the identifier for the unit event.
        /// </summary>
        long UnitEventId { get; set; }

        /// <summary>
        /// The arguments for the event.
        /// </summary>
        List<KeyValuePair<string, string>> Arguments { get; set; }

    }
}
