namespace Ion.Framework
{
    /// <summary>
    /// Unlocked marks the move out of a lock; NotLocked means none was active.
    /// </summary>
    public enum AuthenticationBackoffState
    {
        NotLocked,
        Locked,
        Unlocked,

        // A lock that has run out: the move out of the lock.
        LockoutExpired = Unlocked,
        Expired = Unlocked,
    }
}
