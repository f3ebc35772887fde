/*
 * A page that toggles the flashlight on entry, shows a static "Toggle / Flashlight" message, and
 * after one second moves to its go-back component.
 */
using Ion.Services.Core.Common;
using Ion.Services.Core.Oled;
using Ion.Services.Core.PerceptServices.Bwc2025Menu;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Components;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using ErrorEventArgs = Ion.Framework.ErrorEventArgs;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Pages
{
    internal class Bwc2025FlashlightPage : MenuPageBase
    {
        public Bwc2025FlashlightPage(IMenuBridge menuBridge, string initialLanguage, System.Action goBackFunction)
            : base(menuBridge, MenuInteraction.None, goBackFunction)
        {
            var menuPageBuilder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);

            var flashlightDisplay = new DisplayScreen(false);
            MenuPageBase.AppendStatictInformationMenuHeader(ref flashlightDisplay, "Toggle");
            MenuPageBase.AppendStatictInformationMenuBody(ref flashlightDisplay, "Flashlight");
            
            // The go-back root is pushed first, so the message component is on top.
            // DelayedMenuTransition after 1000 ms links to that root, which was built from the
            // go-back handler.
            var goBackRootComponent = menuPageBuilder.BuildGoBackComponent();
            m_ComponentStack.Push(goBackRootComponent);
            m_ComponentStack.Push(menuPageBuilder.AddDisplay(flashlightDisplay)
                .ActivateOnEnterAction(m_MenuBridge.ToggleFlashlight)
                .ActivateTimedTransition(1000)
                .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, goBackRootComponent)
                .Build());
        }
    }
}
