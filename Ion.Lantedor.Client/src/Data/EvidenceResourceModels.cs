using Newtonsoft.Json;
using System;
using System.Linq;

namespace Ion.Lantedor.Client.Data
{
    /// <summary>
    /// Upload request for a resource. Times are strings so the device can send them exactly as it
    /// recorded them, and they are passed through unparsed.
    /// </summary>
    public class Resource
    {
        /// <summary>
        /// Name of the resource.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Media type of the content being uploaded.
        /// </summary>
        [JsonProperty("mimeType")]
        public string MimeType { get; set; }

        /// <summary>
        /// Id of the resource this one continues, if any, as in ProtectedResourceModel.Parent.
        /// </summary>
        [JsonProperty("parent")]
        public string Parent { get; set; }

        /// <summary>
        /// String here, while the read models return the thumbnail as byte[].
        /// </summary>
        [JsonProperty("thumbnail")]
        public string Thumbnail { get; set; }

        /// <summary>
        /// Passed through as raw text; nothing here checks the format.
        /// </summary>
        [JsonProperty("startTimeUtc")]
        public string StartTimeUtc
        {
            get;
            set;
        }

        [JsonProperty("endTimeUtc")]
        public string EndTimeUtc
        {
            get;
            set;
        }

        /// <summary>
        /// Thumbprint of the certificate meant to authorize the upload; read models echo it back.
        /// </summary>
        [JsonProperty("uploadCertificateThumbprint")]
        public string UploadCertificateThumbprint { get; set; }

        /// <summary>
        ///  Offset between EndTimeUtc and utc. While
        /// this can be deduced from the dates, there are cases where a device
        /// clock is such that the time scale can be seen as jumbled. This field
        /// allows to play it safe and lets devices send this information explicitly.
        /// </summary>
        [JsonProperty("timeOffset")]
        public string TimeOffset { get; set; }

        /// <summary>
        /// Just hints to the expiration of the upload token (when uploading encrypted data).
        /// </summary>
        /// <remarks>
        /// This is currently informational and offers no guarantees except those that are lower than the access token.
        /// </remarks>
        [JsonProperty("expiryInMinutes")]
        public int ExpiryInMinutes { get; set; }

        /// <summary>
        /// Size in bytes of the final content once decrypted.
        ///
        /// This must specified so that system can account for used storage space.
        /// </summary>
        [JsonProperty("decryptedLengthInBytes")]
        public long DecryptedLengthInBytes { get; set; }

        /// <summary>
        /// Specifies an optional sequence name. When uploading multiple resources under similar conditions (same device, same accessPolicies and same timestamp), 
        /// the order in which the sequences were created can be ambiguous and the system does its best to preserve the order of creation.
        /// Specifying the sequence name explicitly allows to isolate here-mentionned unordered sequences. Sequences are defined by a root resource and a name,
        /// when this is omitted the default sequence is chosen.
        /// </summary>
        [JsonProperty("sequenceName")]
        public string SequenceName { get; set; }

        /// <summary>
        /// Video details such as width, height and codec; the whole object can be left null.
        /// </summary>
        [JsonProperty("mediaInfo")]
        public MediaInfoModel MediaInfo { get; set; }
    }

    /// <summary>
    /// Upload completion. Send the concurrencyId from the resource's last read so conflicting
    /// completions are detected.
    /// </summary>
    public class CompleteResource
    {

        /// <summary>
        /// An opaque string to guard against conflicting requests.
        /// </summary>
        [JsonProperty("concurrencyId")]
        public string ConcurrencyId
        {
            get;
            set;
        }

        /// <summary>
        /// Raw text times, as in Resource.
        /// </summary>
        [JsonProperty("startTimeUtc")]
        public string StartTimeUtc
        {
            get;
            set;
        }

        [JsonProperty("endTimeUtc")]
        public string EndTimeUtc
        {
            get;
            set;
        }

        [JsonProperty("sequenceName")]
        public string SequenceName { get; set; }

        /// <summary>
        /// Final media details reported once the upload finishes.
        /// </summary>
        [JsonProperty("mediaInfo")]
        public MediaInfoModel MediaInfo { get; set; }
    }

    /// <summary>
    /// Resource with download access. Uri is usable only until UriExpiry; past that a new one must
    /// be requested.
    /// </summary>
    public class ProtectedResourceModel
    {
        /// <summary>
        /// Where the the resource content can be downloaded while authorized.
        /// </summary>
        [JsonProperty("uri")]
        public string Uri { get; set; }

        /// <summary>
        /// Expiration of the access token.
        /// </summary>
        [JsonProperty("uriExpiry")]
        public DateTime? UriExpiry { get; set; }

