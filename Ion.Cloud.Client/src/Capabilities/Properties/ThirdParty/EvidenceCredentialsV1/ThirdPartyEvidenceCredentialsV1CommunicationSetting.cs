/*
 * Holds the customer id, server, port and heartbeat period that
 * ThirdPartyEvidenceCredentialsV1Desired.Update copies field by field.
 */
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Properties.ThirdParty.EvidenceCredentialsV1;

public class ThirdPartyEvidenceCredentialsV1CommunicationSetting
{
    public string CustomerId { get; set; }
    public int Port { get; set; }
    public string Server { get; set; }
    public int HeartbeatPeriodSeconds { get; set; }
}
