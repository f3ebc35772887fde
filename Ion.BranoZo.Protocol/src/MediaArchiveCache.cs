/*
 * Root object of the archive cache JSON file. Its constructor starts it with an empty source list.
 */
using System.Collections.Generic;

namespace Ion.BranoZo.Protocol
{
    internal class MediaArchiveCache
    {
        public MediaArchiveCache()
        {
            MediaArchiveVideoSources = new List<MediaArchiveVideoSource>();
        }

        public List<MediaArchiveVideoSource> MediaArchiveVideoSources { get; internal set; }
    }
}