        /// <summary>
        /// When the access was issued; with UriExpiry this gives the usable window.
        /// </summary>
        [JsonProperty("issuedAt")]
        public DateTime? IssuedAt { get; set; }

        /// <summary>
        /// Opaque information that must be supplied to download web service
        /// when is it is non empty (online service specified uri was used).
        /// </summary>
        [JsonProperty("downloadToken")]
        public string DownloadToken { get; set; }

        /// <summary>
        /// Key material for decrypting downloaded content; it can be null when no key is returned.
        /// </summary>
        [JsonProperty("encryptedKey")]
        public EncryptedKeyModel EncryptedKey { get; set; }

        /// <summary>
        /// The uploaded resource's unique Id.
        /// </summary>
        [JsonProperty("resourceId")]
        public string ResourceId { get; set; }

        /// <summary>
        /// Identifier of the Evidence associated to the resource.
        /// </summary>
        [JsonProperty("evidenceId")]
        public string EvidenceId { get; set; }

        /// <summary>
        /// Name of the resource.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Separate from Name; both are passed through as received.
        /// </summary>
        [JsonProperty("createdName")]
        public string CreatedName { get; set; }

        [JsonProperty("mimeType")]
        public string MimeType { get; set; }

        /// <summary>
        /// A string here, while CompleteEvidence uses the ChecksumAlgorithm enum.
        /// </summary>
        [JsonProperty("checksumAlgorithm")]
        public string ChecksumAlgorithm { get; set; }

        [JsonProperty("checksum")]
        public string Checksum { get; set; }

        /// <summary>
        /// Parsed as DateTime, unlike the string times sent in Resource.
        /// </summary>
        [JsonProperty("startTimeUtc")]
        public DateTime? StartTimeUtc
        {
            get;
            set;
        }

        [JsonProperty("endTimeUtc")]
        public DateTime? EndTimeUtc
        {
            get;
            set;
        }

        /// <summary>
        /// Offset expressed in hours to be added (or substracted if such offset is negative) 
        /// from the date time fields to allow unambiguous cross-timezone temporal comparison.
        /// </summary>
        [JsonProperty("timeOffset")]
        public TimeSpan? TimeOffset { get; set; }

        /// <summary>
        /// Time the service recorded the upload.
        /// </summary>
        [JsonProperty("uploadedTimeUtc")]
        public DateTime? UploadedTimeUtc { get; set; }

        /// <summary>
        /// Device used to upload the resource.
        /// </summary>
        [JsonProperty("uploadedBy")]
        public MediaInfoModel UploadedBy { get; set; }

        /// <summary>
        /// An optional parent this resource as uploaded as continuation to.
        /// </summary>
        [JsonProperty("parent")]
        public string Parent { get; set; }

        /// <summary>
        /// Thumbnail of the resource indicative of its contents.
        ///
        /// The encoding depends on the underlying media, it may be
        /// JPEG, PNG or a wave-form for an audio recording.
        /// </summary>
        [JsonProperty("thumbnail")]
        public byte[] Thumbnail { get; set; }

        /// <summary>
        /// Thumbprint that authorized the upload of the resource.
        /// </summary>
        [JsonProperty("uploadCertificateThumbprint")]
        public string UploadCertificateThumbprint { get; set; }

        /// <summary>
        /// State of the resource.
        /// </summary>
        [JsonProperty("state")]
        public string State { get; set; }

        /// <summary>
        /// Size in bytes of the final content once decrypted.
        /// </summary>
        [JsonProperty("decryptedLengthInBytes")]
        public long? DecryptedLengthInBytes { get; set; }

        /// <summary>
        /// Sequence this resource belongs to; null means the default sequence.
        /// </summary>
        [JsonProperty("sequenceName")]
        public string SequenceName { get; set; }

        [JsonProperty("mediaInfo")]
        public MediaInfoModel MediaInfo { get; set; }

        /// <summary>
        /// An opaque string to guard against conflicting requests.
        /// </summary>
        [JsonProperty("concurrencyId")]
        public string ConcurrencyId { get; set; }
    }

    /// <summary>
    /// Encrypted content key. Decryption needs all four fields, with kId naming the key that wraps
    /// Key.
    /// </summary>
    public class EncryptedKeyModel
    {
        /// <summary>
        /// Algorithm name passed as given; IV is the initialization vector matching it.
        /// </summary>
        [JsonProperty("algorithm")]
        public string Algorithm { get; set; }

        [JsonProperty("iv")]
        public string IV { get; set; }

        /// <summary>
        /// The encrypted AES key used to encrypt the resource.
        /// </summary>
        [JsonProperty("key")]
        public string Key { get; set; }

