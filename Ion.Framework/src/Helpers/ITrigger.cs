/*
 * Two small interfaces that let a trigger carry a delay or a user id.
 */
using System;

namespace Ion.Framework.Helpers
{
    public interface ITriggerDelay
    {
        TimeSpan Delay { get; set; }
    }

    public interface ITriggerUserId
    {
        string UserId { get; set; }
    }
}
