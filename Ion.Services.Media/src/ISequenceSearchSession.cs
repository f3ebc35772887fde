using System;
using System.Collections.Generic;
using Ion.Framework.VideoArchive;

namespace Ion.Services.Media
{
    /// <summary>
    /// Sequence search state.
    /// </summary>
    public interface ISequenceSearchSession
    {
        /// <summary>
        /// Id/key to the associated session and the storage of it.
        /// </summary>
        uint Id {get;}

        /// <summary>
        /// The unit the search is limited to. 
        /// </summary>
        string UnitSerial {get; set;}

        /// <summary>
        /// Expiration time. Once a session expires it is discarded at the next cleanup cycle.
        /// </summary>
        DateTime ExpirationTime {get;}
        
        /// <summary>
        /// Set the time of latest session activity to make sure the session is kept alive.
        /// </summary>
        DateTime LastActivity {set;}

        /// <summary>
        /// A list of sequence each valid for a single moment in time. The list is trimmed after the client
        /// has requested the next results.
        /// </summary>
        List<VideoTimeRange> SequenceList {get;set;}
        
        /// <summary>
        /// The SequenceId to use for the next list. 1 is the lowest valid sequence Id.
        /// </summary>
        uint NextSequenceId {get;set;}
        
        /// <summary>
        /// Indicates if there are more results from the query, that haven't been sent to the client.
        /// </summary>
        bool MoreResults {get;}
    }
}
