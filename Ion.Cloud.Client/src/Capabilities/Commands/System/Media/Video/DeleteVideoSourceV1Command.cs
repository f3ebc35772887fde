/*
 * Defines the delete video source command: the command forwards a payload holding only a video
 * source id to its OnCommandCalled subscriber, and the response payload carries no fields.
 */
using Ion.Cloud.Client;
using Ion.Cloud.Client.Capabilities;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video;

#region command

public sealed class DeleteVideoSourceV1Command : ICommand<DeleteVideoSourceV1CommandPayload, DeleteVideoSourceV1Response>
{
    public string CommandName { get; } = "system.media.video.deleteVideoSource.v1";

    public event CommandCalledHandler<DeleteVideoSourceV1CommandPayload, DeleteVideoSourceV1Response> OnCommandCalled;

    [CloudFunc(Name = "system.media.video.deleteVideoSource.v1")]
    internal DeleteVideoSourceV1Response CommandCalled(DeleteVideoSourceV1CommandPayload payload)
    {
        try
        {
            return OnCommandCalled?.Invoke(payload);
        }
        catch { }

        return null;
    }
}

public sealed class DeleteVideoSourceV1CommandPayload : ICommandPayload
{
    public string VideoSourceId { get; set; }

    public override string ToString()
    {
        return "Payload: ( " +
            "VideoSourceId: " + this.VideoSourceId + " )";
    }
}


public sealed class DeleteVideoSourceV1Response : BaseCommandResponse<DeleteVideoSourceV1ResponsePayload>
{
}

public sealed class DeleteVideoSourceV1ResponsePayload : ICommandResponsePayload
{
    public override string ToString()
    {
        // Fixed text, because the payload has no properties to print.
        return "Response Payload: ( no params )";
    }
}
#endregion
