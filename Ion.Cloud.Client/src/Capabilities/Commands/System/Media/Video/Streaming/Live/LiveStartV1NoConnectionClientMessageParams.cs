/*
 * Empty parameter set that LiveStartV1NoConnectionClientMessage creates as its default
 * MessageParameters.
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Live
{
    public class LiveStartV1NoConnectionClientMessageParams : EmptyMessageParameters
    {
    }
}
