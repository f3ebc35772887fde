/*
 * Service contract for audio inputs addressed by name. Streams are requested and released by input
 * name, and one call forces a codec type on every input.
 */
using System;
using Ion.Framework;
using Ion.Services.Media.Common;

namespace Ion.Services.Media
{
    public interface IAudioInputManager : IService
    {
        void RequestStream(string audioInput);

        void ReleaseStream(string audioInput);

        IAudioInput GetAudioInput(string name);

        void ForceCodecTypeOnAllInputs(Boolean enable, AudioCodecType codecType);
    }
}
