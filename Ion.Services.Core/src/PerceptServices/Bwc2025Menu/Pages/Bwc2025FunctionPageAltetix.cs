/*
 * Shows a fixed "Snapshot Mode" header and a status row. The function button takes a snapshot
 * through the bridge, and the menu button moves to a wrap-around component pushed beneath the
 * display. The refresh callback fills the status row from the bridge's recently-taken flag each
 * time it runs.
 */
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using Ion.Services.Core.PerceptServices.FunctionKeyScenarios.Interfaces;
using Ion.Services.Core.Oled;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Pages
{
    /// <summary>
    /// Page for the snapshot mode
    /// </summary>
    internal class Bwc2025FunctionPageAltetix : MenuPageBase
    {
        private readonly DisplayTextItem m_SnapshotModeBody;

        private void RefreshSnapshotModeScreen(string language, int frameNumber)
        {
            // The row is set to an empty message when the bridge reports no recent snapshot, so
            // the status text disappears without a separate clear step.
            m_SnapshotModeBody.Msg = m_MenuBridge.IsSnapshotRecentlyTaken() ? "Snapshot Taken" : "";
        }

        public Bwc2025FunctionPageAltetix(IMenuBridge menuBridge, string initialLanguage, System.Action goBackFunction)
            : base(menuBridge, MenuInteraction.None, goBackFunction)
        {            
            
            var builder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);

            // Display
            var snapshotModeScreen = new DisplayScreen(false);
            AppendStatictInteractiveMenuHeader(ref snapshotModeScreen, "Snapshot Mode");
            m_SnapshotModeBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            snapshotModeScreen.Add(1, 0, m_SnapshotModeBody);

            // The component held in goBackComponent comes from BuildWrapAroundComponent. It is
            // pushed before the display component so the display sits above it, and the menu
            // button is linked to it.
            IMenuComponent goBackComponent = builder.BuildWrapAroundComponent();
            m_ComponentStack.Push(goBackComponent);

            var component = builder.AddDisplay(snapshotModeScreen, RefreshSnapshotModeScreen)
            .ActivateAnimation()
            .LinkMenuInteractionToAction(MenuInteraction.FunctionButtonPressed, m_MenuBridge.TakeSnapshot)
            .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, goBackComponent)
            .Build();
            m_ComponentStack.Push(component);
        }
    }
}
