using System;
using System.Collections.Generic;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Components;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;

namespace Ion.Services.Core.BodyCamService.Bwc2025Menu.Pages
{
    /// <summary>
    /// The entire purpose of this class is to provide a builder that makes it easier to assemble MenuComponents.
    /// </summary>
    internal sealed class MenuPageBuilder
    {
        /// <summary>
        /// Holds the page under construction; it is never null between calls because the
        /// constructor and every Build end with Reset.
        /// </summary>
        private MenuComponent m_Component = null;
        private readonly ComponentTransitionRequestDelegate m_DefaultTransitionRequest;
        private readonly GoBackFunctionDelegate m_PageGoBackFunc;

        /// <summary>
        /// Stack of outer groups while a nested package is being built. The current group is kept
        /// apart from this stack, so the stack only holds ancestors.
        /// </summary>
        private readonly Stack<MenuComponentGroup> m_MenuComponentGroupsHistory;
        private MenuComponentGroup m_ComponentGroup;

        public MenuPageBuilder(ComponentTransitionRequestDelegate pageTransistionRequest,
            GoBackFunctionDelegate pageGoBackFunc)
        {
            m_DefaultTransitionRequest = pageTransistionRequest;
            m_ComponentGroup = null;
            m_MenuComponentGroupsHistory = new Stack<MenuComponentGroup>();

            m_PageGoBackFunc = pageGoBackFunc;

            // Reset needs m_ComponentGroup and m_PageGoBackFunc to be assigned first, because it
            // picks the go-back delegate from them.
            Reset();
        }

        // Different from other builder patterns, a MenuComponent does not produce an arbitrary amount of distinctive objects
        // and it needs to re-use the builder state (the MenuComponent field).
        // In another words, the idea is to reset the builder and re-use it to generate another MenuComponent.
        public IMenuComponent Build()
        {
            // Build checks the display before anything else, so a page without a display is never
            // wired into a group.
            if (!m_Component.HasDisplay())
            {
                throw new InvalidOperationException("No sense to have a MenuComponent without a display.");
            }

            // Inside a package, the group's own transition delegate replaces the page-level one.
            // Transitions then move focus within the group instead of across pages.
            if (m_ComponentGroup != null)
            {
                m_Component.AddComponentTransitionRequest(m_ComponentGroup.GetComponentGroupComponentTransition());
                // Groups push pages onto a stack, so the last page built ends up on top.
                // OnMenuEnter starts at First(), which is that top page.
                m_ComponentGroup.StackUp(m_Component);
            }
            else
            {
                m_Component.AddComponentTransitionRequest(m_DefaultTransitionRequest);
            }

            MenuComponent component = m_Component;
            // The field is set to null before Reset so Reset does not dispose the component that
            // is about to be returned.
            m_Component = null;

            Reset();

            return component;
        }

        private void Reset()
        {
            // This disposes a component that was started but never built. Build and
            // BuildComponentPackage clear ownership first, or they leave nothing unfinished.
            m_Component?.Dispose();

            if (m_ComponentGroup != null)
            {
                // Pages built inside a group go back through the group rather than straight to the
                // page-level handler.
                m_Component = new MenuComponent(m_ComponentGroup.GetGoBackFunction());
            }
            else
            {
                m_Component = new MenuComponent(m_PageGoBackFunc);
            }
        }

        /// <summary>
        /// By default a MenuComponent does not link to any other MenuComponent, so by adding at least one Link to the
        /// MenuComponent, the callback for linking a possible different MenuComponent is assigned.
        /// </summary>
        public MenuPageBuilder LinkMenuInteractionToComponent(MenuInteraction interaction, IMenuComponent component)
        {
            // The Dictionary Add call throws if the same component is linked twice for the same
            // interaction.
            m_Component.AddMenuComponent(interaction, component);
            return this;
        }

        /// <summary>
        /// Same as LinkMenuInteractionToComponent but provides an action to evaluate if the component should be switched
        /// after the user interaction.
        /// </summary>
        public MenuPageBuilder LinkMenuInteractionToConditionalComponent(MenuInteraction interaction, IMenuComponent component, Func<bool> action)
        {
            m_Component.AddMenuComponent(interaction, component, action);
            return this;
        }

        /// <summary>
        /// By default a MenuComponent does not link to any other MenuComponent, however it could be linked to any action by just not adding the transition.
        /// Useful providing equal behaviour or providing different context depending on the component.
        /// </summary>
        public MenuPageBuilder LinkMenuInteractionToAction(MenuInteraction interaction, Action action)
        {
            // Only one action is allowed per interaction. A second call with the same interaction
            // throws from Dictionary.Add.
            m_Component.AddMenuAction(interaction, action);
            return this;
        }

