/*
 * Holds one key-combination trigger and tracks whether it is currently matched. UpdateState starts
 * a match when the involved keys fit and are fully pressed. It clears the match when the keys stop
 * fitting, the trigger is not allowed, or the keys are no longer fully pressed before MinDelay.
 * IsDurationValid then checks the time since the match began against MinDelay and MaxDelay.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ion.Services.Core.Common.FunctionKeyScenario;
using Ion.Services.Core.Common;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    public class FKTriggerDefinition : IFKTriggerDescription
    {
        #region Public members
        #region Properties

        /// <summary>
        /// With the empty default, an AnySinglePress trigger never matches, and any other match
        /// type matches only an empty key set.
        /// </summary>
        public IReadOnlyList<int> Keys { get; set; } = Array.Empty<int>();

        public FKKeyMatchType MatchType { get;  set; }

        public int MinDelay { get; set; } = 0;

        public int MaxDelay { get; set; } = int.MaxValue;

        public FKHapticTriggerMode HapticMode { get; set; } = FKHapticTriggerMode.None;
        public PredifinedHapticsPattern HapticsPattern { get; set; } = PredifinedHapticsPattern.ButtonPressed;

        public FKTriggerRunMode TriggerMode { get; set; }
        /// <summary>
        /// Each trigger sets its own condition, and it is evaluated on every UpdateState call.
        /// </summary>
        public Func<bool> IsAllowedFunc { get; set; } = () => true;

		#region Internal members
		
		/// <summary>
		/// Holds the UTC time at which the keys first matched while fully pressed; it is null when
		/// no match is in progress.
		/// </summary>
		public DateTime? MatchStart { get; private set; }
		/// <summary>
		/// A null IsAllowedFunc counts as not allowed.
		/// </summary>
		public bool IsAllowed => IsAllowedFunc?.Invoke() ?? false;

		#endregion
		#endregion

		#region Methods
		/// <summary>
		/// Can change the state: success, failure or not match and reset MatchStart
		/// </summary>
		public void UpdateState(HashSet<int> involvedKeys, bool isFullyPressed)
        {

            if (!AreKeysMatching(involvedKeys) || !IsAllowed)
            {
                Reset();
                return;
            }

            // A match starts only on a fully pressed call. A call that is not fully pressed, with
            // no match in progress, changes nothing.
            if (!MatchStart.HasValue)
            {
                if (isFullyPressed) MatchStart = DateTime.UtcNow;
                return;
            }

            if (!isFullyPressed)
            {
                var elapsedSince = (DateTime.UtcNow - MatchStart.Value).TotalMilliseconds;

                // For example, with MinDelay 5000 and a match started at t=0, a not-fully-pressed
                // call at t=3000 clears the match, while the same call at t=6000 keeps MatchStart.
                if (elapsedSince < MinDelay)
                    Reset();
            }
        }

        private bool AreKeysMatching(HashSet<int> activeKeys)
        {
            int keysCount = activeKeys.Count;

            // For any type other than AnySinglePress, the involved keys must equal Keys: same
            // count, and every key present. AnySinglePress needs exactly one involved key, and
            // that key must be in Keys.
            return MatchType != FKKeyMatchType.AnySinglePress
                ? keysCount == Keys.Count && Keys.All(activeKeys.Contains)
                : keysCount == 1 && Keys.Any(activeKeys.Contains);
        }

        public bool IsDurationValid()
        {
            if (!MatchStart.HasValue) return false;
            double elapsed = (DateTime.UtcNow - MatchStart.Value).TotalMilliseconds;
            // The lower bound is inclusive and the upper exclusive. With MinDelay 0 and MaxDelay
            // 3000, 2999 ms is valid and 3000 ms is not.
            return elapsed >= MinDelay && elapsed < MaxDelay;
        }

        public void Reset() => MatchStart = null;

        #endregion
        #endregion

    }
}
