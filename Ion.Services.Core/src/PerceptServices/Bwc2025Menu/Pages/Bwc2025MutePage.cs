/*
 * Builds a one-screen menu page that toggles mute when its display is entered, shows the resulting
 * state in the header, and hands over to the go-back component after a timed transition of 1000.
 */
using Ion.Services.Core.PerceptServices.Bwc2025Menu;
using System;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Pages
{
    internal class Bwc2025MutePage : MenuPageBase
    {
        readonly Oled.DisplayTextItem m_MuteHeader;
        readonly Oled.DisplayTextItem m_MuteBody;

        /// <summary>
        /// Language and frameNumber are unused. The header is re-read from the bridge on every
        /// refresh, so it shows whatever mute state the bridge reports at that moment.
        /// </summary>
        void RefreshMuteScreen(string language, int frameNumber)
        {
            m_MuteHeader.Msg = m_MenuBridge.IsMuteModeEnabledGetter() ? "Muted" : "Mute OFF";
        }

        public Bwc2025MutePage(IMenuBridge menuBridge, string initialLanguage, Action goBackFunction) : base(menuBridge, MenuInteraction.None, goBackFunction)
        {
            var pageBuilder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);

            var muteScreen = new Oled.DisplayScreen();
            {
                // The header starts as "Mute OFF" until the first refresh, and the body row stays
                // blank.
                m_MuteHeader = new Oled.DisplayTextItem(true, Oled.AutoPadStyle.PaddingSpacesRight, 16, "Mute OFF");
                muteScreen.Add(0, 0, m_MuteHeader);
                m_MuteBody = new Oled.DisplayTextItem(true, Oled.AutoPadStyle.PaddingSpacesRight, 16, "");
                muteScreen.Add(1, 0, m_MuteBody);
            }

            var goBackComponent = pageBuilder.BuildGoBackComponent();
            m_ComponentStack.Push(goBackComponent);

            m_ComponentStack.Push(pageBuilder.AddDisplay(muteScreen, RefreshMuteScreen)
                .ActivateOnEnterAction(m_MenuBridge.ToggleMute)
                .ActivateTimedTransition(1000)
                .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, goBackComponent)
                .Build());
        }
    }
}
