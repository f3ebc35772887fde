using Ion.Common;
using System.IO;

namespace Ion.Framework;

/// <summary>
/// Common interface for getting media information from stream providers
/// </summary>
public interface IMediaProvider
{
    /// <summary>
    /// Request and release take a video input name and return nothing; RequestJpegToStream below
    /// reports an IonResult instead.
    /// </summary>
    void RequestJpegStream(string videoInput);
    void ReleaseJpegStream(string videoInput);

    /// <summary>
    /// Get an image from an input and save it to a stream
    /// </summary>
    /// <param name="videoInput">Video input</param>
    /// <param name="buffer">Buffer to receive the JPEG image</param>    
    IonResult RequestJpegToStream(string videoInput, Stream buffer);

    /// <summary>
    /// Enable or disable artificial image brightness on this input to force archive event.
    /// </summary>
    /// <param name="videoInput">Video input</param>
    /// <param name="trigger">Do we want to trigger or not</param>
    void TriggerBrightnessFilter(string videoInput, bool trigger);
}
