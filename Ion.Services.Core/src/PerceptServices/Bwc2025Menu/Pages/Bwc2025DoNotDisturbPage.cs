/*
 * Shows the do-not-disturb state on a two-row display, toggles it when the page is entered, and
 * then moves to a go-back component after a timed delay. The constructor builds a single display
 * component through MenuPageBuilder. Entering that component runs the bridge's toggle, and its
 * timed transition of 1000 raises DelayedMenuTransition, which is linked to the go-back component
 * pushed beneath it. The refresh callback reads the bridge each time it runs to set the header
 * text.
 */
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using Ion.Services.Core.PerceptServices.FunctionKeyScenarios.Interfaces;
using Ion.Services.Core.Oled;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Pages
{
    /// <summary>
    /// Page for toggling the do-not-disturb (silent) mode
    /// </summary>
    internal class Bwc2025DoNotDisturbPage : MenuPageBase
    {
        private readonly DisplayTextItem m_DndHeader;

        private readonly DisplayTextItem m_DndBody;

        private void RefreshDndScreen(string language, int frameNumber)
        {
            // The header is re-read from the bridge on every refresh call. After the on-enter
            // toggle it therefore shows the new state in place of the text set in the constructor.
            m_DndHeader.Msg = m_MenuBridge.IsDoNotDisturbModeEnabledGetter() ? "Silent On" : "Silent Off";
        }

        public Bwc2025DoNotDisturbPage(IMenuBridge menuBridge, string initialLanguage, System.Action goBackFunction)
            : base(menuBridge, MenuInteraction.None, goBackFunction)
        {            
            var builder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);

            // Display
            var dndScreen = new DisplayScreen(false);
            m_DndHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Silent OFF");
            m_DndBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            dndScreen.Add(0, 0, m_DndHeader);
            dndScreen.Add(1, 0, m_DndBody);

            IMenuComponent goBackComponent = builder.BuildGoBackComponent();
            // The go-back component is pushed first so that the display component pushed next sits
            // above it. The display's DelayedMenuTransition is linked to this same component.
            m_ComponentStack.Push(goBackComponent);
            m_ComponentStack.Push(builder.AddDisplay(dndScreen, RefreshDndScreen)            
            .ActivateOnEnterAction(m_MenuBridge.ToggleDoNotDisturb)            
            .ActivateTimedTransition(1000)
            .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, goBackComponent)
            .Build());
        }
    }
}
