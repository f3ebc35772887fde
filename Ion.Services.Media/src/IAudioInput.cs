/*
 * Describes an audio input placed on a board input, optionally on a remote CPU. It holds a list of
 * audio sources and writable enable, sampling, gain and codec settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Media.Common;

namespace Ion.Services.Media
{
    public interface IAudioInput
    {
        int Id
        {
            get;
        }

        string AudioInputId
        {
            get;
        }

        int BoardId
        {
            get;
        }

        int BoardInput
        {
            get;
        }

        BoardInfoBoardCpuInfo RemoteCpu
        {
            get;
        }

        List<IAudioSource> AudioSourceList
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

        int Gain
        {
            get;
            set;
        }

        AudioCodecType Codec
        {
            get;
            set;
        }

        String PttIo
        {
            get;
        }

        /// <summary>
        /// The new pin state is passed as a string.
        /// </summary>
        void UpdateInputPinState(string state);
        /// <summary>
        /// Takes an on/off flag plus the codec type to force.
        /// IAudioInputManager.ForceCodecTypeOnAllInputs takes the same parameter pair.
        /// </summary>
        void ForceCodecType(Boolean enabled, AudioCodecType codecType);
        void Export(StreamWriter writer, bool memory);
        /// <summary>
        /// The IAudioInputObjects argument can hold an input, a source and a P2P connection
        /// instance at once.
        /// </summary>
        void ValidateProperties(IAudioInputObjects audioInputObjects);
        void SetConfigToDestination(PropertyNameList propNameList);
    }
}
