/*
 * Stores a session's display name in LiteDB, keyed by its session Guid.
 */
using System;
using LiteDB;

namespace Ion.Services.AssetArchiver
{
    public class SpanAssetRecord
    {
        [BsonId]
        public Guid SessionGuid { get; set; }

        public string DisplayName { get; set; }
    }
}
