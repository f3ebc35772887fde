using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Ion.Lantedor.Client.Data
{
    /// <summary>
    /// Contains the assignments of users.
    /// </summary>
    public class UserRelation
    {
        /// <summary>
        /// Can be null when the service returns no entries.
        /// </summary>
        [JsonProperty("userRelationEntries")]
        public UserRelationEntry[] UserRelationEntries { get; set; }
    }

    /// <summary>
    /// An entry in a list of relation between an FormalIdentityOfficer and the user. 
    /// </summary>  
    public class UserRelationEntry
    {
        /// <summary>
        /// Times here are raw strings, while OutboundUserRelationModel uses DateTime.
        /// </summary>
        [JsonProperty("userId")]
        public string UserId { get; set; }

        [JsonProperty("startTimeUtc")]
        public string StartTimeUtc { get; set; }

        [JsonProperty("endTimeUtc")]
        public string EndTimeUtc { get; set; }
    }

    /// <summary>
    /// Holds a single entry despite the plural name; a JSON array in this field will not
    /// deserialize into it.
    /// </summary>
    public class DeviceRelation
    {
        /// <summary>
        /// Contains the device relation entries.
        /// </summary>
        [JsonProperty("deviceRelationEntries")]
        public DeviceRelationEntry DeviceRelationEntries { get; set; }
    }

    /// <summary>
    /// The device relation entry.
    /// </summary>
    public class DeviceRelationEntry
    {
        /// <summary>
        /// The device assigned.
        /// </summary>
        [JsonProperty("device")]
        public DeviceRelationModel Device { get; set; }

        /// <summary>
        /// The start time of the assignment.
        /// </summary>
        [JsonProperty("startTimeUtc")]
        public string StartTimeUtc { get; set; }

        /// <summary>
        /// The end time of the assignment.
        /// </summary>
        [JsonProperty("endTimeUtc")]
        public string EndTimeUtc { get; set; }
    }

    /// <summary>
    /// The device relation.
    /// </summary>
    public class DeviceRelationModel
    {
        /// <summary>
        /// The id of the device.
        /// </summary>
        [JsonProperty("deviceId")]
        public string DeviceId { get; set; }
    }

    /// <summary>
    /// The user device relations.
    /// </summary>
    public class UserDevicesRelationsModel
    {
        /// <summary>
        /// The id of the user.
        /// </summary>
        [JsonProperty("userId")]
        public string UserId { get; set; }

        /// <summary>
        /// The name of the user.
        /// </summary>
        [JsonProperty("username")]
        public string Username { get; set; }

        /// <summary>
        /// The principal of the user if it is an FormalIdentityOfficer.
        /// </summary>
        [JsonProperty("kId")]
        public string KId { get; set; }

        /// <summary>
        /// The claimed device relations.
        /// </summary>
        [JsonProperty("deviceRelationEntries")]
        public List<OutboundDeviceRelationModel> DeviceRelationEntries { get; set; }

        /// <summary>
        /// The concurrency id.
        /// </summary>
        [JsonProperty("concurrencyId")]
        public string ConcurrencyId { get; set; }
    }

    /// <summary>
    /// OutboundDeviceRelationModel.
    /// </summary>
    public class OutboundDeviceRelationModel
    {
        /// <summary>
        /// The device assigned.
        /// </summary>
        [JsonProperty("device")]
        public OutboundDeviceModel Device { get; set; }

        /// <summary>
        /// The change ordinal.
        /// </summary>
        [JsonProperty("changeOrdinal")]
        public long ChangeOrdinal { get; set; }

        /// <summary>
        /// The relation id.
        /// </summary>
        [JsonProperty("relationId")]
        public string RelationId { get; set; }

        /// <summary>
        /// The start time of the assignment.
        /// </summary>
        [JsonProperty("startTimeUtc")]
        public DateTime StartTimeUtc { get; set; }

        /// <summary>
        /// The end time of the assignment.
        /// </summary>
        [JsonProperty("endTimeUtc")]
        public DateTime? EndTimeUtc { get; set; }
    }

    /// <summary>
    /// OutboundUserRelationModel.
    /// </summary>
    public class OutboundUserRelationModel
    {
        /// <summary>
        /// The username of the user.
        /// </summary>
        [JsonProperty("username")]
        public string Username { get; set; }

        /// <summary>
        /// The user kId if it is an officer.
        /// </summary>
        [JsonProperty("kId")]
        public string KId { get; set; }

        /// <summary>
        /// The change ordinal.
        /// </summary>
        [JsonProperty("changeOrdinal")]
        public long ChangeOrdinal { get; set; }

        /// <summary>
        /// The user id.
        /// </summary>
        [JsonProperty("userId")]
        public string UserId { get; set; }

        /// <summary>
        /// The relation id.
        /// </summary>
        [JsonProperty("relationId")]
        public string RelationId { get; set; }

        /// <summary>
        /// The start time of the relation.
        /// </summary>
        [JsonProperty("startTimeUtc")]
        public DateTime StartTimeUtc { get; set; }

        /// <summary>
        /// The end time of the relation.
        /// </summary>
        [JsonProperty("endTimeUtc")]
        public DateTime? EndTimeUtc { get; set; }
    }

    /// <summary>
    /// UserRelationTimePeriodModel.
    /// </summary>
    public class UserRelationTimePeriodModel
    {
        /// <summary>
        /// Start time period.
        /// </summary>
        [JsonProperty("startTimeUtc")]
        public DateTime StartTimeUtc { get; set; }

        /// <summary>
        /// The end time period.
        /// </summary>
        [JsonProperty("endTimeUtc")]
        public DateTime EndTimeUtc { get; set; }

        /// <summary>
        /// The user relations.
        /// </summary>
        [JsonProperty("relations")]
        public List<OutboundUserRelationModel> Relations { get; set; }
    }
}
