/*
 * Silent-mode page: entering its status component toggles do-not-disturb through the bridge and
 * shows the state on the header line. After a 1000 ms timed transition it follows
 * DelayedMenuTransition to a go-back component. The go-back component is built and pushed first
 * because the status component links to it.
 */
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;
using System;

namespace Ion.Services.Core.BodyCamService.Bwc2025Menu.Pages
{
    internal class Bwc2025DoNotDisturbPage : MenuPageBase
    {
        private readonly DisplayTextItem m_DndHeader;
        private readonly DisplayTextItem m_DndBody;

        private void RefreshDndScreen(string language, int frameNumber)
        {
            // Language and frame number are not used; only the header follows the bridge's current
            // do-not-disturb state, and the body line stays blank.
            m_DndHeader.Msg = (m_MenuBridge.IsDoNotDisturbModeEnabledGetter()) ? "Silent On" : "Silent Off";
        }

        public Bwc2025DoNotDisturbPage(IMenuBridge menuBridge, string initialLanguage, Action goBackFunction)
            : base(menuBridge, MenuInteraction.None, goBackFunction)
        {
            MenuPageBuilder componentBuilder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);

            DisplayScreen dndStatusDisplay = new DisplayScreen();
            m_DndHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Silent OFF");
            m_DndBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            dndStatusDisplay.Add(0, 0, m_DndHeader);
            dndStatusDisplay.Add(1, 0, m_DndBody);

            IMenuComponent goBackComponent = componentBuilder.BuildGoBackComponent();
            m_ComponentStack.Push(goBackComponent);

            m_ComponentStack.Push(
                componentBuilder
                    .AddDisplay(dndStatusDisplay, RefreshDndScreen)
                    .ActivateOnEnterAction(m_MenuBridge.ToggleDoNotDisturb)
                    .ActivateTimedTransition(1000)
                    .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, goBackComponent)
                    .Build());
        }
    }
}
