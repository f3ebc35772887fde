/*
 * Defines the enumerations that the data models use for principal, user, device, firmware,
 * connection, checksum and download-action values. Each member has an explicit integer and an
 * EnumMemberDisplayName label, and every enum gives zero to its first member, so an unset property
 * of one of these types holds that member. The labels are written apart from the member names. The
 * fixed integers keep the numeric values stable if members are reordered.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ion.Lantedor.Client
{
    /// <summary>
    /// The type of OutboundMemberOfPrincipalModel.Type.
    /// </summary>
    public enum PrincipalType
    {
        /// <summary>
        /// Zero is the default, so this member, labelled Empty, stands for a principal type that
        /// was never set.
        /// </summary>
        [EnumMemberDisplayName("Empty")]
        None = 0,

        [EnumMemberDisplayName("User")]
        User = 1,

        [EnumMemberDisplayName("Service")]
        Service = 2,

        [EnumMemberDisplayName("Group")]
        Group = 3
    }

    public enum UserType
    {
        [EnumMemberDisplayName("Empty")]
        None = 0,

        [EnumMemberDisplayName("Regular")]
        Regular = 1,

        [EnumMemberDisplayName("Guest")]
        Guest = 2,

        [EnumMemberDisplayName("UserActiveDirectory")]
        UserActiveDirectory = 3
    }

    public enum PrincipalState
    {
        [EnumMemberDisplayName("Empty")]
        None = 0,

        [EnumMemberDisplayName("Active")]
        Active = 1,

        [EnumMemberDisplayName("Inactive")]
        Inactive = 2
    }

    /// <summary>
    /// The type of Device.DeviceType; DeviceModel carries its device type as a plain string
    /// instead.
    /// </summary>
    public enum DeviceType
    {
        [EnumMemberDisplayName("Empty")]
        None = 0,

        [EnumMemberDisplayName("BodyWornCamera")]
        BodyWornCamera = 1,

        [EnumMemberDisplayName("LegacyGateway")]
        LegacyGateway = 2,

        [EnumMemberDisplayName("InCarSystem")]
        InCarSystem = 3,

        /// <summary>
        /// The member name starts in lower case while its label is AudioVideoUnit, so
        /// case-sensitive parsing by name needs audioVideoUnit.
        /// </summary>
        [EnumMemberDisplayName("AudioVideoUnit")]
        audioVideoUnit = 4
    }

    public enum DeviceState
    {
        [EnumMemberDisplayName("Empty")]
        None = 0,

        [EnumMemberDisplayName("New")]
        New = 1,

        [EnumMemberDisplayName("Active")]
        Active = 2,

        [EnumMemberDisplayName("Inactive")]
        Inactive = 3,

        [EnumMemberDisplayName("Available")]
        Available = 4
    }

    /// <summary>
    /// Shared by FirmwareDeviceSettingsModel.Status and DeviceSettings.Status, so settings updates
    /// report through the same values as firmware updates.
    /// </summary>
    public enum FirmwareStatus
    {
        [EnumMemberDisplayName("Empty")]
        None = 0,

        [EnumMemberDisplayName("Pending")]
        Pending = 1,

        [EnumMemberDisplayName("Updating")]
        Updating = 2,

        [EnumMemberDisplayName("Success")]
        Success = 3,

        [EnumMemberDisplayName("Error")]
        Error = 4,

        [EnumMemberDisplayName("CameraNotFound")]
        CameraNotFound = 5,

        [EnumMemberDisplayName("Dispatched")]
        Dispatched = 6,

        [EnumMemberDisplayName("Received")]
        Received = 7
    }

    public enum ConnectionStatus
    {
        [EnumMemberDisplayName("None")]
        None = 0,

        [EnumMemberDisplayName("Connected")]
        Connected = 1,

        [EnumMemberDisplayName("Disconnected")]
        Disconnected = 2,

        [EnumMemberDisplayName("Uploading")]
        Uploading = 3
    }

    /// <summary>
    /// The labels use the usual algorithm spellings, such as SHA256 for Sha256.
    /// </summary>
    public enum ChecksumAlgorithm
    {
        [EnumMemberDisplayName("None")]
        None = 0,

        [EnumMemberDisplayName("MD5")]
        Md5 = 1,

        [EnumMemberDisplayName("SHA1")]
        Sha1 = 2,

        [EnumMemberDisplayName("SHA256")]
        Sha256 = 3,

        [EnumMemberDisplayName("SHA384")]
        Sha384 = 4,

        [EnumMemberDisplayName("SHA512")]
        Sha512 = 5
    }

     public enum DesiredAction
    {
        [EnumMemberDisplayName("None")]
        None = 0,

        [EnumMemberDisplayName("Download")]
        Download = 1,

        [EnumMemberDisplayName("DownloadWithEncryptedKey")]
        DownloadWithEncryptedKey = 2
    }
}
