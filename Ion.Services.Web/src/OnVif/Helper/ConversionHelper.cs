/*
 * Maps recording-search results from the VideoClipRangeBuilder types (aliased nvhelpers) onto the
 * same-named types in the OnVif Common namespace. The conversion walks the object tree:
 * EventVideoTimeRange leads to FindEventResult and TrackAttributes, and each converter handles one
 * type and calls the next one for nested objects. Every converter returns null for null input, so
 * a missing branch stays null instead of throwing. Scalars and the Any/AnyAttr members are
 * assigned directly, and enums are cast by numeric value, so the source and target enums must keep
 * matching numbers.
 */
using Ion.Services.Web.OnVif.Common;
using nvhelpers = Ion.Framework.Helpers.VideoClipRangeBuilder;

namespace Ion.Services.Web.OnVif.Helper
{
    public class ConversionHelper
    {

        /// <summary>
        /// Entry point. The start and end results are converted separately, and either one may be
        /// null without affecting the other.
        /// </summary>
        public static EventVideoTimeRange ConvertEventVideoTimeRange(nvhelpers.EventVideoTimeRange eventVideoTimeRange)
        {
            if (eventVideoTimeRange != null)
            {
                return new EventVideoTimeRange()
                {
                    RecordingToken = eventVideoTimeRange.RecordingToken,
                    StartEventResult = ConvertFindEventResult(eventVideoTimeRange.StartEventResult),
                    EndEventResult = ConvertFindEventResult(eventVideoTimeRange.EndEventResult),
                    VideoTrackAttribute = ConvertTrackAttribute(eventVideoTimeRange.VideoTrackAttribute),
                    AudioTrackAttribute = ConvertTrackAttribute(eventVideoTimeRange.AudioTrackAttribute)

                };
            }
            return null;

        }
        /// <summary>
        /// Used for both the video and the audio attributes of a range. Each nested part is
        /// converted on its own, while AnyAttr is assigned directly.
        /// </summary>
        public static Common.TrackAttributes ConvertTrackAttribute(nvhelpers.TrackAttributes trackAttribute)
        {
            if (trackAttribute != null)
            {
                return new Common.TrackAttributes()
                {
                    TrackInformation = ConvertTrackInformation(trackAttribute.TrackInformation),
                    VideoAttributes = ConvertVideoAttributes(trackAttribute.VideoAttributes),
                    AudioAttributes = ConvertAudioAttributes(trackAttribute.AudioAttributes),
                    MetadataAttributes = ConvertMetadataAttributes(trackAttribute.MetadataAttributes),
                    Extension = ConvertTrackTrackAttributesExtension(trackAttribute.Extension),
                    AnyAttr = trackAttribute.AnyAttr

                };
            }
            return null;

        }

        /// <summary>
        /// TrackType maps by number, not by name. DataFrom and DataTo are carried over unchanged.
        /// </summary>
        public static Common.TrackInformation ConvertTrackInformation(nvhelpers.TrackInformation trackInformation)
        {
            if (trackInformation != null)
            {
                return new Common.TrackInformation()
                {

                    TrackToken = trackInformation.TrackToken,
                    TrackType = (TrackType)trackInformation.TrackType,
                    Description = trackInformation.Description,
                    DataFrom = trackInformation.DataFrom,
                    DataTo = trackInformation.DataTo,
                    Any = trackInformation.Any,
                    AnyAttr = trackInformation.AnyAttr
                };
            }
            return null;


        }

        /// <summary>
        /// Only Any is carried over.
        /// </summary>
        private static TrackAttributesExtension ConvertTrackTrackAttributesExtension(nvhelpers.TrackAttributesExtension extension)
        {
            if (extension != null)
            {
                return new TrackAttributesExtension()
                {
                    Any = extension.Any
                };
            }
            return null;

        }
    
        /// <summary>
        /// The three capability flags and PtzSpaces are assigned directly, with no conversion.
        /// </summary>
        private static MetadataAttributes ConvertMetadataAttributes(nvhelpers.MetadataAttributes metadataAttributes)
        {
            if (metadataAttributes != null)
            {
                return new MetadataAttributes()
                {
                    CanContainPTZ = metadataAttributes.CanContainPTZ,
                    CanContainAnalytics = metadataAttributes.CanContainAnalytics,
                    CanContainNotifications = metadataAttributes.CanContainNotifications,
                    Any = metadataAttributes.Any,
                    AnyAttr = metadataAttributes.AnyAttr,
                    PtzSpaces = metadataAttributes.PtzSpaces
                };
            }
            return null;

        }

        /// <summary>
        /// BitrateSpecified is copied together with Bitrate so the flag saying whether a bitrate is
        /// present stays paired with it. Encoding is cast by number.
        /// </summary>
        private static AudioAttributes ConvertAudioAttributes(nvhelpers.AudioAttributes audioAttributes)
        {
            if (audioAttributes != null)
            {
                return new AudioAttributes()
                {
                    Bitrate = audioAttributes.Bitrate,
                    BitrateSpecified = audioAttributes.BitrateSpecified,
                    Encoding = (AudioEncoding)audioAttributes.Encoding,
                    Samplerate = audioAttributes.Samplerate,
                    Any = audioAttributes.Any,
                    AnyAttr = audioAttributes.AnyAttr
                };
            }
            return null;

        }

