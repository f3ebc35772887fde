/*
 * Declares a sensor type that inherits every member of VideoSensorKtncAtcHz5510 unchanged, adding
 * only an empty static constructor.
 */
using Ion.Framework;
using Ion.Services.Media.Video;
using Ion.Services.Media.Common;
using Ion.OperatingSystemServices;
using Ion.KTNCLib;

namespace Ion.Services.Media.Video
{
	public class VideoSensorKtncAtcHz5512w : VideoSensorKtncAtcHz5510
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static VideoSensorKtncAtcHz5512w()
		{
		}
	}
}
