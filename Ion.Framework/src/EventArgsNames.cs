/*
 * Gathers the string keys that name event arguments in one static class, so senders and readers
 * share one spelling. The values are static readonly fields, not const, so they are read at run
 * time and cannot serve as switch case labels or attribute arguments.
 */
using System;

namespace Ion.Framework {
    /// <summary>
    /// Constant values of event names.
    /// </summary>
    public static class EventArgsNames {
        /// <summary>
        /// Field names and values do not always match: ActionArchive holds "action", and many
        /// values are all lower case even where the field name has several words.
        /// </summary>
        public static readonly string ActionArchive = "action";
        public static readonly string ActiveInterface = "activeInterface";
        public static readonly string Added = "added";
        /// <summary>
        /// The Sources keys are distinct from the plain Added, Removed and Updated keys.
        /// </summary>
        public static readonly string AddedSources = "addedSources";
        public static readonly string Addr = "addr";
        public static readonly string Assets = "assets";
        public static readonly string Battery = "battery";
        public static readonly string Bitrate = "bitrate";
        public static readonly string BoardId = "boardId";
        /// <summary>
        /// ChangedList keeps its capital first letter, so code that builds keys by hand must copy
        /// that casing exactly.
        /// </summary>
        public static readonly string ChangedList = "ChangedList";
        public static readonly string Clip = "clip";
        public static readonly string ConnectionState = "connectionState";
        public static readonly string CpuId = "cpuId";
        /// <summary>
        /// The value is the lower-case "creationtime", while keys such as activeInterface and
        /// isExternal use camelCase; copy the field rather than the casing of its name.
        /// </summary>
        public static readonly string CreationTime = "creationtime";
        public static readonly string Data = "data";
        /// <summary>
        /// Decoder stream id of VideoOutput/DecoderStalled; capitalized as VideoOutputManagerService reads it.
        /// </summary>
        public static readonly string DecId = "DecId";
        public static readonly string Delete = "delete";
        public static readonly string Device = "device";
        public static readonly string Duration = "duration";
        /// <summary>
        /// Enable and Enabled are separate keys, as are Type and Types further down; each pair
        /// differs by a single letter.
        /// </summary>
        public static readonly string Enable = "enable";
        public static readonly string Enabled = "enabled";
        public static readonly string End = "end";
        public static readonly string EndOfSession = "endofsession";
        public static readonly string EndTime = "endtime";
        public static readonly string File = "file";
        public static readonly string FrameRate = "framerate";
        public static readonly string FullPath = "fullpath";
        public static readonly string HasAudio = "hasaudio";
        public static readonly string HasBeenRepaired = "hasbeenrepaired";
        public static readonly string Index = "index";
        public static readonly string Input = "input";
        public static readonly string IsExternal = "isExternal";
        public static readonly string IsNew = "isNew";
        public static readonly string IsPublic = "isPublic";
        public static readonly string Level = "level";
        public static readonly string LockState = "lockstate";
        public static readonly string Message = "message";
        public static readonly string Module = "module";
        public static readonly string Motion = "motion";
        public static readonly string Name = "name";
        public static readonly string OldActiveInterface = "oldActiveInterface";
        public static readonly string Organization = "organization";
        public static readonly string Plugged = "plugged";
        public static readonly string Port = "port";
        /// <summary>
        /// A separate key from ConnectionState, so both values can be set in the same argument set.
        /// </summary>
        public static readonly string PreviousConnectionState = "previousConnectionState";
        public static readonly string ProfileId = "profileId";
        public static readonly string RemoveTime = "removetime";
        public static readonly string Removed = "removed";
        public static readonly string RemovedSources = "removedSources";
        /// <summary>
        /// The session keys are all lower case, including the pair for the start and end
        /// date-times.
        /// </summary>
        public static readonly string SessionId = "sessionid";
        public static readonly string SessionEndDateTime = "sessionenddatetime";
        public static readonly string SessionStartDateTime = "sessionstartdatetime";
        public static readonly string LastVideoCreationTime = "lastvideocreationtime";
        public static readonly string LastVideoDuration = "lastvideoduration";
        public static readonly string Source = "source";
        public static readonly string SslPort = "sslport";
        public static readonly string Stage = "stage";
        public static readonly string Start = "start";
        public static readonly string State = "state";
        public static readonly string TraceLevel = "tracelevel";
        public static readonly string Type = "type";
        public static readonly string Types = "types";
        public static readonly string Updated = "updated";
        public static readonly string UpdatedSources = "updatedSources";
        public static readonly string VideoDuration = "videoduration";
        public static readonly string VideoInput = "videoinput";
        public static readonly string VideoSource = "videosource";
        public static readonly string VideoStreamId = "videostreamId";
        public static readonly string VideoTimeRange = "videotimerange";
        public static readonly string Value = "value";
    }

}
