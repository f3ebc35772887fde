using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Lantedor.Client.Data
{
    /// <summary>
    /// The access policy of an evidence metadata.
    /// </summary>
    public class AccessPolicy
    {
        /// <summary>
        /// Expiration date for the access policy.
        /// </summary>
        [JsonProperty("expirationDateUtc")]
        public DateTime ExpirationDateUtc { get; set; }

        /// <summary>
        /// Permissions for the principal.
        /// </summary>
        [JsonProperty("permissions")]
        public int Permissions { get; set; }

        /// <summary>
        /// Information about source permission.
        /// </summary>
        [JsonProperty("permissionSource")]
        public PermissionSource PermissionSource { get; set; }

        /// <summary>
        /// Identity card number of the person.
        /// </summary>
        ///  <remarks>
        /// Note: When creating a metadata, if Kid is filled with a non-empty value, 
        /// then Name must be filled with a non-empty value.
        /// </remarks>
        [JsonProperty("kId")]
        public string KId { get; set; }

        /// <summary>
        /// Name of the principal.
        /// </summary>
        ///  <remarks>
        /// Note: When creating a metadata, if Name is filled with a non-empty value, 
        /// then Kid must be filled with a non-empty value.
        /// </remarks>
        [JsonProperty("username")]
        public string Username { get; set; }

        /// <summary>
        /// Identifier of the principal.
        /// </summary>
        [JsonProperty("principalId")]
        public string PrincipalId { get; set; }

        /// <summary>
        /// Type of the principal.
        /// </summary>
        [JsonProperty("principalType")]
        public string PrincipalType { get; set; }
    }

    /// <summary>
    /// Information about source permission.
    /// </summary>
    public class PermissionSource
    {
        /// <summary>
        /// The reason for the access policy.
        /// </summary>
        [JsonProperty("reason")]
        public string Reason { get; set; }

        /// <summary>
        /// MergeStrategy.
        /// </summary>
        [JsonProperty("mergeStrategy")]
        public string MergeStrategy { get; set; }

        /// <summary>
        /// The Permissions.
        /// </summary>
        [JsonProperty("permissions")]
        public int Permissions { get; set; }
    }

    /// <summary>
    /// Evidence metadata sent on creation. The DateTime fields are not nullable, so they are always
    /// serialized, as DateTime.MinValue if never set.
    /// </summary>
    public class Evidence
    {
        /// <summary>
        /// Device on which the FormalIdentityOfficer recorded the evidence.
        /// </summary>
        [JsonProperty("device")]
        public DeviceInfo Device { get; set; }

        /// <summary>
        /// The list of ActingForOfficer principals
        /// for which the UploadedByOfficer was acting when he recorded this evidence. 
        /// </summary> 
        [JsonProperty("overriddenAssignedOfficerPrincipals")]
        public AssignedOfficerPrincipal[] OverriddenAssignedOfficerPrincipals { get; set; }

        /// <summary>
        /// This uses Location, with a List of tags; EvidenceModel reads the same field as
        /// LocationModel with an array.
        /// </summary>
        [JsonProperty("location")]
        public Location Location { get; set; }

        /// <summary>
        /// Each policy needs KId and Username together, or both left empty; see AccessPolicy.
        /// </summary>
        [JsonProperty("accessPolicies")]
        public AccessPolicy[] AccessPolicies { get; set; }

        /// <summary>
        /// Free-form string passed through as given; the valid values are decided by the service.
        /// </summary>
        [JsonProperty("accessPoliciesGrantType")]
        public string AccessPoliciesGrantType { get; set; }

        [JsonProperty("categoryId")]
        public string CategoryId { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Same field that EvidenceModel.EditingSessionId reads back.
        /// </summary>
        [JsonProperty("editingSessionId")]
        public string EditingSessionId { get; set; }

        /// <summary>
        /// Required non-nullable value; an unset value goes out as DateTime.MinValue.
        /// </summary>
        [JsonProperty("endTimeUtc")]
        public DateTime EndTimeUtc { get; set; }

        [JsonProperty("locationText")]
        public string LocationText { get; set; }

        /// <summary>
        /// WKT text for the location; EvidenceModel says Location must be left null when this is
        /// set.
        /// </summary>
        [JsonProperty("locationWKT")]
        public string LocationWKT { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Id of the device on which the evidence was created, per EvidenceModel.SourceId.
        /// </summary>
        [JsonProperty("sourceId")]
        public string SourceId { get; set; }

        /// <summary>
        /// Required non-nullable value, like EndTimeUtc.
        /// </summary>
        [JsonProperty("startTimeUtc")]
        public DateTime StartTimeUtc { get; set; }

        [JsonProperty("tags")]
        public string[] Tags { get; set; }

        /// <summary>
        /// Only three fixed keys are sent; EvidenceModel reads custom fields back as an open
        /// dictionary.
        /// </summary>
        [JsonProperty("customFields")]
        public CustomFields CustomFields { get; set; }
    }

    /// <summary>
    /// Officer for whom the uploader acted. If KId is set, Username must be set too.
    /// </summary>
    public class AssignedOfficerPrincipal
    {
        /// <summary>
        /// Identity card number of the person.
        /// </summary>
        [JsonProperty("officerId")]
        public string OfficerId { get; set; }

        /// <summary>
        /// Name of the FormalIdentityOfficer principal.
        /// </summary>
        [JsonProperty("username")]
        public string Username { get; set; }

        /// <summary>
        /// The principal.
        /// </summary>
         ///  <remarks>
        /// Note: When creating a metadata, if Kid is filled with a non-empty value, 
        /// then Name must be filled with a non-empty value.
        /// </remarks>
        [JsonProperty("kId")]
        public string KId { get; set; }

        /// <summary>
        /// Identifier of the principal.
        /// </summary>
        [JsonProperty("principalId")]
        public string PrincipalId { get; set; }

        /// <summary>
        /// Type of the principal.
        /// </summary>
        [JsonProperty("principalType")]
        public string PrincipalType { get; set; }
    }

    /// <summary>
    /// Location sent on creation; its list-based tags mirror the array in LocationModel.
    /// </summary>
    public class Location
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("tags")]
        public List<string> Tags { get; set; }
    }

    /// <summary>
    /// Property names are lower-case so they match the JSON keys; renaming them changes nothing on
    /// the wire because JsonProperty fixes the names.
    /// </summary>
    public class CustomFields
    {
        /// <summary>
        /// These fixed keys limit the payload to three custom fields.
        /// </summary>
        [JsonProperty("additionalProp1")]
        public string additionalProp1 { get; set; }

        [JsonProperty("additionalProp2")]
        public string additionalProp2 { get; set; }

        [JsonProperty("additionalProp3")]
        public string additionalProp3 { get; set; }
    }

    /// <summary>
    /// Request that completes an upload. Each resource checksum must be computed with
    /// checksumAlgorithm.
    /// </summary>
    public class CompleteEvidence
    {
        /// <summary>
        /// The checksum algorithm.
        /// </summary>
        [JsonProperty("checksumAlgorithm")]
        public ChecksumAlgorithm checksumAlgorithm { get; set; }

        /// <summary>
        /// The resources of the evidence.
        /// </summary>
        [JsonProperty("resources")]
        public CompleteEvidenceResource[] resources { get; set; }

        /// <summary>
        /// Parameters to customize the thumbnail source.
        /// </summary>
        [JsonProperty("thumbnailSourceSelector")]
        public ThumbnailSourceSelector thumbnailSourceSelector { get; set; }
    }

    /// <summary>
    /// Resource id is an int here, while ProtectedResourceModel and ThumbnailSourceSelector use
    /// string ids.
    /// </summary>
    public class CompleteEvidenceResource
    {
        [JsonProperty("resourceId")]
        public int ResourceId { get; set; }

        /// <summary>
        /// Digest of the uploaded content, computed with CompleteEvidence.checksumAlgorithm.
        /// </summary>
        [JsonProperty("checksum")]
        public string Checksum { get; set; }
    }

    /// <summary>
    /// The wire name is spelled "ressourceId" with a double s; keep it, since a corrected spelling
    /// would be a different JSON field.
    /// </summary>
    public class ThumbnailSourceSelector
    {
        /// <summary>
        /// The resource to use to extract the thumbnail.
        /// </summary>
        [JsonProperty("ressourceId")]
        public string RessourceId { get; set; }
    }

    /// <summary>
    /// Evidence as read back. Nullable times let the service omit them, unlike the required times
    /// in Evidence.
    /// </summary>
    public class EvidenceModel
    {
        /// <summary>
        /// Describes the access conditions under which evidence content can be downloaded.
        /// </summary>
        [JsonProperty("accessPolicies")]
        public ExpirableAccessPolicyModel[] AccessPolicies { get; set; }

        /// <summary>
        /// A list of access permissions computed from the access policy based
        /// on current requestor principal information.
        /// </summary>
        [JsonProperty("accessorPermissions")]
        public int[] AccessorPermissions { get; set; }

        /// <summary>
        /// AccessPolicies grant type.
        /// </summary>
        [JsonProperty("accessPoliciesGrantType")]
        public string AccessPoliciesGrantType { get; set; }

        /// <summary>
        /// States how this object has been associated to its parent.
        /// </summary>
        /// <remarks>This property is always empty when retrieving an existing evidence,
        /// evidences embedded in the evidence are always expired as of now.</remarks>
        [JsonProperty("associationState")]
        public string AssociationState { get; set; }

        /// <summary>
        /// Evidence category identifier.
        /// </summary>
        [JsonProperty("categoryId")]
        public string CategoryId { get; set; }

        /// <summary>
        /// Principal that created this version, with the same fields as DeletedBy.
        /// </summary>
        [JsonProperty("createdBy")]
        public EvidenceInfoModel CreatedBy { get; set; }

        /// <summary>
        /// Indicates date and time at which this version of the evidence was created, expressed in UTC.
        /// </summary>
        [JsonProperty("createdTimeUtc")]
        public DateTime? CreatedTimeUtc { get; set; }

        /// <summary>
        /// Identification of the Evidence item that was deleted (including neighbors).
        /// </summary>
        [JsonProperty("deletedBy")]
        public EvidenceInfoModel DeletedBy { get; set; }

        /// <summary>
        /// Indicates date and time at which this evidence version was deleted (including neighbors), expressed in UTC.
        /// </summary>
        [JsonProperty("deletedOnUtc")]
        public DateTime? DeletedOnUtc { get; set; }

        /// <summary>
        /// The Evidence description.
        /// </summary>
        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Device on which the evidence was recorded.
        /// </summary>
        [JsonProperty("device")]
        public DeviceModel Device { get; set; }

        /// <summary>
        /// Counter that allows to assess the quality of service of 
        /// the offline synchronization.
        /// </summary>
        [JsonProperty("editingSessionId")]
        public string EditingSessionId { get; set; }

        /// <summary>
        /// TimeUtc is inclusive
        /// </summary>
        [JsonProperty("endTimeUtc")]
        public DateTime? EndTimeUtc { get; set; }

        /// <summary>
        /// Evidence unique identifier.
        /// </summary>
        [JsonProperty("evidenceId")]
        public string EvidenceId { get; set; }

        /// <summary>
        /// Free-form state strings; their values are defined by the service.
        /// </summary>
        [JsonProperty("lifecycleState")]
        public string LifecycleState { get; set; }

        /// <summary>
        /// The location text.
        /// </summary>
        [JsonProperty("locationText")]
        public string LocationText { get; set; }

        /// <summary>
        /// A string representation of <see cref="Location"/> in WKT format. 
        /// When this is specified, Location must be left null.
        /// </summary>
        [JsonProperty("locationWKT")]
        public string LocationWKT { get; set; }

        /// <summary>
        /// Comprehensive description of the location.
        /// </summary>
        [JsonProperty("location")]
        public LocationModel Location { get; set; }

        /// <summary>
        /// Name of the Evidence.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Id of the device on which the evidence was created
        /// </summary>
        [JsonProperty("sourceId")]
        public string SourceId { get; set; }

        /// <summary>
        /// TimeUtc is inclusive
        /// </summary>
        [JsonProperty("startTimeUtc")]
        public DateTime? StartTimeUtc { get; set; }

        /// <summary>
        /// Separate from LifecycleState; both are passed through as received.
        /// </summary>
        [JsonProperty("state")]
        public string State { get; set; }

        /// <summary>
        /// Keywords assigned to the evidence.
        /// </summary>
        [JsonProperty("tags")]
        public string[] Tags { get; set; }

        /// <summary>
        /// Thumbnail of the evidence indicative of its contents.
        /// </summary>
        /// <remarks>The encoding depends on the underlying media, it may be
        /// JPEG, PNG, MP3, ...</remarks>
        [JsonProperty("thumbnail")]
        public byte[] Thumbnail { get; set; }

        /// <summary>
        /// Open key/value map, unlike the fixed three-key CustomFields used on creation.
        /// </summary>
        [JsonProperty("customFields")]
        public Dictionary<string, string> CustomFields { get; set; }

        /// <summary>
        /// Read-back form of Evidence.OverriddenAssignedOfficerPrincipals.
        /// </summary>
        [JsonProperty("overriddenAssignedOfficerPrincipals")]
        public OfficerPrincipalOutputModel[] OverriddenAssignedOfficerPrincipals { get; set; }

        /// <summary>
        /// Left at 0 when the service omits the field.
        /// </summary>
        [JsonProperty("ordinal")]
        public int Ordinal { get; set; }

        /// <summary>
        /// Malware scan status and result, both as strings.
        /// </summary>
        [JsonProperty("scanData")]
        public ScanDataModel ScanData { get; set; }

        /// <summary>
        /// An opaque string to guard against conflicting requests.
        /// </summary>
        [JsonProperty("concurrencyId")]
        public string ConcurrencyId { get; set; }
    }

    /// <summary>
    /// Read-back access policy. ExpirationDateUtc is nullable here, unlike AccessPolicy, so a
    /// missing expiry reads as null, not DateTime.MinValue.
    /// </summary>
    public class ExpirableAccessPolicyModel
    {
        /// <summary>
        /// Expiration date for the access policy.
        /// </summary>
        [JsonProperty("expirationDateUtc")]
        public DateTime? ExpirationDateUtc { get; set; }

        /// <summary>
        /// Permissions for the principal.
        /// </summary>
        [JsonProperty("permissions")]
        public int Permissions { get; set; }

        /// <summary>
        /// Information about source permission.
        /// </summary>
        [JsonProperty("permissionSource")]
        public PermissionSourceModel PermissionSource { get; set; }

        /// <summary>
        /// Identity card number of the person.
        /// </summary>
        ///  <remarks>
        /// Note: When creating a metadata, if Kid is filled with a non-empty value, 
        /// then Name must be filled with a non-empty value.
        /// </remarks>
        [JsonProperty("kId")]
        public string KId { get; set; }

        /// <summary>
        /// Name of the principal.
        /// </summary>
        ///  <remarks>
        /// Note: When creating a metadata, if Name is filled with a non-empty value, 
        /// then Kid must be filled with a non-empty value.
        /// </remarks>
        [JsonProperty("username")]
        public string Username { get; set; }

        /// <summary>
        /// Identifier of the principal.
        /// </summary>
        [JsonProperty("principalId")]
        public string PrincipalId { get; set; }

        /// <summary>
        /// Type of the principal.
        /// </summary>
        [JsonProperty("principalType")]
        public string PrincipalType { get; set; }
    }

    /// <summary>
    /// Same shape as PermissionSource, used on read models.
    /// </summary>
    public class PermissionSourceModel
    {
        /// <summary>
        /// The reason for the access policy.
        /// </summary>
        [JsonProperty("reason")]
        public string Reason { get; set; }

        /// <summary>
        /// MergeStrategy.
        /// </summary>
        [JsonProperty("mergeStrategy")]
        public string MergeStrategy { get; set; }

        /// <summary>
        /// The Permissions.
        /// </summary>
        [JsonProperty("permissions")]
        public int Permissions { get; set; }
    }

    /// <summary>
    /// Identifies a principal by kId, username, id and type, as used by CreatedBy and DeletedBy.
    /// </summary>
    public class EvidenceInfoModel
    {
        [JsonProperty("kId")]
        public string KId { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("principalId")]
        public string PrincipalId { get; set; }

        [JsonProperty("principalType")]
        public string PrincipalType { get; set; }
    }

    /// <summary>
    /// Read-back form of AssignedOfficerPrincipal.
    /// </summary>
    public class OfficerPrincipalOutputModel
    {
        /// <summary>
        /// Identity card number of the person.
        /// </summary>
        [JsonProperty("officerId")]
        public string OfficerId { get; set; }

        /// <summary>
        /// Name of the FormalIdentityOfficer principal.
        /// </summary>
        [JsonProperty("username")]
        public string Username { get; set; }

        /// <summary>
        /// The FormalIdentityOfficer principal.
        /// </summary>
        [JsonProperty("kId")]
        public string KId { get; set; }

        /// <summary>
        /// Identifier of the principal.
        /// </summary>
        [JsonProperty("principalId")]
        public string PrincipalId { get; set; }

        /// <summary>
        /// Type of the principal.
        /// </summary>
        [JsonProperty("principalType")]
        public string PrincipalType { get; set; }
    }

    /// <summary>
    /// Read form of a location, with tags as an array.
    /// </summary>
    public class LocationModel
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("tags")]
        public string[] Tags { get; set; }
    }

    /// <summary>
    /// Both fields are free-form strings from the service.
    /// </summary>
    public class ScanDataModel
    {
        /// <summary>
        /// The status of the malware scan.
        /// </summary>
        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// The result of the malware scan.
        /// </summary>
        [JsonProperty("result")]
        public string Result { get; set; }
    }
}
