using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;

namespace Ion.Services.Core.BodyCamService.Bwc2025Menu.Components
{
    /// <summary>
    /// The purpose of this class is to provide an entire component logic
    /// thus being able to provide an isolated context of MenuComponents orderly
    /// in a stack manner.
    ///
    /// For instance: Assume a menu for wifi only configuration with the following possible interactions.
    /// (Not considering a LowPower State)
    /// - Down / Up Interaction: If a session of Wifi is already been activated, provide a way to cycle between
    /// different components (IP Address, MAC Address).
    /// - Select Interaction: Go to a MenuComponent that provides a different context for the current menu command.
    ///   - Switch On/Off Wifi        (TransitionableMenuComponent)
    ///   - Scan for Wifi             (Action)
    ///   - Introduce Wifi Param      (Time Out)
    /// </summary>
    internal class MenuComponentGroup : TransitionableMenuComponent
    {
        /// <summary>
        /// This is null until OnMenuEnter, so display and flag queries before entry throw.
        /// </summary>
        private IMenuComponent m_CurrentComponent;
        private MenuInteraction m_GroupCyclingInteraction;
        private IMenuComponent m_GroupCyclingComponent;

        private Stack<IMenuComponent> m_ComponentStack;

        /// <summary>
        /// Set only when focus moves into a nested container. Going back before that throws.
        /// </summary>
        private IMenuComponent m_GoBackComponent;

        public MenuComponentGroup(GoBackFunctionDelegate goBackFunction) : base(goBackFunction)
        {
            m_ComponentStack = new Stack<IMenuComponent>();
            m_CurrentComponent = null;
            m_GoBackComponent = null;

            m_GroupCyclingInteraction = MenuInteraction.None;
            m_GroupCyclingComponent = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // This disposes every stacked page, including marker components. Nested groups
                // dispose their own children.
                foreach (var comp in m_ComponentStack)
                {
                    comp.Dispose();
                }

                m_ComponentStack.Clear();
                m_ComponentStack = null;
            }

            base.Dispose(disposing);
        }

        ~MenuComponentGroup()
        {
            Dispose(false);
        }

        public void StackUp(IMenuComponent menuComponent)
        {
            m_ComponentStack.Push(menuComponent);
        }

        public ComponentTransitionRequestDelegate GetComponentGroupComponentTransition()
        {
            return ComponentGroupComponentTransition;
        }

        public GoBackFunctionDelegate GetGoBackFunction()
        {
            return GoBackFunction;
        }

        public override DisplayScreen GetDisplay(string language, int frameNumber)
        {
            return m_CurrentComponent.GetDisplay(language, frameNumber);
        }

        public override void OnMenuEnter()
        {
            // First() on a Stack gives the most recently pushed item and throws if the group is
            // empty.
            m_CurrentComponent = m_ComponentStack.First();
            m_CurrentComponent.OnMenuEnter();
        }

        public override void OnMenuExit()
        {
            m_CurrentComponent.OnMenuExit();
        }

        public override void TriggerInteraction(MenuInteraction interaction, out bool userInteractionChangedComponent)
        {
            // The cycling interaction leaves the whole group unless the current page is
            // uncancellable. In that case the interaction falls through to the normal handling.
            if (interaction == m_GroupCyclingInteraction && !m_CurrentComponent.IsUncancellable())
            {
                TriggerTransistion(m_GroupCyclingComponent);
                userInteractionChangedComponent = true;
            }
            else if (!TriggerTransitionIfInteractionPresent(interaction, out userInteractionChangedComponent))
            {
                // Group-level links take priority over the current child's own links.
                m_CurrentComponent.TriggerInteraction(interaction, out userInteractionChangedComponent);
            }
        }

        public override bool HasAnimation()
        {
            return m_CurrentComponent.HasAnimation();
        }

        public override bool HasDelayedMenuTransistion(out int transistionMs)
        {
            return m_CurrentComponent.HasDelayedMenuTransistion(out transistionMs);
        }

        public override bool IsStayActiveComponent()
        {
            return m_CurrentComponent.IsStayActiveComponent();
        }

        public override bool IsUncancellable()
        {
            return m_CurrentComponent.IsUncancellable();
        }

        public override bool IsComponentContainer()
        {
            return true;
        }

        public void SetGroupCyclingInteraction(MenuInteraction interaction, IMenuComponent component)
        {
            m_GroupCyclingInteraction = interaction;
            m_GroupCyclingComponent = component;
        }

        public override void SignalGoBack()
        {
            // Go-back is passed down to the deepest container that currently has a nested
            // container focused.
            if (m_CurrentComponent.IsComponentContainer())
            {
                m_CurrentComponent.SignalGoBack();
            }
            else
            {
                TriggerGoBack(out bool focusLost);
            }
        }
        /// <summary>
        /// This restores the remembered container and calls its OnMenuEnter; the calling child
        /// has lost focus.
        /// </summary>
        private void GoBackFunction(out bool focusLost)
        {
            if (m_GoBackComponent == null)
            {
                throw new InvalidOperationException("Trying to go back into a null component.");
            }

            m_CurrentComponent = m_GoBackComponent;
            focusLost = true;
            m_CurrentComponent.OnMenuEnter();
        }

        private void ComponentGroupComponentTransition(IMenuComponent component)
        {
            bool focusLost = false;

            // The old child exits before the marker check, so markers also trigger the exit.
            m_CurrentComponent.OnMenuExit();
            if (component is MenuWrapAroundComponent)
            {
                m_CurrentComponent = m_ComponentStack.First();
            }
            else if (component is MenuGoBackComponent)
            {
                // The parent's go-back runs here, and focusLost reports whether this group kept
                // focus.
                TriggerGoBack(out focusLost);
            }
            else
            {
                if (component.IsComponentContainer())
                {
                    // Only containers are remembered as go-back targets. Moving between plain
                    // pages keeps the earlier target.
                    m_GoBackComponent = m_CurrentComponent;
                }

                m_CurrentComponent = component;
            }

            // TriggerGoBack handles OnMenuEnter, so do not call OnMenuEnter when focus was lost.
            if (!focusLost)
            {
                // This enters the new current component; a container restarts at its top page.
                m_CurrentComponent.OnMenuEnter();
            }
        }
    }
}
