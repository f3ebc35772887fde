using Ion.Services.Core.Oled;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Components
{
    /// <summary>
    /// A collection of menu components that forms a menu.
    /// <br/><br/>
    /// Unlike <c>MenuComponentContainer</c>, this component group
    /// offers multiple layers of <c>IMenuComponent</c>. 
    /// </summary>
    internal class MenuComponentGroup : TransitionableMenuComponent
    {
        private IMenuComponent m_CurrentComponent;

        private MenuInteraction m_GroupCyclingInteraction;
        private IMenuComponent m_GroupCyclingComponent;

        private Stack<IMenuComponent> m_ComponentStack;

        private IMenuComponent m_GoBackComponent;

        /// <summary>
        /// Constructor to create a menu component group.
        /// <br/><br/>
        /// This constructor will also call the constructor of <c>TransitionableMenuComponent</c>.
        /// </summary>
        public MenuComponentGroup(GoBackFunctionDelegate goBackFunction) :
            base(goBackFunction)
        {
            m_ComponentStack = new Stack<IMenuComponent>();

            m_CurrentComponent = null;

            m_GoBackComponent = null;
            m_GroupCyclingInteraction = MenuInteraction.None;
            m_GroupCyclingComponent = null;
        }

        /// <summary>
        /// Deconstructor, called when dereferenced before the garbage collector collects it.
        /// This will call the Dispose method to free up the memory.
        /// </summary>
        ~MenuComponentGroup()
        {
            Dispose(false);
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the stacked components are disposed here. Components reachable only through
                // transitions are not disposed by this group.
                foreach (IMenuComponent component in m_ComponentStack)
                {
                    component.Dispose();
                }

                m_ComponentStack.Clear();
                m_ComponentStack = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Insert a new component on top layer of this menu group.
        /// </summary>
        /// <param name="menuComponent">
        /// The new component to insert on top of this menu group.
        /// </param>
        public void StackUp(IMenuComponent menuComponent)
        {
            m_ComponentStack.Push(menuComponent);
        }

        /// <summary>
        /// Get the component transition function that other menu
        /// component use to transition the state to this menu group.
        /// </summary>
        /// <returns>
        /// The component transition delegate function pointer
        /// <c>componentGroupComponentTransition</c>.
        /// </returns>
        public ComponentTransitionRequestDelegate GetComponentGroupComponentTransition()
        {
            return ComponentGroupComponentTransition;
        }

        /// <summary>
        /// Get the go back function that other menu component use
        /// to go back to this menu group.
        /// </summary>
        /// <returns>
        /// The component transition delegate function pointer
        /// <c>goBackFunction</c>.
        /// </returns>
        public GoBackFunctionDelegate GetGoBackFunction()
        {
            return GoBackFunction;
        }

        /// <inheritdoc/>
        public override DisplayScreen GetDisplay(string language, int frameNumber)
        {
            // m_CurrentComponent stays null until OnMenuEnter runs, so this and the other
            // forwarding members need the group to have been entered first.
            return m_CurrentComponent.GetDisplay(language, frameNumber);
        }
        /// <inheritdoc/>
        public override void OnMenuEnter()
        {
            // Enumerating a Stack runs from the top down, so First() returns the component most
            // recently passed to StackUp. It throws InvalidOperationException if StackUp was never
            // called.
            m_CurrentComponent = m_ComponentStack.First();
            m_CurrentComponent.OnMenuEnter();
        }
        /// <inheritdoc/>
        public override void OnMenuExit()
        {
            m_CurrentComponent.OnMenuExit();
        }
        /// <inheritdoc/>
        public override void TriggerInteraction(MenuInteraction interaction, out bool userInteractionChangedComponent)
        {
            // Group cycling is checked before the transition table and before the current
            // component sees the interaction. It defaults to MenuInteraction.None, and it is
            // blocked while the current component reports itself uncancellable.
            if (interaction == m_GroupCyclingInteraction &&
                !m_CurrentComponent.IsUncancellable())
            {
                TriggerTransistion(m_GroupCyclingComponent);
                userInteractionChangedComponent = true;
                return;
            }

            // This group's own transitions take priority. The current component receives the
            // interaction only when no transition was triggered here.
            if (!TriggerTransitionIfInteractionPresent(interaction, out userInteractionChangedComponent))
            {
                m_CurrentComponent.TriggerInteraction(interaction, out userInteractionChangedComponent);
            }
        }
        /// <inheritdoc/>
        public override bool HasAnimation()
        {
            return m_CurrentComponent.HasAnimation();
        }
        /// <inheritdoc/>
        public override bool HasDelayedMenuTransistion(out int transistionMs)
        {
            return m_CurrentComponent.HasDelayedMenuTransistion(out transistionMs);
        }
        /// <inheritdoc/>
        public override bool IsStayActiveComponent()
        {
            return m_CurrentComponent.IsStayActiveComponent();
        }
        /// <inheritdoc/>
        public override bool IsUncancellable()
        {
            return m_CurrentComponent.IsUncancellable();
        }
        /// <inheritdoc/>
        public override bool IsComponentContainer()
        {
            return true;
        }

        /// <summary>
        /// Set the triggering interaction for the group cycling.
        /// <br/><br/>
        /// These two values will not be reset by other interactions.
        /// </summary>
        /// <param name="interaction">
        /// The specific menu interaction enum <c>MenuInteraction</c>.
        /// </param>
        /// <param name="component">
        /// The component that this menu group will cycle to
        /// after the menu component receives the interaction.
        /// </param>
        public void SetGroupCyclingInteraction(MenuInteraction interaction, IMenuComponent component)
        {
            m_GroupCyclingInteraction = interaction;
            m_GroupCyclingComponent = component;
        }

        /// <inheritdoc/>
        public override void SignalGoBack()
        {
            // A nested container gets the go-back first, so only the innermost level steps back
            // and outer groups keep their screen.
            if (m_CurrentComponent.IsComponentContainer())
            {
                m_CurrentComponent.SignalGoBack();
                return;
            }

            TriggerGoBack(out _);
        }

        /// <summary>
        /// Delegate method that responses to the component transition request to go back
        /// <c>m_GoBackComponent</c>.
        /// </summary>
        private void GoBackFunction(out bool focusLost)
        {
            if (m_GoBackComponent == null)
            {
                throw new InvalidOperationException("Trying to go back into a null component.");
            }

            // The restored component is entered here, and the calling child has lost focus, so
            // it does not re-enter its own component.
            m_CurrentComponent = m_GoBackComponent;

            focusLost = true;
            m_CurrentComponent.OnMenuEnter();
        }
        /// <summary>
        /// Delegate method that response to the component transition request to the specified component.
        /// </summary>
        /// <param name="component">
        /// The component that would like to transition to.
        /// </param>
        private void ComponentGroupComponentTransition(IMenuComponent component)
        {
            bool unusedBool = false;

            // The outgoing component always gets OnMenuExit before the switch, including for
            // wrap-around and go-back.
            m_CurrentComponent.OnMenuExit();

            // all components transition to this menu comopnent through
            // the component transition request initiated in the component
            // stack.

            // if it is a wrap around, then transition by going back to the
            // bottom of the stack.
            if (component is MenuWrapAroundComponent)
            {
                // This uses the same entry component as OnMenuEnter, which is the last one
                // stacked.
                m_CurrentComponent = m_ComponentStack.First();
            }
            // from a sub component, going back is handed to the go back
            // function this group was created with.
            else if (component is MenuGoBackComponent)
            {
                // If the go-back function reports focus lost, OnMenuEnter is skipped below,
                // because focus has left this group.
                TriggerGoBack(out unusedBool);
            }
            // a general component
            else
            {
                if (component.IsComponentContainer())
                {
                    // The opener is remembered only when entering a container, so going back
                    // returns to the screen that opened it. Each new container overwrites it, so
                    // only one level is kept.
                    m_GoBackComponent = m_CurrentComponent;
                }

                m_CurrentComponent = component;
            }

            if (!unusedBool)
            {
                m_CurrentComponent.OnMenuEnter();
            }
        }
    }
}
