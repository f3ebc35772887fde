/*
 * Base class for function-key scenarios; each subclass sets an identifier and triggers and
 * implements Run. Evaluate moves every trigger's state forward with the current key snapshot. It
 * returns the trigger whose duration is valid and whose match began most recently, or null. The
 * services used by Run and the allow checks are resolved through ServiceManager on first use and
 * then cached.
 */
using System.Collections.Generic;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Services.Core.Common.FunctionKeyScenario;
using Ion.Services.Core.Common;
using Ion.Services.Core.PerceptServices.Common;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    public abstract class FunctionKeyScenario : IFKScenarioDescription
    {
        /// <summary>
        /// Each service field stays null until first use, and it is looked up again on every access
        /// while the lookup keeps returning null.
        /// </summary>
        private ISystemService m_SystemService;
        private IBodyCamService m_BodyCamService;
        private IPerceptDisplayScreens m_Display;
        private IServiceManager m_ServiceManager;
       
        #region Public members

        public string Identifier { get; protected set; }
        /// <summary>
        /// This is set from outside the class, and triggers read it through their IsAllowedFunc
        /// lambdas at each evaluation.
        /// </summary>
        public bool Docked { get; set; }
        public IReadOnlyList<FKTriggerDefinition> Triggers { get; protected set; } =
            global::System.Array.AsReadOnly(global::System.Array.Empty<FKTriggerDefinition>());

        /// <summary>
        /// Returns the same list typed as interface triggers; IReadOnlyList is covariant, so
        /// nothing is copied.
        /// </summary>
        IReadOnlyList<IFKTriggerDescription> IFKScenarioDescription.Triggers => Triggers;

        protected FunctionKeyScenario(string identifier)
        {
            Identifier = identifier;
        }

        public ISystemService System
        {
            get
            {
                // The service is found by name and cast with as, so a service that is not
                // registered, or one of another type, gives null.
                m_SystemService ??= ServiceManager.GetInstance().GetService("SystemService") as ISystemService;
                return m_SystemService;
            }
        }

        public IBodyCamService BodyCam
        {
            get
            {
                m_BodyCamService ??= ServiceManager.GetInstance().GetService<IBodyCamService>();
                return m_BodyCamService;
            }
        }

        public IPerceptDisplayScreens Display
        {
            get
            {
                m_Display ??= PerceptDisplayScreens.GetInstance();
                return m_Display;
            }
        }
        public IServiceManager Service => m_ServiceManager ??= ServiceManager.GetInstance();

        #endregion
        #region Methods

        public virtual FKTriggerDefinition Evaluate(HashSet<int> involvedKeys, bool isFullyPressed)
        {
            FKTriggerDefinition winner = null;

            foreach (var trigger in Triggers)
            {
                // Each trigger is updated before any skip, so every trigger's state moves forward
                // on every call, including triggers that lose.
                trigger.UpdateState(involvedKeys, isFullyPressed);

                if (!trigger.MatchStart.HasValue) continue;

                if (!trigger.IsDurationValid()) continue;

                // The comparison is strict, so on equal start times the trigger earlier in the
                // list keeps winning. For example, valid matches that started at t=100 and t=400
                // return the one from t=400.
                if (winner != null && trigger.MatchStart.Value <= winner.MatchStart.Value) continue;

                winner = trigger;
            }

            // Returns null when no trigger has a valid duration.
            return winner;
        }

        /// <summary>
        /// Resets all triggers state
        /// </summary>
        public void ResetAllTriggers()
        {
            // Clears every MatchStart without checking keys or allow conditions.
            foreach (var trigger in Triggers)
                trigger.Reset();
        }

        #endregion

        public abstract void Run();
    }
}