        /// <summary>
        /// Same pattern as audio, plus Width, Height and Framerate; a null source yields null.
        /// </summary>
        private static VideoAttributes ConvertVideoAttributes(nvhelpers.VideoAttributes videoAttributes)
        {
            if (videoAttributes != null)
            {
                return new VideoAttributes()
                {
                    Bitrate = videoAttributes.Bitrate,
                    BitrateSpecified = videoAttributes.BitrateSpecified,
                    Width = videoAttributes.Width,
                    Height = videoAttributes.Height,
                    Encoding = (VideoEncoding)videoAttributes.Encoding,
                    Framerate = videoAttributes.Framerate,
                    Any = videoAttributes.Any,
                    AnyAttr = videoAttributes.AnyAttr,
                };
            }
            return null;

        }


        /// <summary>
        /// Only Event is converted in depth; StartStateEvent and Time are copied as they are.
        /// </summary>
        private static FindEventResult ConvertFindEventResult(nvhelpers.FindEventResult findEventResult)
        {
            if (findEventResult != null)
            {
                return new FindEventResult()
                {
                    RecordingToken = findEventResult.RecordingToken,
                    TrackToken = findEventResult.TrackToken,
                    Event = ConvertNotificationMessageHolderType(findEventResult.Event),
                    StartStateEvent = findEventResult.StartStateEvent,
                    Time = findEventResult.Time,
                    Any = findEventResult.Any,
                    AnyAttr = findEventResult.AnyAttr,
                };
            }
            return null;

        }

        /// <summary>
        /// Both endpoint references go through the same converter, and the message payload is
        /// assigned unchanged.
        /// </summary>
        private static NotificationMessageHolderType ConvertNotificationMessageHolderType(nvhelpers.NotificationMessageHolderType message)
        {
            if (message != null)
            {
                return new NotificationMessageHolderType()
                {
                    SubscriptionReference = ConvertEndpointReferenceType(message.SubscriptionReference),
                    Topic = ConvertTopicExpressionType(message.Topic),
                    ProducerReference = ConvertEndpointReferenceType(message.ProducerReference),
                    Message = message.Message
                };

            }
            return null;

        }
        /// <summary>
        /// Dialect and the extension members are copied unchanged.
        /// </summary>
        private static TopicExpressionType ConvertTopicExpressionType(nvhelpers.TopicExpressionType topic)
        {
            if (topic != null)
            {
                return new TopicExpressionType()
                {
                    Any = topic.Any,
                    AnyAttr = topic.AnyAttr,
                    Dialect = topic.Dialect
                };

            }
            return null;

        }

        /// <summary>
        /// Address, ReferenceParameters and Metadata are each converted, and a null inner part
        /// stays null.
        /// </summary>
        private static EndpointReferenceType ConvertEndpointReferenceType(nvhelpers.EndpointReferenceType endpointReference)
        {
            if (endpointReference != null)
            {
                return new EndpointReferenceType()
                {
                    Any = endpointReference.Any,
                    AnyAttr = endpointReference.AnyAttr,
                    Address = ConvertAttributedURIType(endpointReference.Address),
                    ReferenceParameters = ConvertReferenceParametersType(endpointReference.ReferenceParameters),
                    Metadata = ConvertMetadataType(endpointReference.Metadata)

                };
            }
            return null;

        }



        /// <summary>
        /// The source type is spelled AttributedUriType while the target is AttributedURIType; both
        /// carry Value and AnyAttr.
        /// </summary>
        private static AttributedURIType ConvertAttributedURIType(nvhelpers.AttributedUriType address)
        {
            if (address != null)
            {
                return new AttributedURIType()
                {
                    Value = address.Value,
                    AnyAttr = address.AnyAttr
                };
            }
            return null;
        }

        /// <summary>
        /// Only the extension members Any and AnyAttr exist to copy.
        /// </summary>
        private static ReferenceParametersType ConvertReferenceParametersType(nvhelpers.ReferenceParametersType referenceParameters)
        {
            if (referenceParameters != null)
            {
                return new ReferenceParametersType()
                {
                    Any = referenceParameters.Any,
                    AnyAttr = referenceParameters.AnyAttr
                };

            }
            return null;
        }

        /// <summary>
        /// Carries over only Any and AnyAttr, like the reference parameters.
        /// </summary>
        private static MetadataType ConvertMetadataType(nvhelpers.MetadataType metadata)
        {
            if (metadata != null)
            {
                return new MetadataType()
                {
                    Any = metadata.Any,
                    AnyAttr = metadata.AnyAttr
                };
            }
            return null;

        }
    }
}