        /// <summary>
        /// Id of the key that wraps Key.
        /// </summary>
        [JsonProperty("kId")]
        public string KId { get; set; }
    }

    /// <summary>
    /// Fields are nullable so non-video media can omit them.
    /// </summary>
    public class MediaInfoModel
    {
        [JsonProperty("width")]
        public int? Width { get; set; }

        [JsonProperty("height")]
        public int? Height { get; set; }

        [JsonProperty("videoCodec")]
        public string VideoCodec { get; set; }
    }

    /// <summary>
    /// Resource metadata with the same fields as ProtectedResourceModel but no download access.
    /// </summary>
    public class ResourceModel
    {
        /// <summary>
        /// The uploaded resource's unique Id.
        /// </summary>
        [JsonProperty("resourceId")]
        public string ResourceId { get; set; }

        /// <summary>
        /// Identifier of the Evidence associated to the resource.
        /// </summary>
        [JsonProperty("evidenceId")]
        public string EvidenceId { get; set; }

        /// <summary>
        /// Name of the resource.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Separate from Name; both are passed through as received.
        /// </summary>
        [JsonProperty("createdName")]
        public string CreatedName { get; set; }

        [JsonProperty("mimeType")]
        public string MimeType { get; set; }

        [JsonProperty("checksumAlgorithm")]
        public string ChecksumAlgorithm { get; set; }

        [JsonProperty("checksum")]
        public string Checksum { get; set; }

        /// <summary>
        /// Nullable because the service can omit it.
        /// </summary>
        [JsonProperty("startTimeUtc")]
        public DateTime? StartTimeUtc
        {
            get;
            set;
        }

        [JsonProperty("endTimeUtc")]
        public DateTime? EndTimeUtc
        {
            get;
            set;
        }

        /// <summary>
        /// Offset expressed in hours to be added (or substracted if such offset is negative) 
        /// from the date time fields to allow unambiguous cross-timezone temporal comparison.
        /// </summary>
        [JsonProperty("timeOffset")]
        public TimeSpan? TimeOffset { get; set; }

        /// <summary>
        /// Time the service recorded the upload.
        /// </summary>
        [JsonProperty("uploadedTimeUtc")]
        public DateTime? UploadedTimeUtc { get; set; }

        /// <summary>
        /// Device used to upload the resource.
        /// </summary>
        [JsonProperty("uploadedBy")]
        public MediaInfoModel UploadedBy { get; set; }

        /// <summary>
        /// An optional parent this resource as uploaded as continuation to.
        /// </summary>
        [JsonProperty("parent")]
        public string Parent { get; set; }

        /// <summary>
        /// Thumbnail of the resource indicative of its contents.
        ///
        /// The encoding depends on the underlying media, it may be
        /// JPEG, PNG or a wave-form for an audio recording.
        /// </summary>
        [JsonProperty("thumbnail")]
        public byte[] Thumbnail { get; set; }

        /// <summary>
        /// Thumbprint that authorized the upload of the resource.
        /// </summary>
        [JsonProperty("uploadCertificateThumbprint")]
        public string UploadCertificateThumbprint { get; set; }

        /// <summary>
        /// State of the resource.
        /// </summary>
        [JsonProperty("state")]
        public string State { get; set; }

        /// <summary>
        /// Size in bytes of the final content once decrypted.
        /// </summary>
        [JsonProperty("decryptedLengthInBytes")]
        public long? DecryptedLengthInBytes { get; set; }

        /// <summary>
        /// Null means the default sequence.
        /// </summary>
        [JsonProperty("sequenceName")]
        public string SequenceName { get; set; }

        [JsonProperty("mediaInfo")]
        public MediaInfoModel MediaInfo { get; set; }

        /// <summary>
        /// An opaque string to guard against conflicting requests.
        /// </summary>
        [JsonProperty("concurrencyId")]
        public string ConcurrencyId { get; set; }
    }

    /// <summary>
    /// Write access for uploading content; upload before UriExpiry or request a new token.
    /// </summary>
    public class UploadTokenModel
    {
        /// <summary>
        /// Where the the resource content can be uploaded while authorized.
        /// </summary>
        [JsonProperty("uri")]
        public string Uri { get; set; }

        /// <summary>
        /// Expiration of the write access token.
        /// </summary>
        [JsonProperty("uriExpiry")]
        public DateTime? UriExpiry { get; set; }

        /// <summary>
        /// Issue time; the span up to UriExpiry is the usable window.
        /// </summary>
        [JsonProperty("issuedAt")]
        public DateTime? IssuedAt { get; set; }
    }
}
