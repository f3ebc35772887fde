/*
 * Maps a StreamingProvider value to a new stream for subscribing or publishing. Only Dolby is
 * handled, so BranoZo, Invalid or any other value yields null, which callers must check.
 */
namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming
{
    public static class StreamFactory
    {
        public static ISubscribeStream GetSubscribeStream(StreamingProvider provider)
        {
            switch (provider)
            {
                case StreamingProvider.Dolby:
                    // Each call builds a fresh DolbyStream, which serves both stream interfaces.
                    return new DolbyStream();

                default:
                    return null;
            }
        }

        public static IPublishStream GetPublishStream(StreamingProvider provider)
        {
            switch (provider)
            {
                case StreamingProvider.Dolby:
                    return new DolbyStream();

                default:
                    return null;
            }
        }
    }
}
