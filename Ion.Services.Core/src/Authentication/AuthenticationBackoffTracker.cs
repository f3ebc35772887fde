/*
 * Counts failed authentication attempts per client IP address and locks an address out once too
 * many failures fall inside a sliding time window. RecordFailure appends a timestamp. When the
 * in-window count reaches the caller's maximum, it clears the list and sets a lockout end time.
 * UpdateLockState reports whether an address is locked, has just come out of a lockout, or is
 * free, and prunes entries as it goes. All state lives in one dictionary guarded by one lock. The
 * table is capped, so a new address evicts the unlocked entry whose last failure is oldest. Every
 * method takes the current time from the caller instead of reading the clock.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Ion.Framework;

namespace Ion.Services.Core.Authentication
{
    public sealed class AuthenticationBackoffTracker : IAuthenticationBackoffTracker
    {
        /// <summary>
        /// LockedUntilUtc is MinValue when no lockout is pending. A non-MinValue time in the past
        /// means a lockout has ended but has not yet been observed.
        /// </summary>
        private sealed class IpAddressFailureState
        {
            public readonly List<DateTime> FailureTimes = new List<DateTime>();
            public DateTime LockedUntilUtc = DateTime.MinValue;
            /// <summary>
            /// This is kept when FailureTimes is cleared at lockout, so a locked-out entry still
            /// ranks correctly for eviction.
            /// </summary>
            public DateTime LastFailureUtc = DateTime.MinValue;
        }

        private const int c_DefaultMaximumTrackedIpAddresses = 256;

        private static readonly TimeSpan s_DefaultFailureWindow = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Keys are the raw address strings. The case-insensitive comparer merges IPv6 text that
        /// differs only in hex-digit case, while other spellings of the same address stay separate
        /// keys.
        /// </summary>
        private readonly Dictionary<string, IpAddressFailureState> m_IpAddressFailures = 
            new Dictionary<string, IpAddressFailureState>(StringComparer.OrdinalIgnoreCase);
        private readonly object m_Lock = new object();
        private readonly TimeSpan m_FailureWindow;
        private readonly int m_MaximumTrackedIpAddresses;

        internal int TrackedIpAddressCount
        {
            get
            {
                lock (m_Lock)
                {
                    return m_IpAddressFailures.Count;
                }
            }
        }

        public AuthenticationBackoffTracker()
            : this(s_DefaultFailureWindow)
        {
        }

        public AuthenticationBackoffTracker(TimeSpan failureWindow)
            : this(failureWindow, c_DefaultMaximumTrackedIpAddresses)
        {
        }

        /// <summary>
        /// Only the capacity is checked. The window is stored as given.
        /// </summary>
        internal AuthenticationBackoffTracker(TimeSpan failureWindow, int maximumTrackedIpAddresses)
        {
            if (maximumTrackedIpAddresses <= 0)
            {
                throw new ArgumentOutOfRangeException("maximumTrackedIpAddresses");
            }

            m_FailureWindow = failureWindow;
            m_MaximumTrackedIpAddresses = maximumTrackedIpAddresses;
        }

        /// <summary>
        /// Example: an address locked until 12:00:30 returns Locked with that time when queried at
        /// 12:00:10. At 12:00:30 it returns LockoutExpired once and its entry is removed, so the
        /// next call returns NotLocked. An unlocked entry has its old failures pruned and is
        /// dropped when none remain.
        /// </summary>
        public AuthenticationBackoffState UpdateLockState(string clientIpAddress, DateTime nowUtc, out DateTime lockedUntilUtc)
        {
            lockedUntilUtc = DateTime.MinValue;

            // Validation runs before the lock is taken and throws ArgumentException for anything
            // IPAddress.TryParse rejects, including null.
            ValidateClientIpAddress(clientIpAddress);

            lock (m_Lock)
            {
                IpAddressFailureState failureState;
                if (!m_IpAddressFailures.TryGetValue(clientIpAddress, out failureState))
                {
                    return AuthenticationBackoffState.NotLocked;
                }

                if (failureState.LockedUntilUtc > nowUtc)
                {
                    lockedUntilUtc = failureState.LockedUntilUtc;
                    return AuthenticationBackoffState.Locked;
                }

                if (failureState.LockedUntilUtc != DateTime.MinValue)
                {
                    m_IpAddressFailures.Remove(clientIpAddress);
                    return AuthenticationBackoffState.LockoutExpired;
                }

                RemoveExpiredFailures(failureState, nowUtc);
                if (failureState.FailureTimes.Count == 0)
                {
                    m_IpAddressFailures.Remove(clientIpAddress);
                }

                return AuthenticationBackoffState.NotLocked;
            }
        }

        public AuthenticationBackoffState UpdateLockState(string clientIpAddress, DateTime nowUtc)
        {
            DateTime lockedUntilUtc;
            return this.UpdateLockState(clientIpAddress, nowUtc, out lockedUntilUtc);
        }

        /// <summary>
        /// Returns true only on the call that starts a lockout. With maximumFailures 3 and a 30 s
        /// window, failures at 0 s, 10 s and 20 s lock the address on the third call. Failures at 0
        /// s, 10 s and 45 s do not: at 45 s the cutoff is 15 s, so only one failure remains.
        /// </summary>
        public bool RecordFailure(string clientIpAddress, DateTime nowUtc, int maximumFailures, TimeSpan lockoutDuration)
        {
            ValidateClientIpAddress(clientIpAddress);

            lock (m_Lock)
            {
                // Sweeping first lets aged-out entries free capacity before a new address is
                // admitted.
                SweepStaleEntries(nowUtc);

                IpAddressFailureState failureState;
                if (!m_IpAddressFailures.TryGetValue(clientIpAddress, out failureState))
                {
                    // If the table is full and every entry is actively locked, this failure is not
                    // recorded at all.
                    if (!EvictOldestUnlockedEntry(nowUtc))
                    {
                        return false;
                    }

                    failureState = new IpAddressFailureState();
                    m_IpAddressFailures.Add(clientIpAddress, failureState);
                }

                // Failures during an active lockout neither count nor extend it.
                if (failureState.LockedUntilUtc > nowUtc)
                {
                    return false;
                }

                // A lapsed lockout is cleared, so this failure starts a fresh count.
                if (failureState.LockedUntilUtc != DateTime.MinValue)
                {
                    failureState.LockedUntilUtc = DateTime.MinValue;
                }

                RemoveExpiredFailures(failureState, nowUtc);
                failureState.FailureTimes.Add(nowUtc);
                failureState.LastFailureUtc = nowUtc;

                // The count is at least 1 here, so a maximumFailures of 1 or less locks on the
                // first failure.
                if (failureState.FailureTimes.Count < maximumFailures)
                {
                    return false;
                }

                failureState.FailureTimes.Clear();
                failureState.LockedUntilUtc = nowUtc.Add(lockoutDuration);
                return true;
            }
        }

        /// <summary>
        /// The cutoff is strict. With a 30 s window at 12:00:30, a failure at 12:00:00 stays and
        /// one at 11:59:59 is removed.
        /// </summary>
        private void RemoveExpiredFailures(IpAddressFailureState failureState, DateTime nowUtc)
        {
            DateTime oldestFailure = nowUtc.Subtract(m_FailureWindow);
            failureState.FailureTimes.RemoveAll(failureTime => failureTime < oldestFailure);
        }

        /// <summary>
        /// Entries with any LockedUntilUtc set, including lapsed ones, are skipped here. Keys are
        /// collected first because the dictionary cannot be modified while it is being enumerated.
        /// </summary>
        private void SweepStaleEntries(DateTime nowUtc)
        {
            var staleEntries = new List<string>();

            foreach (KeyValuePair<string, IpAddressFailureState> entry in m_IpAddressFailures)
            {
                IpAddressFailureState failureState = entry.Value;
                if (failureState.LockedUntilUtc != DateTime.MinValue)
                {
                    continue;
                }

                RemoveExpiredFailures(failureState, nowUtc);
                if (failureState.FailureTimes.Count == 0)
                {
                    staleEntries.Add(entry.Key);
                }
            }

            foreach (string staleEntry in staleEntries)
            {
                m_IpAddressFailures.Remove(staleEntry);
            }
        }

        /// <summary>
        /// Below capacity, this returns true without removing anything. Otherwise it removes the
        /// entry with the earliest LastFailureUtc among those not actively locked, and lapsed
        /// lockouts qualify. On a tie, the first entry enumerated wins.
        /// </summary>
        private bool EvictOldestUnlockedEntry(DateTime nowUtc)
        {
            if (m_IpAddressFailures.Count < m_MaximumTrackedIpAddresses)
            {
                return true;
            }

            string oldestEntry = null;
            DateTime oldestFailure = DateTime.MaxValue;

            foreach (KeyValuePair<string, IpAddressFailureState> entry in m_IpAddressFailures)
            {
                IpAddressFailureState failureState = entry.Value;

                if (failureState.LockedUntilUtc > nowUtc)
                {
                    continue;
                }

                if (failureState.LastFailureUtc < oldestFailure)
                {
                    oldestEntry = entry.Key;
                    oldestFailure = failureState.LastFailureUtc;
                }
            }

            if (oldestEntry == null)
            {
                return false;
            }

            m_IpAddressFailures.Remove(oldestEntry);
            return true;
        }

        private static void ValidateClientIpAddress(string clientIpAddress)
        {
            IPAddress parsedAddress;
            if (!IPAddress.TryParse(clientIpAddress, out parsedAddress))
            {
                throw new ArgumentException("A valid IP address is required.", "clientIpAddress");
            }
        }
    }
}
