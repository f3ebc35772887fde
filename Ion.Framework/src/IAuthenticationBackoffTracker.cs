using System;

namespace Ion.Framework
{
    /// <summary>
    /// Tracks authentication failures per client IP address and exposes helpers to
    /// determine remaining lockout duration or clear previous attempts.
    /// </summary>
    public interface IAuthenticationBackoffTracker
    {
        /// <summary>
        /// Evaluates whether the provided client is currently locked out and returns
        /// the remaining lockout window if applicable.
        /// </summary>
        /// <param name="clientIpAddress">IP address of the remote client.</param>
        /// <param name="nowUtc">Timestamp representing the current UTC time.</param>
        /// <param name="lockedUntilUtc">Receives the UTC timestamp when the lock expires.</param>
        /// <returns>Whether the client is still locked, transitions to unlocked, or remains unlocked.</returns>
        AuthenticationBackoffState UpdateLockState(string clientIpAddress, DateTime nowUtc, out DateTime lockedUntilUtc);

        /// <summary>
        /// Evaluates whether the provided client is currently locked out.
        /// </summary>
        /// <param name="clientIpAddress">IP address of the remote client.</param>
        /// <param name="nowUtc">Timestamp representing the current UTC time.</param>
        /// <returns>Whether the client is still locked, transitions to unlocked, or remains unlocked.</returns>
        AuthenticationBackoffState UpdateLockState(string clientIpAddress, DateTime nowUtc);

        /// <summary>
        /// Records an authentication failure for the specified client.
        /// </summary>
        /// <param name="clientIpAddress">IP address of the remote client.</param>
        /// <param name="nowUtc">Timestamp representing the current UTC time.</param>
        /// <param name="maximumFailures">Allowed attempts inside the failure window before lockout.</param>
        /// <param name="lockoutDuration">Duration the client should remain locked once the threshold is reached.</param>
        /// <returns><c>true</c> if the client is now locked; otherwise <c>false</c> when the failure was tolerated.</returns>
        bool RecordFailure(string clientIpAddress, DateTime nowUtc, int maximumFailures, TimeSpan lockoutDuration);
    }
}
