/*
 * Holds one text line number and its named commands as public fields.
 */
using System.Collections.Generic;

namespace Ion.Services.Media.Video
{
    internal class TextConfigurationInfo
    {
        public int Line;
        public Dictionary<string, object> Commands;

        public TextConfigurationInfo()
        {
        }
    }
}
