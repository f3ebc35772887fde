/*
 * Holds one metadata recording session as stored in the session database: its id, start and end
 * times, export file path and completion flag.
 */
namespace Ion.Services.Core.MetadataRecorderSession
{
    using Ion.Framework;
    using LiteDB;
    using System;

    public class MetadataRecorderSession : IMetadataRecorderSession
    {
        /// <summary>
        /// The LiteDB BsonId attribute makes SessionId the document key, so lookups and deletes by
        /// id use it.
        /// </summary>
        [BsonId]
        public Guid SessionId
        {
            get;
            set;
        } = Guid.Empty;

        public DateTime Start
        {
            get;
            set;
        } = DateTime.MinValue;

        public DateTime End
        {
            get;
            set;
        } = DateTime.MinValue;

        public string MetadataFilePath
        {
            get;
            set;
        } = "";

        public bool IsCompleted
        {
            get;
            set;
        }
    }
}
