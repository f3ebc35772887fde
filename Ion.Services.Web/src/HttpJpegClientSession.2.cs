using Ion.Services.Media;
using Ion.Services.Media.Video;
using WebSocketSharp;
using System.IO;
using System.Net.Sockets;

namespace Ion.Services.Web
{
    public class HttpJpegClientSession : JpegClientSession
    {
        #region Public methods
        /// <summary>
        /// Send one single JPEG frame.
        /// </summary>
        /// <param name="outputStream">Destination to send frames into.</param>
        /// <param name="sendHeader">Send standard HTTP responce header if true.</param>
        /// <returns>Written byte count.</returns>
        public int SendOneFrame(Stream outputStream, bool sendHeader)
        {
            // Always returns a byte count of 0, whatever the stream or the header flag.
            return 0;
        }


        #endregion

        #region public methods for socket
        /// <summary>
        /// WebSocket overload of SendOneFrame; it sends over a WebSocket connection instead of
        /// writing to a stream.
        /// </summary>
        public int SendOneFrame(WebSocket outputStream)
        {
            // Always returns a byte count of 0 for any WebSocket passed in.
            return 0;
        }
        #endregion

    }
}
