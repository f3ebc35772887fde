/*
 * Describes an audio decoder through its id, the audio output it refers to (given both as an int
 * unique id and as an IAudioOutput reference), two writable settings, export and a push of named
 * configuration properties.
 */
using System.IO;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;

namespace Ion.Services.Media
{
    public interface IAudioDecoder
    {
        int Id
        {
            get;
        }

        int AudioOutputUniqueId
        {
            get;
        }

        IAudioOutput ReferencedAudioOutput
        {
            get;
        }

        bool Enabled
        {
            get;
            set;
        }

        int Sampling
        {
            get;
            set;
        }

        void Export(StreamWriter writer, bool memory);
        void SetConfigToDestination(PropertyNameList propNameList);
    }
}
