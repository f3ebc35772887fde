/*
 * A page that toggles covert mode as it is entered, shows the resulting state for one second, then
 * steps to a go-back component.
 */
using Ion.Services.Core.Common;
using Ion.Services.Core.Oled;
using Ion.Services.Core.PerceptServices.Bwc2025Menu;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Components;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using ErrorEventArgs = Ion.Framework.ErrorEventArgs;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Pages
{
    internal class Bwc2025CovertPage : MenuPageBase
    {
        private readonly DisplayTextItem m_CovertHeader;
        private readonly DisplayTextItem m_CovertBody;
        
        /// <summary>
        /// Redraw callback: the header text comes from the current covert state on every draw.
        /// Language and frame are not used, and the body stays empty.
        /// </summary>
        private void RefreshCovertScreen(string language, int frameNumber)
        {
            m_CovertHeader.Msg = m_MenuBridge.IsCovertModeEnabledGetter() ? "Covert On" : "Covert Off";
        }
        
        public Bwc2025CovertPage(IMenuBridge menuBridge, string initialLanguage, System.Action goBackFunction)
            : base(menuBridge, MenuInteraction.None, goBackFunction)
        {
            var menuPageBuilder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);

            var covertInfoDisplay = new DisplayScreen(false);
            m_CovertHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Covert OFF");
            m_CovertBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            covertInfoDisplay.Add(0, 0, m_CovertHeader);
            covertInfoDisplay.Add(1, 0, m_CovertBody);
            
            var goBackRootComponent = menuPageBuilder.BuildGoBackComponent();
            // The go-back root is pushed first, so the covert display sits on top. Its 1000 ms
            // delayed transition links to that root, which was built from the go-back handler.
            m_ComponentStack.Push(goBackRootComponent);
            m_ComponentStack.Push(menuPageBuilder.AddDisplay(covertInfoDisplay, RefreshCovertScreen)
                .ActivateOnEnterAction(ToggleCovert)
                .ActivateTimedTransition(1000)
                .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, goBackRootComponent)
                .Build());
        }

        private void ToggleCovert()
        {
            // The state is read before the toggle, so the long haptic plays only when covert was
            // on before the call.
            bool previousCovertState = m_MenuBridge.IsCovertModeEnabledGetter();
            m_MenuBridge.ToggleCovert();
            if (previousCovertState)
                m_MenuBridge.SendHapticsFeedback(PredifinedHapticsPattern.Long);
        }
    }
}
