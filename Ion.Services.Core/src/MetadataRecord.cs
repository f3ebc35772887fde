using LiteDB;
using Newtonsoft.Json;
using Ion.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Services.Core
{
    /// <summary>
    /// Base metadata sensor record 
    /// </summary>
    public abstract class MetadataRecord : IMetadataRecord2
    {
        #region Properties

        /// <summary>
        /// The timestamp
        /// </summary>
        [BsonIgnore]
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// The key id (timestamp in ticks)
        /// </summary>
        [BsonId]
        [JsonIgnore]
        public long Ticks
        {
            // Ticks is the LiteDB id, and Timestamp is stored only through it. Two records with
            // the same tick therefore share an id. The setter always marks the time as UTC.
            get { return Timestamp.Ticks; }
            set { Timestamp = new DateTime(value, DateTimeKind.Utc); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method that converts the data to JSON format
        /// </summary>
        /// <returns></returns>
        public virtual string ToJson()
        {
            return
                $"{{ \"timestamp\": \"{Timestamp:o}\" }}";
        }

        /// <summary>
        /// Method that converts the data array to JSON format
        /// </summary>
        /// <returns></returns>
        public static string ToJson(IEnumerable<IMetadataRecord2> records)
        {
            // Null or empty input gives the compact empty form. Otherwise there is one record per
            // line, separated by commas.
            if (records == null || !records.Any())
                return "{ \"data\": [] }";

            return "{\n" +
                $"\"data\": [\n   " +
                string.Join(",\n   ", records.Select(r => r.ToJson())) +
                "\n]\n}";
        }

        #endregion
    }
}
