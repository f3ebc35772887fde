using System.Collections.Generic;

namespace Ion.Services.Media.Helpers
{
    /// <summary>
    /// This video helper class serves the purpose of helping services to convert from one type
    /// of Resolution specification to another.
    /// </summary>
    public class VideoHelper
    {
        #region Private Constructor
        /// <summary>
        /// Prevent Creation of Instances
        /// </summary>
        private VideoHelper() { }
        #endregion

        #region IsResolutionBigger
        /// <param name="std">Format the resolutions</param>
        /// <param name="rez1">Resolution1</param>
        /// <param name="rez2">Resolution2</param>
        public static bool IsResolutionBigger(string std, string rez1, string rez2)
        {
            // Returns true for every input, so callers get true whatever std, rez1 and rez2 are.
            return true;
        }

        /// <summary>
        /// Returns null for every input; callers must handle a null result.
        /// </summary>
        public static string GetLitteralResolution(string rez, string std)
        {
            return null;
        }
        /// <summary>
        /// Overload without a standard; also returns null for every input.
        /// </summary>
        public static string GetLitteralResolution(string rez)
        {
            return null;
        }

        #endregion // End IsResolutionBigger

        #region GetNumericResolution
        /// <param name="rez">Text description of Resolution, for example, 720p</param>
        /// <param name="std">Text description of Format, for example, NTSC, PAL</param>
        /// <param name="width">Output var for width</param>
        /// <param name="height">Output var for height</param>
        public static void GetNumericResolution(string rez, string std, ref uint width, ref uint height)
        {
        }
        #endregion // End GetNumericResolution

        #region FLIR micro cal
        /// <summary>
        /// Returns 0 for every sensor format, so a caller dividing by this frame rate divides by
        /// zero.
        /// </summary>
        public static double GetHDSourceFrameRate(string sensorFormat)
        {
            return 0;
        }

        /// <summary>
        /// Returns null for every input, whatever isHd is.
        /// </summary>
        public static string GetCaptureResolution(bool isHd, string DigitalFormat)
        {
            return null;
        }
        #endregion

        #region Resolution list
        /// <summary>
        /// Returns null for every input.
        /// </summary>
        public static string GetResolutionFromDigitalInputFormat(string sensorResolution)
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Returns null for every input, whatever the frame rate.
        /// </summary>
        public static string GetDigitalInputFormatFromResolution(string sensorResolution, uint sensorFramerate)
        {
            return null;
        }

        /// <summary>
        /// NTSC gives 720x486 and every other value gives 720x576; width is the same for both, only
        /// the line count differs.
        /// </summary>
        public static void GetAnalogInputFormat(bool ntsc, out int width, out int height)
        {
            if (ntsc)
            {
                width = 720;
                height = 486;
            }
            else
            {
                width = 720;
                height = 576;
            }
            return;
        }
  }

  /// <summary>
  /// Comparer for textual resolution descriptions
  ///</summary>
  public class VideoResolutionComparer : IComparer<string>
  {
    //the standard always needs to be provided to class instance
    private string m_Standard;
    /// <summary>
    /// The standard is kept for the life of the comparer and cannot be changed afterwards.
    /// </summary>
    public VideoResolutionComparer(string standard)
    {
      m_Standard = standard;
    }

    /// <summary>
    /// Returns 0 for every pair, so a sort using this comparer treats all resolutions as equal and
    /// gives no ordering by size.
    /// </summary>
    public int Compare(string x, string y)
    {
      return 0;
    }
  }
}
