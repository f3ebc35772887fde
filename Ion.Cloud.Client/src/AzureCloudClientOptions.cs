/*
 * Holds the settings the cloud client provider reads when it connects: the device certificate used
 * to authenticate both provisioning and the hub connection, the device id sent as the registration
 * id, and the provisioning endpoint details.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Ion.Cloud.Client;

public class AzureCloudClientOptions
{
    public X509Certificate2 ClientCertificate { get; set; }

    public X509Certificate2Collection? CertificateChain { get; set; }

    public AzureCloudClientProvisioningOptions ProvisioningOptions { get; set; }

    public string DeviceId { get; set; } = string.Empty;
}

public class AzureCloudClientProvisioningOptions
{
    public string ServiceConnectionString { get; set; } = String.Empty;

    public string IdScope { get; set; } = String.Empty;

    public string GlobalDeviceEndpoint { get; set; } = String.Empty;
}
