/*
 * Exposes one ThirdPartyEvidenceCredentialsV1Property, created with this unsealed capability,
 * giving callers its desired credentials and reported state through one getter.
 */
using Ion.Cloud.Client.Capabilities.Properties.ThirdParty.EvidenceCredentialsV1;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities
{
    public class ThirdPartyEvidenceV1Capability : ICapability<ThirdPartyEvidenceCredentialsV1Property>
    {
        public ThirdPartyEvidenceCredentialsV1Property Property { get; } = new ThirdPartyEvidenceCredentialsV1Property();
    }
}
