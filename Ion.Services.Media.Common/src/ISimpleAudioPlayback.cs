/*
 * Plays a playlist with play, pause, skip, repeat and alarm controls, and reports playlist changes
 * through an event.
 */
using Ion.Framework;

namespace Ion.Services.Media.Common
{
    public delegate void SimpleAudioPlayback_PlaylistChanged(bool PlaylistValid, int FileCount);

    public interface ISimpleAudioPlayback
    {
        event SimpleAudioPlayback_PlaylistChanged OnPlaylistChanged;

        /// <summary>
        /// Fills, through ref, the same two values that the OnPlaylistChanged event carries.
        /// </summary>
        void GetPlaylistInfo(ref bool PlaylistValid, ref int FileCount);

        bool Play();

        bool Pause();

        bool Next();

        bool Prev();

        bool SetRepeat(bool On);

        bool Alarm(bool On);

        bool GetPlayInformation(ref int Elapse, ref int Total, ref string TrackName, ref bool Playing);

        bool Repeat { get; }

        bool Playing { get; }

        bool InAlarm { get; }
    }
}
