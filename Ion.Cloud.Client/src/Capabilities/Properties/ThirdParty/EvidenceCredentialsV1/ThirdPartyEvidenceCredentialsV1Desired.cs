/*
 * Desired evidence credentials from the cloud, copied into this existing instance each time
 * BaseProperty.UpdateDesired deserializes a new one.
 */
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Properties.ThirdParty.EvidenceCredentialsV1;

public class ThirdPartyEvidenceCredentialsV1Desired : BaseDesiredProperty<ThirdPartyEvidenceCredentialsV1Desired>
{
    [JsonInclude]
    public override int Frequency { get; internal set; } = 900;

    public ThirdPartyEvidenceCredentialsV1CommunicationSetting CommunicationSetting { get; set; } = new();
    public string MqttSalt { get; set; }

    public string EvidenceTenantId { get; set; }
    public string DeviceType { get; set; }

    internal override void Update(ThirdPartyEvidenceCredentialsV1Desired src)
    {
        MqttSalt = src.MqttSalt;
        EvidenceTenantId = src.EvidenceTenantId;
        DeviceType = src.DeviceType;

        // Values go into the existing CommunicationSetting object instead of replacing it, so code
        // holding that reference sees the new values.
        CommunicationSetting.CustomerId = src.CommunicationSetting.CustomerId;
        CommunicationSetting.Port = src.CommunicationSetting.Port;
        CommunicationSetting.Server = src.CommunicationSetting.Server;
        CommunicationSetting.HeartbeatPeriodSeconds = src.CommunicationSetting.HeartbeatPeriodSeconds;

        // Runs last so Frequency is copied and OnPropertyChanged fires only after every field
        // above is updated.
        base.Update(src);
    }
}
