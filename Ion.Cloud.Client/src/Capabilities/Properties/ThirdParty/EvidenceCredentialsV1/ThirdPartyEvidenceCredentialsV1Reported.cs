/*
 * The reported side carries only Frequency, 900 seconds by default, and no other fields.
 */
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Properties.ThirdParty.EvidenceCredentialsV1;

public sealed class ThirdPartyEvidenceCredentialsV1Reported : BaseReportedProperty<ThirdPartyEvidenceCredentialsV1Reported>
{
    public override int Frequency { get; set; } = 900;
}
