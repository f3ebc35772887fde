/*
 * Handles the cloud commands for adding, updating and deleting video sources, fetching preview
 * images and starting a tunnel, and turns each outcome into a response with IsSuccess and context
 * messages. Every handler except the tunnel one starts its response as a failure and sets
 * IsSuccess to true only once the downstream call has returned normally. Video source changes go
 * through m_VideoServer. Preview bytes come from m_VideoServer or m_DisplayManager and are
 * uploaded with m_BranoZoDevice.UploadFile to the caller's SAS URI. Errors are written through the
 * shared static ms_Logger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Ion.Cloud.Client.Device;
using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video;
using Ion.Cloud.Client.Capabilities.Commands.ThirdParty;
using Ion.Cloud.Client.Interfaces;
using Ion.Cloud.Client.VideoServer;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Cloud.Common;

namespace Ion.Services.Cloud.BranoZo
{
  public partial class BranoZoService : BaseService, IBranoZo, IAssetUploaderDiagnostics
  {
    /// <summary>
    /// Catches every exception and reports it through response messages instead, so the caller
    /// always gets a response object.
    /// </summary>
    private AddOrUpdateVideoSourceV2Response OnAddOrUpdateVideoSourceCommand(AddOrUpdateVideoSourceV2CommandPayload payload)
    {
      // VideoSourceId is seeded from the request so that a failed response still echoes the id
      // that was asked for; it is null when payload.VideoSource is null.
      var response = new AddOrUpdateVideoSourceV2Response
      {
        IsSuccess = false,
        Payload = new AddOrUpdateVideoSourceV2ResponsePayload
        {
          VideoSourceId = payload.VideoSource?.VideoSourceId
        }
      };

      try
      {
        // On success the id returned by the video server replaces the seeded one; if the call
        // throws, the request's id stays in the response.
        response.Payload.VideoSourceId = m_VideoServer.AddOrUpdateVideoSource(payload);

        response.IsSuccess = true;
        response.Messages = new List<IContextMessage> { new AddOrUpdateVideoSourceV1SuccessMessage() };
      }
      catch (VideoServerException e)
      {
        // Each listed VideoServerException subtype gets its own message, and the first matching
        // test wins. VideoServerFailedException maps to the generic failed message without
        // logging, while unlisted subtypes also get that message but are logged as unhandled.
        if (e is VideoSourceConflictException) { response.Messages = new List<IContextMessage> { new AddOrUpdateVideoSourceV1VideoSourceConflictMessage() }; }
        else if (e is InvalidVideoSourceException) { response.Messages = new List<IContextMessage> { new AddOrUpdateVideoSourceV1InvalidVideoSourceMessage() }; }
        else if (e is InvalidProfileException) { response.Messages = new List<IContextMessage> { new AddOrUpdateVideoSourceV1InvalidProfileMessage() }; }
        else if (e is RtspInvalidCredentialsException) { response.Messages = new List<IContextMessage> { new AddOrUpdateVideoSourceV1BadCredentialsMessage() }; }
        else if (e is RtspInvalidUriException) { response.Messages = new List<IContextMessage> { new AddOrUpdateVideoSourceV1InvalidUriMessage() }; }
        else if (e is RtspUnsupportedCodecException) { response.Messages = new List<IContextMessage> { new AddOrUpdateVideoSourceV1UnsupportedCodecMessage() }; }
        else if (e is RtspEndpointNotReachableException) { response.Messages = new List<IContextMessage> { new AddOrUpdateVideoSourceV1EndpointNotReachableMessage() }; }
        else if (e is VideoServerFailedException) { response.Messages = new List<IContextMessage> { new AddOrUpdateVideoSourceV1FailedMessage() }; }
        else if (e is TooManyVideoSourcesException) { response.Messages = new List<IContextMessage> { new AddOrUpdateVideoSourceV1TooManyVideoSourcesMessage() }; }
        else
        {
          response.Messages = new List<IContextMessage> { new AddOrUpdateVideoSourceV1FailedMessage() };
          ms_Logger.Log(TraceModule.Service, TraceLevel.Error, "OnAddOrUpdateVideoSourceCommand Unhandled VideoServerException" + e);
        }
      }
      catch (Exception e)
      {
        // Exceptions outside the VideoServerException family still return a failed response rather
        // than propagating.
        response.Messages = new List<IContextMessage> { new AddOrUpdateVideoSourceV1FailedMessage() };
        ms_Logger.Log(TraceModule.Service, TraceLevel.Error, "OnAddOrUpdateVideoSourceCommand Unexpected Exception Error" + e);
      }

      return response;
    }

    /// <summary>
    /// Has the same shape as the add handler, but no payload is returned and only two exception
    /// subtypes get specific messages.
    /// </summary>
    private DeleteVideoSourceV1Response OnDeleteVideoSourceCommand(DeleteVideoSourceV1CommandPayload payload)
    {
      var response = new DeleteVideoSourceV1Response
      {
        IsSuccess = false
      };

      try
      {
        m_VideoServer.DeleteVideoSource(payload);

        response.IsSuccess = true;
        response.Messages = new List<IContextMessage> { new DeleteVideoSourceV1SuccessMessage() };
      }
      catch (VideoServerException e)
      {
        // An invalid source is reported with the add/update invalid-source message, because the
        // delete command has no message of its own for that case.
        if (e is InvalidVideoSourceException) { response.Messages = new List<IContextMessage> { new AddOrUpdateVideoSourceV1InvalidVideoSourceMessage() }; }
        else if (e is VideoServerFailedException) { response.Messages = new List<IContextMessage> { new DeleteVideoSourceV1FailedMessage() }; }
        else
        {
          response.Messages = new List<IContextMessage> { new DeleteVideoSourceV1FailedMessage() };
          ms_Logger.Log(TraceModule.Service, TraceLevel.Error, "OnDeleteVideoSourceCommand Unhandled VideoServerException" + e);
        }
      }
      catch (Exception e)
      {
        response.Messages = new List<IContextMessage> { new DeleteVideoSourceV1FailedMessage() };
        ms_Logger.Log(TraceModule.Service, TraceLevel.Error, "OnDeleteVideoSourceCommand Unexpected Exception Error" + e);
      }

      return response;
    }

    /// <summary>
    /// The preview bytes are uploaded, not returned inline, so the response carries only the SAS
    /// URI as ImagePath plus a status message.
    /// </summary>
    private GetVideoPreviewImageV1Response OnGetVideoPreviewImageCommand(GetVideoPreviewImageV1CommandPayload payload)
    {
      var response = new GetVideoPreviewImageV1Response
      {
        IsSuccess = false,
        Payload = new GetVideoPreviewImageV1ResponsePayload
        {
          ImagePath = string.Empty
        }
      };

      // If m_VideoServer is null, or it has no image for the source, jpg is null and the "not
      // available" branch runs.
      var jpg = m_VideoServer?.GetVideoPreviewImage(payload.VideoSourceId);
      if (jpg != null)
      {
        using (Stream stream = new MemoryStream(jpg))
        {
          // An empty or missing SasUri becomes a null Uri, and that null is passed on to
          // UploadFile.
          var sasUri = string.IsNullOrEmpty(payload.SasUri) ? null : new Uri(payload.SasUri);

          if (m_BranoZoDevice.UploadFile(stream, sasUri))
          {
            response.IsSuccess = true;
            response.Payload.ImagePath = sasUri.ToString();
            response.Messages = new List<IContextMessage> { new GetVideoPreviewImageV1SuccessMessage() };
          }
          else
          {
            response.IsSuccess = false;
            // The guard keeps ImagePath at its empty-string default when there was no SAS URI to
            // report.
            if (sasUri != null)
            {
              response.Payload.ImagePath = sasUri.ToString();
            }
            response.Messages = new List<IContextMessage> { new GetVideoPreviewImageV1FailedMessage() };
          }
        }
      }
      else
      {
        response.IsSuccess = false;
        response.Messages = new List<IContextMessage> { new GetVideoPreviewImageV1PreviewImageNotAvailableMessage() };
      }
      return response;
    }

    /// <summary>
    /// Follows the same upload flow as OnGetVideoPreviewImageCommand, except the image is a display
    /// output snapshot taken from m_DisplayManager.
    /// </summary>
    private GetVideoPreviewImageV1Response OnGetVideoPreviewImageCommandForSds(GetVideoPreviewImageV1CommandPayload payload)
    {
      var response = new GetVideoPreviewImageV1Response
      {
        IsSuccess = false,
        Payload = new GetVideoPreviewImageV1ResponsePayload
        {
          ImagePath = string.Empty
        }
      };

      // A null VideoSourceId is replaced with an empty string before the snapshot lookup, so the
      // display manager never receives null.
      var sourceId = payload.VideoSourceId ?? "";

      var jpg = m_DisplayManager?.GetDisplayOutputSnapshot(sourceId);
      if (jpg != null)
      {
        using (Stream stream = new MemoryStream(jpg))
        {
          var sasUri = string.IsNullOrEmpty(payload.SasUri) ? null : new Uri(payload.SasUri);

          if (m_BranoZoDevice.UploadFile(stream, sasUri))
          {
            response.IsSuccess = true;
            response.Payload.ImagePath = sasUri.ToString();
            response.Messages = new List<IContextMessage> { new GetVideoPreviewImageV1SuccessMessage() };
          }
          else
          {
            response.IsSuccess = false;
            if (sasUri != null)
            {
              response.Payload.ImagePath = sasUri.ToString();
            }
            response.Messages = new List<IContextMessage> { new GetVideoPreviewImageV1FailedMessage() };
          }
        }
      }
      else
      {
        response.IsSuccess = false;
        response.Messages = new List<IContextMessage> { new GetVideoPreviewImageV1PreviewImageNotAvailableMessage() };
      }
      return response;
    }

    /// <summary>
    /// Runs a synchronous wrapper over the asynchronous tunnel start and reports the result as a
    /// command response.
    /// </summary>
    private StartTunnelV1CommandResponse OnStartTunnelCommand(StartTunnelV1CommandPayload payload)
    {
      var response = new StartTunnelV1CommandResponse();
      try
      {
        // GetAwaiter().GetResult() blocks the calling thread until Start completes and rethrows
        // the original exception rather than an AggregateException. CancellationToken.None means
        // the wait cannot be cancelled from here.
        var status = m_CloudFlareTunnel.Start(payload.Token, CancellationToken.None).GetAwaiter().GetResult();
        if (status == ThirdPartyCloudFlareTunnel.Status.Started)
        {
          response.IsSuccess = true;
          response.Messages = new IContextMessage[] { new StartTunnelV1SuccessMessage() };
        }
        else
        {
          // Every status other than Started counts as a failure, and that status is logged to help
          // diagnose it.
          ms_Logger.Log(TraceModule.Service, TraceLevel.Error, $"OnStartTunnelCommand Failed {status}");
          response.IsSuccess = false;
          response.Messages = new IContextMessage[] { new StartTunnelV1FailedMessage() };
        }
      }
      catch (Exception e)
      {
        // Both a thrown exception and a non-Started status end with the same failed message, and
        // only the log entry tells them apart.
        ms_Logger.Log(TraceModule.Service, TraceLevel.Error, $"OnStartTunnelCommand Error {e}");
        response.IsSuccess = false;
        response.Messages = new IContextMessage[] { new StartTunnelV1FailedMessage() };
      }

      return response;
    }
  }
}
