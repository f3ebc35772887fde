/*
 * Implements a single menu page. A builder configures it through the Add, Activate and Make
 * methods, and the owning group or page then reads its display and flags and forwards button
 * interactions to it. Each interaction first runs any action registered for it, then lets the base
 * class request a transition to a linked component. The configuration fields are written only by
 * the setup methods and read only by the overrides. Go-back requests go to the delegate supplied
 * at construction.
 */
using System;
using System.Collections.Generic;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;

namespace Ion.Services.Core.BodyCamService.Bwc2025Menu.Components
{
    /// <summary>
    /// The Menu Component holds the following:
    /// - A Display Screen
    /// </summary>
    internal class MenuComponent : TransitionableMenuComponent
    {
        /// <summary>
        /// Holds one action per interaction; AddMenuAction uses Dictionary.Add, so registering a
        /// second action for the same interaction throws ArgumentException.
        /// </summary>
        private Dictionary<MenuInteraction, Action> m_MenuAction;
        /// <summary>
        /// ActivateMenuTimedTransition sets this together with m_DelayedMenuTransistionEnabled, and
        /// HasDelayedMenuTransistion only reports it; this class starts no timer.
        /// </summary>
        private int m_DelayedMenuTransistionMs;

        /// <summary>
        /// GetDisplay throws while this is null, and MenuPageBuilder.Build rejects a component
        /// whose HasDisplay is false.
        /// </summary>
        private DisplayScreen m_DisplayScreen;
        private RefreshDisplayDelegate m_RefreshDisplay;

        private Action m_OnEnterAction;
        private Action m_OnExitAction;

        private bool m_AnimationEnabled;
        private bool m_StayActiveEnabled;
        private bool m_DelayedMenuTransistionEnabled;
        private bool m_UncancellableEnabled;

        public MenuComponent(GoBackFunctionDelegate goBackFunction) : base(goBackFunction)
        {
            m_MenuAction = new Dictionary<MenuInteraction, Action>();
            m_DelayedMenuTransistionMs = 0;

            m_RefreshDisplay = null;
            m_DisplayScreen = null;

            m_OnEnterAction = null;
            m_OnExitAction = null;

            m_AnimationEnabled = false;
            m_StayActiveEnabled = false;
            m_DelayedMenuTransistionEnabled = false;
            m_UncancellableEnabled = false;
        }

        /// <summary>
        /// Releases actions and callbacks only when disposing; the display reference stays, and the
        /// base class releases the transition table.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_MenuAction.Clear();
                m_MenuAction = null;
                m_RefreshDisplay = null;

                m_OnEnterAction = null;
                m_OnExitAction = null;
            }

            base.Dispose(disposing);
        }

        ~MenuComponent()
        {
            Dispose(false);
        }

        public void AddMenuAction(MenuInteraction interaction, Action action)
        {
            m_MenuAction.Add(interaction, action);
        }

        public void ActivateMenuTimedTransition(int ms)
        {
            m_DelayedMenuTransistionMs = ms;
            m_DelayedMenuTransistionEnabled = true;
        }

        public void AddDisplay(DisplayScreen displayScreen)
        {
            m_DisplayScreen = displayScreen;
        }

        public void ActivateOnEnterAction(Action action)
        {
            m_OnEnterAction = action;
        }

        public void ActivateOnExitAction(Action action)
        {
            m_OnExitAction = action;
        }

        public void ActivateAnimation()
        {
            m_AnimationEnabled = true;
        }

        public void ActivateStayAlive()
        {
            m_StayActiveEnabled = true;
        }

        public void MakeUncancellable()
        {
            m_UncancellableEnabled = true;
        }

        public void AddDisplayRefresh(RefreshDisplayDelegate refreshDisplayDelegate)
        {
            m_RefreshDisplay = refreshDisplayDelegate;
        }

        public bool HasDisplay()
        {
            return m_DisplayScreen != null;
        }

        public override void OnMenuEnter()
        {
            m_OnEnterAction?.Invoke();
        }

        public override void OnMenuExit()
        {
            m_OnExitAction?.Invoke();
        }

        /// <summary>
        /// The action runs before the transition check, and both can fire for one interaction. For
        /// example, if Select has an action and a linked component, the action runs, the transition
        /// is requested, and the result is true.
        /// </summary>
        public override void TriggerInteraction(MenuInteraction interaction, out bool userInteractionChangedComponent)
        {
            bool interactionChangedComponent = false;

            if (m_MenuAction.TryGetValue(interaction, out var action))
            {
                action();
                interactionChangedComponent = true;
            }

            TriggerTransitionIfInteractionPresent(interaction, out bool interactionComponentChanged);

            userInteractionChangedComponent = interactionChangedComponent || interactionComponentChanged;
        }

        public override DisplayScreen GetDisplay(string language, int frameNumber)
        {
            if (m_DisplayScreen == null)
            {
                throw new InvalidOperationException("Display screen was not available for the menu component");
            }

            // When creating the MenuComponent this becomes optional
            m_RefreshDisplay?.Invoke(language, frameNumber);

            // The same instance is returned on every call, after the optional refresh callback has
            // run with the given language and frame number.
            return m_DisplayScreen;
        }

        public override bool HasAnimation()
        {
            return m_AnimationEnabled;
        }

        public override bool HasDelayedMenuTransistion(out int transistionMs)
        {
            transistionMs = m_DelayedMenuTransistionMs;
            return m_DelayedMenuTransistionEnabled;
        }

        public override bool IsStayActiveComponent()
        {
            return m_StayActiveEnabled;
        }

        public override bool IsUncancellable()
        {
            return m_UncancellableEnabled;
        }

        /// <summary>
        /// Returning false makes MenuComponentGroup handle go-back itself instead of delegating
        /// here, and it does not record a return target when moving to this page.
        /// </summary>
        public override bool IsComponentContainer()
        {
            return false;
        }

        /// <summary>
        /// MenuPageBuilder supplies the enclosing group's GoBackFunction or the page's delegate at
        /// construction; the focus-lost result is discarded.
        /// </summary>
        public override void SignalGoBack()
        {
            TriggerGoBack(out bool focusLost);
        }
    }
}
