/*
 * Extends IMediaObjects with one writable slot each for an audio input, an audio source and a P2P
 * input connection, plus three read-only flags named after those slots.
 */
using System;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Point_to_Point;
using Ion.Services.Media.Common;

namespace Ion.Services.Media
{
    public interface IAudioInputObjects : IMediaObjects
    {
        IAudioInput AIInstance
        {
            get;
            set;
        }

        IAudioSource ASInstance
        {
            get;
            set;
        }

        IP2PMediaInputConnection AP2PInstance
        {
            get;
            set;
        }

        /// <summary>
        /// The three Is flags have getters only, so callers cannot set them directly.
        /// </summary>
        Boolean IsAudioInput
        {
            get;
        }

        Boolean IsAudioSource
        {
            get;
        }

        Boolean IsP2PAudioConnection
        {
            get;
        }
    }
}
