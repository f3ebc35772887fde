/*
 * Shows a fixed "Snapshot Taken" screen, calls the bridge's TakeSnapshot when that display is
 * entered, and returns to the go-back component after a timed transition of 1000.
 */
using Ion.Services.Core.PerceptServices.Bwc2025Menu;
using System;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Pages
{
    internal class Bwc2025SnapshotPage : MenuPageBase
    {
        public Bwc2025SnapshotPage(IMenuBridge menuBridge, Action goBackFunction) : base(menuBridge, MenuInteraction.None, goBackFunction)
        {
            var pageBuilder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);
            var savingScreen = new Oled.DisplayScreen();
            {
                savingScreen.Add(0, 0, new Oled.DisplayTextItem(true, Oled.AutoPadStyle.PaddingSpacesRight, 16, "Snapshot Taken"));
                // Sixteen spaces explicitly blank the second row.
                savingScreen.Add(1, 0, new Oled.DisplayTextItem(true, Oled.AutoPadStyle.PaddingSpacesRight, 16, "                "));
            }
            var goBackComponent = pageBuilder.BuildGoBackComponent();

            m_ComponentStack.Push(goBackComponent);

            // No refresh callback is given, so the text never changes while shown. The go-back
            // component pushed just before is the target of the delayed transition.
            m_ComponentStack.Push(pageBuilder.AddDisplay(savingScreen, null)
                .ActivateOnEnterAction(m_MenuBridge.TakeSnapshot)
                .ActivateTimedTransition(1000)
                .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, goBackComponent)
                .Build());

        }
    }
}
