/*
 * Flag enums for task scheduling: which weeks of a month are covered, and the access rights on a
 * task.
 */
using System;

namespace Ion.Framework.Helpers
{
    [Flags]
    public enum WhichWeek : short
    {
        FirstWeek = 1,
        SecondWeek = 2,
        ThirdWeek = 4,
        FourthWeek = 8,
        LastWeek = 16,  // 0x00000010
        /// <summary>
        /// AllWeeks is 31, the OR of all five week bits (1 + 2 + 4 + 8 + 16).
        /// </summary>
        AllWeeks = 31,  // 0x0000001F
    }

    [Flags]
    public enum TaskRights
    {
        FullControl = 0x1F01FF,
        Write = 0x120116,
        Read = 0x120089,
        /// <summary>
        /// Execute has the same value as Read, so the two can't be told apart once converted.
        /// </summary>
        Execute = 0x120089,
        Synchronize = 0x100000,
        TakeOwnership = 0x080000,
        ChangePermissions = 0x040000,
        ReadPermissions = 0x020000,
        Delete = 0x010000,
        WriteAttributes = 0x000100,
        ReadAttributes = 0x000080,
        DeleteChild = 0x000040,
        ExecuteFile = 0x000020,
        WriteExtendedAttributes = 0x000010,
        ReadExtendedAttributes = 0x000008,
        AppendData = 0x000004,
        WriteData = 0x000002,
        ReadData = 0x000001,
    }
}
