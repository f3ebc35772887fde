/*
 * Pairs the evidence credential containers under thirdParty.evidenceCredentials.v1 and twin
 * section ThirdPartyEvidenceCredentialsV1, inheriting all update and throttling logic.
 */
namespace Ion.Cloud.Client.Capabilities.Properties.ThirdParty.EvidenceCredentialsV1
{
    public class ThirdPartyEvidenceCredentialsV1Property : BaseProperty<ThirdPartyEvidenceCredentialsV1Desired, ThirdPartyEvidenceCredentialsV1Reported>
    {
        public override string PropertyName { get; } = "thirdParty.evidenceCredentials.v1";
        public override string PropertySectionName { get; } = "ThirdPartyEvidenceCredentialsV1";
    }
}
