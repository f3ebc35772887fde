using Ion.Services.Core.Oled;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using System;
using System.Collections.Generic;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Components
{
    /// <summary>
    /// Menu components that can transition to another.
    /// <br/><br/>
    /// Keeps track of the interaction, component, and component transition request function pointer.
    /// When a user interaction is received, it checks if the interaction has a corresponding
    /// component to transition to and optional resolver to conditionally allow/disallow transition.
    /// </summary>
    internal abstract class TransitionableMenuComponent : IMenuComponent
    {
        /// <summary>
        /// Each interaction maps to candidate target components, and each target has an optional
        /// condition. A null condition means the transition always happens.
        /// </summary>
        private Dictionary<MenuInteraction, Dictionary<IMenuComponent, Func<bool>?>>? m_MenuInteraction;
        private ComponentTransitionRequestDelegate? m_ComponentTransitionRequest;

        private GoBackFunctionDelegate? m_GoBackFunction;

        /// <inheritdoc/>
        public abstract void OnMenuEnter();
        /// <inheritdoc/>
        public abstract void OnMenuExit();
        /// <inheritdoc/>
        public abstract void TriggerInteraction(MenuInteraction interaction, out bool userInteractionChangedComponent);
        /// <inheritdoc/>
        public abstract DisplayScreen GetDisplay(string language, int frameNumber);
        /// <inheritdoc/>
        public abstract bool HasAnimation();
        /// <inheritdoc/>
        public abstract bool HasDelayedMenuTransistion(out int transistionMs);
        /// <inheritdoc/>
        public abstract bool IsStayActiveComponent();
        /// <inheritdoc/>
        public abstract bool IsUncancellable();
        /// <inheritdoc/>
        public abstract void SignalGoBack();
        /// <inheritdoc/>
        public abstract bool IsComponentContainer();

        /// <summary>
        /// Constructor to create a transitionable menu component.
        /// </summary>
        protected TransitionableMenuComponent(GoBackFunctionDelegate goBackFunction)
        {
            // The transition request starts unset. It must be supplied through
            // AddComponentTransitionRequest before any transition can run.
            m_MenuInteraction = new Dictionary<MenuInteraction, Dictionary<IMenuComponent, Func<bool>?>>();
            m_ComponentTransitionRequest = null;

            m_GoBackFunction = goBackFunction;
        }

        /// <summary>
        /// Called when deallocated, routine to call deconstruction to free memory.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Managed cleanup has already run, so the finalizer is suppressed to avoid a second
            // Dispose(false).
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Dispose method for any inheritance to override and implement.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> if the instance needs to freed; else <c>false</c>.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // After this, the maps and delegates are null. Any later AddMenuComponent,
                // TriggerTransistion, TriggerGoBack or interaction lookup throws
                // NullReferenceException.
                foreach (Dictionary<IMenuComponent, Func<bool>?> map in m_MenuInteraction.Values)
                {
                    map.Clear();
                }
                m_MenuInteraction.Clear();
                m_MenuInteraction = null;

                m_GoBackFunction = null;
                m_ComponentTransitionRequest = null;
            }
        }
        /// <summary>
        /// Deconstructor, called when dereferenced before the garbage collector collects it.
        /// This will call the Dispose method to free up the memory.
        /// </summary>
        ~TransitionableMenuComponent()
        {
            Dispose(false);
        }

        /// <summary>
        /// Add the transition component and corresponding triggering user interaction.
        /// <br/><br/>
        /// Adding a transition component will not check or remove/overwrite existing ones.
        /// </summary>
        /// <param name="interaction">
        /// The specific menu interaction enum <c>MenuInteraction</c>.
        /// </param>
        /// <param name="component">
        /// The component that this component will transition to after
        /// the component receives the interaction.
        /// </param>
        /// <param name="action">
        /// Should return true when transition should occur; else false
        /// if transition should fail.
        /// </param>
        public void AddMenuComponent(MenuInteraction interaction, IMenuComponent component, Func<bool>? action = null)
        {
            // The inner map is created lazily, the first time an interaction is registered.
            if (m_MenuInteraction.TryGetValue(interaction, out Dictionary<IMenuComponent, Func<bool>?>? map))
            {
                // Dictionary.Add throws ArgumentException if the same component is registered
                // twice for one interaction. Different components under one interaction are kept
                // as alternatives.
                map.Add(component, action);
                return;
            }

            Dictionary<IMenuComponent, Func<bool>?> dictionary = new Dictionary<IMenuComponent, Func<bool>?>()
            {
                { component, action }
            };

            m_MenuInteraction.Add(interaction, dictionary);
        }
        
        /// <summary>
        /// Add the transition component request delegate function pointer.
        /// <br/><br/>
        /// The transition request must be added in order for this component
        /// to be able to transition to another one. Also, should only add once.
        /// </summary>
        /// <param name="componentTransitionRequest">
        /// Given the component will transition to, transition the state
        /// to, should be managed by the owner.
        /// <br/><br/>
        /// See the documentation for the <c>ComponentTransitionRequestDelegate</c>.
        /// </param>
        public void AddComponentTransitionRequest(ComponentTransitionRequestDelegate componentTransitionRequest)
        {
            // A second call replaces the earlier delegate rather than adding to it.
            m_ComponentTransitionRequest = componentTransitionRequest;
        }

        /// <summary>
        /// Check if the component transition request has been set.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the component transition request has been set;
        /// else <c>false</c>.
        /// </returns>
        public bool HasComponentTransitionRequest()
        {
            return m_ComponentTransitionRequest != null;
        }

        /// <summary>
        /// Trigger the transition to the specified component, managed
        /// by the component transition request methods.
        /// </summary>
        /// <param name="component">
        /// The parsed in component will should perform the transition
        /// the state of the menus in its owner.
        /// </param>
        protected void TriggerTransistion(IMenuComponent component)
        {
            // This throws NullReferenceException if no transition request was set.
            m_ComponentTransitionRequest.Invoke(component);
        }
        /// <summary>
        /// Trigger the go back to the previous component.
        /// </summary>
        /// <param name="focusLost">
        /// The delegate function may set a Boolean as true if focus is lost after
        /// going back to the previous component.
        /// </param>
        protected void TriggerGoBack(out bool focusLost)
        {
            // The go-back delegate given to the constructor decides focusLost. For example,
            // MenuComponentGroup.GoBackFunction always sets it to true.
            m_GoBackFunction.Invoke(out focusLost);
        }
        /// <summary>
        /// Check if the interaction has an corresponding component to
        /// transition to and the @param CheckCondition callback
        /// returns true. 
        /// <br/><br/>
        /// If so, it will trigger the transition and return true.
        /// </summary>
        /// <param name="interaction">
        /// The user interaction to check if has a corresponding
        /// component to transistion to.
        /// </param>
        /// <param name="userInteractionChangedComponent">
        /// The return value to be sent back to the top want, to be determined
        /// if the states should perform/request to be updated on/by all components.
        /// </param>
        /// <returns>
        /// <c>true</c> if the interaction has been found and the component transition
        /// has been triggered; else <c>false</c> if the interaction was not found
        /// or the @param CheckCondition callback of the checking component returns
        /// false.
        /// </returns>
        protected bool TriggerTransitionIfInteractionPresent(MenuInteraction interaction,
            out bool userInteractionChangedComponent)
        {
            if (m_MenuInteraction.TryGetValue(interaction, out Dictionary<IMenuComponent, Func<bool>?>? map))
            {
                /**
                 * Here is the list of the dictionary map of the components with interactions:
                 * ---------------------------------------------------------------------
                 * | [Interaction] | [Component] | [CheckCondition (returns boolean)]  |
                 * ---------------------------------------------------------------------
                 * |       .       |      .      |                  .                  |
                 * |       .       |      .      |                  .                  |
                 * ---------------------------------------------------------------------
                 *                 ^             ^---------------------|
                 *    Loop          \A           \ Check if true      \ If false,     \ If true,
                 *    for each keys   Self-documented                   continue        terminate
                 */

                foreach (KeyValuePair<IMenuComponent, Func<bool>?> pair in map)
                {
                    // The first entry in enumeration order whose condition is null or returns true
                    // wins. Conditions on the remaining entries are never evaluated. If every
                    // condition returns false, nothing happens and the method falls through to
                    // return false.
                    if (pair.Value == null || pair.Value())
                    {
                        // The owner's delegate performs the state change. Here, this component
                        // only names the target.
                        m_ComponentTransitionRequest.Invoke(pair.Key);

                        userInteractionChangedComponent = true;
                        return true;
                    }
                }
            }

            // Returning false lets the caller pass the interaction on to its current component
            // instead.
            userInteractionChangedComponent = false;
            return false;
        }
    }
}
