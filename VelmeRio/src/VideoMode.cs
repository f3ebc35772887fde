using System;
using System.Linq;

namespace VelmeRio
{
    /// <summary>
    /// Describes a single video mode of a display device.
    /// </summary>
    public class VideoMode : IComparable<VideoMode>
    {
        /// <summary>
        /// Width in active pixels.
        /// </summary>
        public int Width = -1;

        /// <summary>
        /// Height in active pixels.
        /// </summary>
        public int Height = -1;

        /// <summary>
        /// Whether video mode is interlaced.
        /// </summary>
        public InterlacingMode Interlacing = InterlacingMode.Progressive;

        /// <summary>
        /// Frequency of pixel clock.
        /// </summary>
        public int Frequency = -1;

      
        /// <summary>
        /// Flag to indicate it is a recommended mode for content.
        /// </summary>
        public bool IsRecommended = false;

        /// <summary>
        /// Flag to indicate it is the best refresh and resolution possible.
        /// </summary>
        public bool IsBest = false;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public VideoMode()
        { }

        /// <summary>
        /// Raw constructor.
        /// </summary>
        /// <param name="deviceName">Display device whose modes are queried for "best" and "auto".</param>
        /// <param name="rez">Mode text such as "best", "auto" or width x height, I or P interlacing and refresh rate.</param>
        public VideoMode(string deviceName, string rez)
        {
            if (!string.IsNullOrEmpty(rez))
            {
                // The keyword check ignores case, so "Best" and "BEST" also select the device's
                // best mode.
                if (string.Compare(rez, "best", true) == 0)
                {
                    VideoMode bestVideoMode = DisplayLibWrap.GetBestVideoModeForDisplayDevice(deviceName);
                    Width = bestVideoMode.Width;
                    Height = bestVideoMode.Height;
                    Interlacing = bestVideoMode.Interlacing;
                    Frequency = bestVideoMode.Frequency;
                    IsRecommended = false;
                    IsBest = true;
                }

                else if (string.Compare(rez, "auto", true) == 0)
                {
                    VideoMode recommended = DisplayLibWrap.GetRecommendedVideoModeForDisplayDevice(deviceName);
                    Width = recommended.Width;
                    Height = recommended.Height;
                    Interlacing = recommended.Interlacing;
                    Frequency = recommended.Frequency;
                    IsRecommended = true;
                    IsBest = false;
                }

                else
                {
                    // Splitting on 'x', 'i' and 'p' turns "1920x1080p60" into 1920, 1080 and 60.
                    // The split is case sensitive, so an upper-case 'X', 'I' or 'P' gives fewer
                    // than three parts.
                    string[] rezArray = rez.Split(new char[] { 'x', 'i', 'p' }, StringSplitOptions.RemoveEmptyEntries);

                    // Any other number of parts leaves every field at its default, with width,
                    // height and frequency at -1, and no exception is thrown. A non-numeric part
                    // still makes Convert throw.
                    if (rezArray.Length == 3)
                    {
                        Width = Convert.ToInt32(rezArray[0]);
                        Height = Convert.ToInt32(rezArray[1]);
                        // The whole text is searched, so an 'i' anywhere in it marks the mode
                        // interlaced.
                        Interlacing = rez.Contains("i") ? InterlacingMode.Interlaced : InterlacingMode.Progressive;
                        Frequency = Convert.ToInt32(rezArray[2]);
                        IsRecommended = false;
                        IsBest = false;
                    }
                }
            }
        }

        /// <summary>
        /// Routine to sort video modes
        /// </summary>
        /// <param name="other">The video being compared against the current entity</param>
        /// <returns>0 if equal
        ///         >0 if current is greater
        ///         <0 if current is lesser</returns>
        public int CompareTo(VideoMode other)
        {
            // A null mode sorts before any real mode.
            if (other == null)
            {
                return 1;
            }

            // Modes order by width, then height, then interlacing, then frequency. For example,
            // 1920x1080p60 sorts after 1920x1080p30 but before 2560x1440p30.
            int result = Width.CompareTo(other.Width);

            if (result == 0)
            {
                result = Height.CompareTo(other.Height);

                if (result == 0)
                {
                    // This uses the underlying values of the enum, so the order of its members
                    // decides whether interlaced modes sort before or after progressive ones.
                    result = Interlacing.CompareTo(other.Interlacing);

                    if (result == 0)
                    {
                        result = Frequency.CompareTo(other.Frequency);
                    }
                }
            }

            return result;
        }

        public string ToShortString()
        {
            return string.Format("{0}x{1}", Width, Height);
        }

        public override string ToString()
        {
            // This writes the same text the raw constructor parses, for example "1920x1080i50", so
            // a mode can be turned into text and read back.
            return string.Format("{0}x{1}{2}{3}", Width, Height, Interlacing == InterlacingMode.Interlaced ? "i" : "p", Frequency);
        }
    }
}
