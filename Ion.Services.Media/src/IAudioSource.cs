/*
 * Describes an audio source that can be shut down, exported and configured. It reports its audio
 * input through a method rather than a property.
 */
using System;
using System.IO;
using Ion.Framework;
using Ion.Framework.Helpers;

namespace Ion.Services.Media
{
    public interface IAudioSource
    {
        int Id
        {
            get;
        }

        string Uri
        {
            get;
        }

        void Shutdown();
        void Export(StreamWriter writer, bool memory);

        string FullName
        {
            get;
        }

        void SetConfigToDestination(PropertyNameList propNameList);
        /// <summary>
        /// Pushes a single named property value, while SetConfigToDestination takes a whole list of
        /// names.
        /// </summary>
        void PushConfigToDestination(string propertyName, object propertyValue);

        IAudioInput ReferencedAudioInput();
    }
}
