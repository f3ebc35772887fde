using Ion.Services.Core.Oled;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using System;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Components
{
    /// <summary>
    /// <para>
    /// Host the <c>IMenuPage</c> in the state managed context.
    /// </para>
    /// <br/><br/>
    /// <c>MenuPageHostComponent</c> translates the <c>IMenuComponent</c> interface
    /// methods into the menu page methods.
    /// <br/><br/>
    /// Similar to <c>MenuComponentGroup</c>, as the main host of a menu
    /// should be a component group, it inherits <c>TransitionableMenuComponent</c>.
    /// </summary>
    internal sealed class MenuPageHostComponent : TransitionableMenuComponent
    {
        private readonly IMenuPage m_MenuPage;

        private readonly MenuInteraction m_GoBackInteraction;

        private readonly Action? m_OnMenuEnter;
        private readonly Action? m_OnMenuExit;

        /// <summary>
        /// Constructor to create a menu component group to host the specified <c>IMenuPage</c>.
        /// <br/><br/>
        /// This constructor will also call the constructor of <c>TransitionableMenuComponent</c>.
        /// </summary>
        /// <param name="menuPage">
        /// The menu page to host.
        /// </param>
        /// <param name="goBackFunction">
        /// See documentation for the delegate <c>GoBackFunctionDelegate</c>.
        /// </param>
        public MenuPageHostComponent(IMenuPage menuPage, GoBackFunctionDelegate goBackFunction,
            MenuInteraction goBackInteraction = MenuInteraction.FunctionButtonPressed,
            Action? onMenuEnter = null, Action? onMenuExit = null) :
            base(goBackFunction)
        {
            m_MenuPage = menuPage;

            m_GoBackInteraction = goBackInteraction;

            m_OnMenuEnter = onMenuEnter;
            m_OnMenuExit = onMenuExit;
        }

        /// <inheritdoc/>
        public override void OnMenuEnter()
        {
            // The page is entered before the optional callback runs. On exit the page is also
            // notified before its callback.
            m_MenuPage.OnPageEnter();
            m_OnMenuEnter?.Invoke();
        }
        /// <inheritdoc/>
        public override void OnMenuExit()
        {
            m_MenuPage.OnPageExit();
            m_OnMenuExit?.Invoke();
        }
        /// <inheritdoc/>
        public override void TriggerInteraction(MenuInteraction interaction, out bool userInteractionChangedComponent)
        {
            // Interactions go straight to the page, and this host's own transition table is not
            // consulted here. The page reports whether the interaction changed the component.
            m_MenuPage.PropagateUserInteraction(interaction, out userInteractionChangedComponent);
        }
        /// <inheritdoc/>
        public override DisplayScreen GetDisplay(string language, int frameNumber)
        {
            return m_MenuPage.GetDisplayScreen(language, frameNumber);
        }
        /// <inheritdoc/>
        public override bool HasAnimation()
        {
            return m_MenuPage.PresentComponentHasAnimation();
        }
        /// <inheritdoc/>
        public override bool HasDelayedMenuTransistion(out int transistionMs)
        {
            return m_MenuPage.PresentComponentHasDelayedMenuTransistion(out transistionMs);
        }
        /// <inheritdoc/>
        public override bool IsStayActiveComponent()
        {
            return m_MenuPage.PresentComponentIsStayActiveComponent();
        }
        /// <inheritdoc/>
        public override bool IsUncancellable()
        {
            return m_MenuPage.PresentComponentIsUncancellable();
        }
        /// <inheritdoc/>
        public override bool IsComponentContainer()
        {
            // This host reports itself as a container so that parent groups forward SignalGoBack
            // to it and record their go-back component when entering it.
            return true;
        }

        /// <inheritdoc/>
        public override void SignalGoBack()
        {
            // A go-back request becomes the configured interaction, FunctionButtonPressed by
            // default. The page decides what that interaction does, and its changed-component
            // result is discarded.
            m_MenuPage.PropagateUserInteraction(m_GoBackInteraction, out _);
        }
    }
}
