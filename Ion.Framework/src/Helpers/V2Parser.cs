/*
 * Enums for task definitions: compatibility level, creation options, instance policy, token SID
 * type, run flags, run level, session change kinds and task state.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Framework.Helpers
{
    public enum TaskCompatibility
    {
        AT = 0,
        V1 = 1,
        V2 = 2,
        V2_1 = 3,
        V2_2 = 4
    }

    /// <summary>
    /// The values are bit-like, but the enum has no Flags attribute; CreateOrUpdate is 6, the OR of
    /// Create (2) and Update (4).
    /// </summary>
    public enum TaskCreation
    {
        Create = 2,
        CreateOrUpdate = 6,
        Disable = 8,
        DontAddPrincipalAce = 16,
        IgnoreRegistrationTriggers = 32,
        Update = 4,
        ValidateOnly = 1,
    }

    public enum TaskInstancesPolicy
    {
        Parallel,
        Queue,
        IgnoreNew,
        StopExisting,
    }

    public enum TaskProcessTokenSidType
    {
        None,
        Unrestricted,
        Default,
    }

    [Flags]
    public enum TaskRunFlags
    {
        NoFlags = 0x0,
        AsSelf = 0x1,
        IgnoreConstraints = 0x2,
        UseSessionId = 0x4,
        UserSID = 0x8
    }

    public enum TaskRunLevel
    {
        /// <summary>
        /// XmlEnum makes XML serialization write LeastPrivilege and HighestAvailable in place of
        /// the member names.
        /// </summary>
        [XmlEnum("LeastPrivilege")]
        LUA,
        [XmlEnum("HighestAvailable")]
        Highest,
    }

    public enum TaskSessionStateChangeType
    {
        ConsoleConnect = 1,
        ConsoleDisconnect = 2,
        RemoteConnect = 0x3,
        RemoteDisconnect = 0x4,
        SessionLock = 0x7,
        SessionUnlock = 0x8,
    }

    public enum TaskState
    {
        Unknown = 0,
        Disabled = 1,
        Queued = 2,
        Ready = 3,
        Running = 4,
    }
}
