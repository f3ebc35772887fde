/*
 * Answers GetRecordings and SetRecordingConfiguration from the recording instance that OnVifHelper
 * returns. GetRecordings refreshes each recording's track configuration before reading it, then
 * pairs each recording token with its configuration and its tracks. SetRecordingConfiguration
 * refreshes and reads the recording's stored configuration, and rejects an unknown token or a
 * differing source id with SOAP faults. Otherwise it answers with an empty
 * SetRecordingConfigurationResponse. Listing needs readmedia access, and setting needs actuate.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Soap.Common;

namespace Ion.Services.Web.OnVif.Recording
{
    /// <summary>
    /// Lists the recordings of the OnVif service with their configuration and tracks.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/recording/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/recording/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetRecordings : OnVifBase
    {
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            IOnVifServiceRecording recording = OnVifHelper.GetRecordingInstance();
            List<GetRecordingsResponseItem> items = new List<GetRecordingsResponseItem>();
            foreach (string token in recording.GetRecordingTokens)
            {
                // Called before GetTrackConfigurations for the same token, so the tracks read next
                // come after the update.
                recording.UpdateTrackConfiguration(token);
                List<GetTracksResponseItem> tracks = new List<GetTracksResponseItem>();
                // A null track list is treated as empty, which gives a recording with an empty
                // Track array instead of an exception.
                foreach (TrackConfiguration track in recording.GetTrackConfigurations(token) ?? new List<TrackConfiguration>())
                {
                    // A track is keyed by its encoder token, which its description carries after "Encoder: ".
                    string trackToken = track.Description != null && track.Description.StartsWith("Encoder: ") ? track.Description.Substring("Encoder: ".Length) : track.Description;
                    // With the token set above, the description "Encoder: enc1" gives "enc1",
                    // "Video" stays "Video", and a null description gives a null token.
                    tracks.Add(new GetTracksResponseItem { TrackToken = trackToken, Configuration = track });
                }
                // The recording configuration is taken as returned; only SetRecordingConfiguration
                // calls UpdateRecordingConfiguration first.
                items.Add(new GetRecordingsResponseItem
                {
                    RecordingToken = token,
                    Configuration = recording.GetRecordingConfiguration(token),
                    Tracks = new GetTracksResponseList { Track = tracks.ToArray() }
                });
            }
            // With no recording tokens the response has no RecordingItem elements.
            return OnVifService.Serialize(new GetRecordingsResponse { RecordingItem = items.ToArray() });
        }
    }

    /// <summary>
    /// Checks the configuration given against the recording's own; the source of a recording follows its media profile and cannot be changed.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/recording/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/recording/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class SetRecordingConfiguration : OnVifBase
    {
        /// <summary>
        /// Token of the recording to check; an empty or unknown token fails with a NoRecording
        /// fault.
        /// </summary>
        public string RecordingToken { get; set; }

        public RecordingConfiguration RecordingConfiguration { get; set; }

        public override OnVifAccess GetAccessLevel
        {
            // Needs actuate access, not the readmedia that GetRecordings asks for.
            get { return OnVifAccess.actuate; }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            IOnVifServiceRecording recording = OnVifHelper.GetRecordingInstance();
            if (string.IsNullOrEmpty(RecordingToken) || !recording.IsRecordingTokenValid(RecordingToken))
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoRecording, SoapFaultDetail.NoRecording);
            }
            // Refreshed first, so the source compared below is the current one.
            recording.UpdateRecordingConfiguration(RecordingToken);
            RecordingConfiguration original = recording.GetRecordingConfiguration(RecordingToken);
            // A valid token can still yield no configuration; that case gets the same NoRecording
            // fault as an unknown token.
            if (original == null)
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoRecording, SoapFaultDetail.NoRecording);
            }
            // Only differing source ids are rejected, with a Receiver/Action/BadConfiguration
            // fault. A request without a configuration or a source, or an original without a
            // source, passes; equal ids pass too.
            if (RecordingConfiguration != null && RecordingConfiguration.Source != null && original.Source != null &&
                RecordingConfiguration.Source.SourceId != original.Source.SourceId)
            {
                throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.Action, SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.BadConfiguration);
            }
            return OnVifService.Serialize(new SetRecordingConfigurationResponse());
        }
    }

    /// <summary>
    /// Empty body that a successful SetRecordingConfiguration returns.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/recording/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/recording/wsdl", IsNullable = false)]
    public class SetRecordingConfigurationResponse
    {
    }
}
