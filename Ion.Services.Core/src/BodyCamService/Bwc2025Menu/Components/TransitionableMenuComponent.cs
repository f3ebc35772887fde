/*
 * Base for menu pages and groups. It keeps a table of candidate target components per interaction,
 * each with an optional guard, plus two delegates: one requests a transition to a component and
 * one goes back. Subclasses call TriggerTransitionIfInteractionPresent from TriggerInteraction and
 * TriggerGoBack from SignalGoBack. The go-back delegate comes from the constructor, but the
 * transition delegate must be set through AddComponentTransitionRequest before any transition
 * fires; MenuPageBuilder sets it in Build and StartComponentPackaging.
 */
using System;
using System.Collections.Generic;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;

namespace Ion.Services.Core.BodyCamService.Bwc2025Menu.Components
{
    /// <summary>
    /// The purpose of this base class is to provide a contract for all MenuComponents that provides the following
    /// functional behavior:
    /// - Multiple transitions
    /// - IMenuInteraction for Menu Component
    /// </summary>
    internal abstract class TransitionableMenuComponent : IMenuComponent
    {
        /// <summary>
        /// The outer key is the interaction, and the inner map goes from target component to guard;
        /// a null guard means the transition is unconditional.
        /// </summary>
        private Dictionary<MenuInteraction, Dictionary<IMenuComponent, Func<bool>>> m_MenuInteraction;
        /// <summary>
        /// TriggerTransistion and TriggerTransitionIfInteractionPresent invoke this with no null
        /// check, so calling them before it is set throws NullReferenceException.
        /// </summary>
        private ComponentTransitionRequestDelegate m_ComponentTransitionRequest;
        private GoBackFunctionDelegate m_GoBackFunction;

        public abstract void OnMenuEnter();
        public abstract void OnMenuExit();
        public abstract void TriggerInteraction(MenuInteraction interaction, out bool userInteractionChangedComponent);
        public abstract DisplayScreen GetDisplay(string language, int frameNumber);
        public abstract bool HasAnimation();
        public abstract bool HasDelayedMenuTransistion(out int transistionMs);
        public abstract bool IsStayActiveComponent();
        public abstract bool IsUncancellable();
        public abstract void SignalGoBack();
        public abstract bool IsComponentContainer();

        protected TransitionableMenuComponent(GoBackFunctionDelegate goBackFunction)
        {
            m_MenuInteraction = new Dictionary<MenuInteraction, Dictionary<IMenuComponent, Func<bool>>>();
            m_ComponentTransitionRequest = null;

            m_GoBackFunction = goBackFunction;
        }

        /// <summary>
        /// Calls SuppressFinalize because the managed tables and delegates are already released, so
        /// the finalizer path has nothing left to do.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var inner in m_MenuInteraction.Values)
                {
                    inner.Clear();
                }
                m_MenuInteraction.Clear();
                m_MenuInteraction = null;

                m_GoBackFunction = null;
                m_ComponentTransitionRequest = null;
            }
        }

        ~TransitionableMenuComponent()
        {
            Dispose(false);
        }

        /// <summary>
        /// The first link for an interaction creates its inner map, and later links join it. The
        /// inner map uses Dictionary.Add, so linking the same component twice under one interaction
        /// throws ArgumentException, and a null component throws ArgumentNullException.
        /// </summary>
        public void AddMenuComponent(MenuInteraction interaction,
            IMenuComponent component, Func<bool> action = null)
        {
            if (m_MenuInteraction.TryGetValue(interaction, out var menuInteraction))
            {
                menuInteraction.Add(component, action);
            }
            else
            {
                Dictionary<IMenuComponent, Func<bool>> addInteractionDictionary =
                    new Dictionary<IMenuComponent, Func<bool>>() { { component, action } };
                m_MenuInteraction.Add(interaction, addInteractionDictionary);
            }
        }

        public void AddComponentTransitionRequest(ComponentTransitionRequestDelegate componentTransitionRequest)
        {
            m_ComponentTransitionRequest = componentTransitionRequest;
        }

        public bool HasComponentTransitionRequest()
        {
            return m_ComponentTransitionRequest != null;
        }

        protected void TriggerTransistion(IMenuComponent component)
        {
            m_ComponentTransitionRequest(component);
        }

        protected void TriggerGoBack(out bool focusLost)
        {
            m_GoBackFunction(out focusLost);
        }

        /// <summary>
        /// Candidates are tried in dictionary enumeration order, and the first with a null guard or
        /// a guard returning true wins; later guards are not evaluated. For example, if A's guard
        /// returns false and B has no guard, B is requested and the method returns true.
        /// </summary>
        protected bool TriggerTransitionIfInteractionPresent(MenuInteraction interaction, out bool userInteractionChangedComponent)
        {
            if (m_MenuInteraction.TryGetValue(interaction, out var componentTransitionTuple))
            {
                foreach (var comp in componentTransitionTuple)
                {
                    if (comp.Value == null || comp.Value())
                    {
                        m_ComponentTransitionRequest(comp.Key);
                        userInteractionChangedComponent = true;
                        return true;
                    }
                }
            }

            // With no match, both results are false, and MenuComponentGroup then forwards the
            // interaction to its current child.
            userInteractionChangedComponent = false;
            return false;
        }
    }
}