        public MenuPageBuilder ActivateTimedTransition(int ms)
        {
            // The value is stored in milliseconds as given; zero or a negative value is not
            // checked.
            m_Component.ActivateMenuTimedTransition(ms);
            return this;
        }

        public MenuPageBuilder ActivateStayAliveComponent()
        {
            m_Component.ActivateStayAlive();
            return this;
        }

        public MenuPageBuilder ActivateAnimation()
        {
            m_Component.ActivateAnimation();
            return this;
        }

        public MenuPageBuilder MakeUncancellable()
        {
            m_Component.MakeUncancellable();
            return this;
        }

        public MenuPageBuilder ActivateOnEnterAction(Action action)
        {
            m_Component.ActivateOnEnterAction(action);
            return this;
        }

        public MenuPageBuilder ActivateOnExitAction(Action action)
        {
            m_Component.ActivateOnExitAction(action);
            return this;
        }

        public MenuPageBuilder AddDisplay(DisplayScreen displayScreen, RefreshDisplayDelegate refresh = null)
        {
            m_Component.AddDisplay(displayScreen);
            // Passing a null refresh clears any refresh delegate set earlier on this page.
            m_Component.AddDisplayRefresh(refresh);

            return this;
        }

        public IMenuComponent PackageComponentGroupWithGroupFunction(Action<MenuPageBuilder, string> groupBuild, string initialLanguage,MenuInteraction menuInteraction = MenuInteraction.MenuButtonPressed, IMenuComponent componentLink = null)
        {

            // A group has to exist before linking or building, because the link writes into
            // m_ComponentGroup.
            StartComponentPackaging();

            if (componentLink != null)
            {
                LinkComponentPackageToInteraction(menuInteraction, componentLink);
            }

            // Every Build call made inside groupBuild adds its page to the group that was just
            // opened.
            groupBuild(this, initialLanguage);

            return BuildComponentPackage();
        }

        public void StartComponentPackaging()
        {
            if (m_ComponentGroup != null)
            {
                // Nesting keeps the outer group so BuildComponentPackage can restore it. The inner
                // group goes back through the outer group's go-back function.
                m_MenuComponentGroupsHistory.Push(m_ComponentGroup);
                m_ComponentGroup = new MenuComponentGroup(m_ComponentGroup.GetGoBackFunction());
            }
            else
            {
                m_ComponentGroup = new MenuComponentGroup(m_PageGoBackFunc);
            }

            // The group itself transitions at page level. Only its children use the group-internal
            // delegate.
            m_ComponentGroup.AddComponentTransitionRequest(m_DefaultTransitionRequest);

            // The pending page was made before the group existed, so it is replaced by one that
            // goes back through the group.
            Reset();
        }

        public void LinkComponentPackageToInteraction(MenuInteraction interaction, IMenuComponent component)
        {
            // This throws NullReferenceException if no package has been started.
            m_ComponentGroup.SetGroupCyclingInteraction(interaction, component);
        }

        public IMenuComponent BuildComponentPackage()
        {
            // The finished group is not stacked into its parent here. Callers add it by linking
            // the returned component.
            MenuComponentGroup groupBuilt = m_ComponentGroup;

            if (m_MenuComponentGroupsHistory.Count > 0)
            {
                m_ComponentGroup = m_MenuComponentGroupsHistory.Pop();
            }
            else
            {
                m_ComponentGroup = null;
            }

            // Reset discards the pending page, which still carries the inner group's go-back
            // delegate, and starts a new one bound to the restored context.
            Reset();

            return groupBuilt;
        }

        public IMenuComponent BuildWrapAroundComponent()
        {
            MenuWrapAroundComponent wrapAroundComponent = new MenuWrapAroundComponent();

            if (m_ComponentGroup != null)
            {
                // This is a marker only. The group treats a transition to it as a jump to the top
                // of its stack.
                m_ComponentGroup.StackUp(wrapAroundComponent);
            }

            return wrapAroundComponent;
        }

        /// <summary>
        /// Can only be used within a component package.
        /// </summary>
        public IMenuComponent BuildGoBackComponent()
        {
            MenuGoBackComponent goBackComponent = new MenuGoBackComponent();

            if (m_ComponentGroup != null)
            {
                // Outside a package, the marker is returned but no group is aware of it.
                m_ComponentGroup.StackUp(goBackComponent);
            }

            return goBackComponent;
        }
    }
}
