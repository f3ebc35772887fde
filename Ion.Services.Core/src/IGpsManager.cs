using System;
using Ion.Framework;

namespace Ion.Services.Core
{
	/// <summary>
	/// Provides GPS position, support flags and default coordinates used when no fix is available.
	/// </summary>
	public interface IGpsManager 
		:IDisposable
	{
        event NewGpsPositionDelegate OnNewGpsPosition;
		#region public methods

        /// <summary>
        /// write the GPS information sampling from the Position monitoring thread
        /// </summary>
        int Sampling { get; set; }

        /// <summary>
        /// Gets the current position as reported on the Gps status message
        /// </summary>
        IGpsPosition GpsPosition { get;}

        /// <summary>
        /// Feature support is a method here but also a property (IsGpsSupported); the two may be
        /// distinct checks.
        /// </summary>
        bool IsGpsFeatureSupported();

        bool IsGpsSupported { get; }
        GpsStatus CurrentGpsStatus { get; }

        /// <summary>
        /// Gps sampling rate.
        /// </summary>
        int GpsSampling { get; set; }

        /// <summary>
        /// Gps Default latitude.
        /// </summary>
        double DefaultLatitudePosition { get; set; }

        /// <summary>
        /// Gps Default longitude.
        /// </summary>
        double DefaultLongitudePosition { get; set; }

        string ToString();
		#endregion
	}
}
