/*
 * Altetix function page with a single snapshot screen: a function press takes a snapshot through
 * the bridge, and a menu press moves to a wrap-around component built beforehand. The body line
 * shows a taken message while the bridge reports a recent snapshot and is blank otherwise. The
 * component is animated, so the menu's animation timer keeps fetching its screen while it is
 * shown, not only after presses.
 */
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;
using System;

namespace Ion.Services.Core.BodyCamService.Bwc2025Menu.Pages
{
    /// <summary>
    /// Page for Altetix to access Function menu
    /// </summary>
    internal class Bwc2025FunctionPageAltetix : MenuPageBase
    {
        /// <summary>
        /// Display text for snapshot page
        /// </summary>
        private readonly DisplayTextItem m_SnapshotModeBody;

        /// <summary>
        /// Method to refresh the snapshot page
        /// </summary>
        /// <param name="language">Language</param>
        /// <param name="frameNumber">IGNORED</param>
        private void RefreshSnapshotModeScreen(string language, int frameNumber)
        {
            // The text depends only on the bridge's answer at the time of each refresh; the page
            // keeps no state of its own about snapshots.
            m_SnapshotModeBody.Msg = (m_MenuBridge.IsSnapshotRecentlyTaken()) ? "Snapshot Taken" : "";
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="menuBridge">Menu Bridge</param>
        /// <param name="initialLanguage">Language</param>
        /// <param name="goBackFunction">Go back function</param>
        public Bwc2025FunctionPageAltetix(IMenuBridge menuBridge, string initialLanguage, Action goBackFunction)
            : base(menuBridge, MenuInteraction.None, goBackFunction)
        {
            MenuPageBuilder componentBuilder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);

            DisplayScreen snapshotManual = new DisplayScreen();
            AppendStatictInteractiveMenuHeader(ref snapshotManual, "Snapshot Mode");
            m_SnapshotModeBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            snapshotManual.Add(1, 0, m_SnapshotModeBody);

            // Built and pushed before the snapshot component, because that component's menu-press
            // link needs this reference.
            IMenuComponent snapshotTrigger = componentBuilder.BuildWrapAroundComponent();
            m_ComponentStack.Push(snapshotTrigger);

            IMenuComponent snapshotModeComponent = 
                componentBuilder
                .AddDisplay(snapshotManual, RefreshSnapshotModeScreen)
                .ActivateAnimation()
                .LinkMenuInteractionToAction(MenuInteraction.FunctionButtonPressed, m_MenuBridge.TakeSnapshot)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, snapshotTrigger)
                .Build();
            m_ComponentStack.Push(snapshotModeComponent);
        }
    }
}
