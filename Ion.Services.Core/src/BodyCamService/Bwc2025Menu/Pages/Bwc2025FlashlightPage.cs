/*
 * Flashlight page: its one action component toggles the flashlight on entry, shows a fixed
 * two-line text and, one second later, moves through DelayedMenuTransition to a go-back component,
 * which was pushed first so that it can be linked.
 */
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;
using System;

namespace Ion.Services.Core.BodyCamService.Bwc2025Menu.Pages
{
    internal class Bwc2025FlashlightPage : MenuPageBase
    {
        public Bwc2025FlashlightPage(IMenuBridge menuBridge, string initialLanguage, Action goBackFunction)
            : base(menuBridge, MenuInteraction.None, goBackFunction)
        {
            MenuPageBuilder componentBuilder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);
            DisplayScreen flashlightManual = new DisplayScreen();
            AppendStatictInformationMenuHeader(ref flashlightManual, "Toggle");
            AppendStatictInformationMenuBody(ref flashlightManual, "Flashlight");

            IMenuComponent flashlightManualGoBackComponent = componentBuilder.BuildGoBackComponent();
            m_ComponentStack.Push(flashlightManualGoBackComponent);

            // There is no refresh callback, so the text never changes. The menu arms its
            // delayed-transition timer from this component's delay, and the DelayedMenuTransition
            // event it then sends is linked here to the go-back component.
            m_ComponentStack.Push(
                componentBuilder
                    .AddDisplay(flashlightManual)
                    .ActivateOnEnterAction(m_MenuBridge.ToggleFlashlight)
                    .ActivateTimedTransition(1000)
                    .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, flashlightManualGoBackComponent)
                    .Build());
        }
    }
}
