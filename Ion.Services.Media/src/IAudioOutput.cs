/*
 * Describes an audio output on a board input. It holds codec and gain settings, an attached P2P
 * output connection and a list of audio decoders, and it can be exported or pushed to its
 * destination.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Point_to_Point;

namespace Ion.Services.Media
{
    public interface IAudioOutput
    {
        int Id
        {
            get;
        }

        string AudioOutputId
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

        bool Enabled
        {
            get;
            set;
        }

        /// <summary>
        /// Codec is a single writable string, while Codecs is read-only.
        /// </summary>
        String Codec
        {
            get;
            set;
        }

        string Codecs
        {
            get;
        }

        int Gain
        {
            get;
            set;
        }

        /// <summary>
        /// The connection slot has a setter, so the attached P2P output connection can be replaced
        /// through this interface.
        /// </summary>
        IP2PMediaOutputConnection P2PConnection
        {
            get;
            set;
        }

        /// <summary>
        /// Decoders are added one at a time here, and AudioDecoderList has only a getter.
        /// </summary>
        void AddAudioDecoder(IAudioDecoder audioDecoder);
        List<IAudioDecoder> AudioDecoderList
        {
            get;
        }

        string Uri
        {
            get;
        }

        /// <summary>
        /// P2PAudioOutputConnection builds its own FullName from this output's ToString, not from
        /// this property.
        /// </summary>
        string FullName
        {
            get;
        }

        void Export(StreamWriter writer, bool memory);
        void SetConfigToDestination(PropertyNameList propNameList);
    }
}
