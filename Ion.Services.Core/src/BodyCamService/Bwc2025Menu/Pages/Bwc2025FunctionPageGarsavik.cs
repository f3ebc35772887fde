/*
 * Garsavik function page that chains a snapshot screen, a video-tag screen and a tag confirmation.
 * The snapshot screen takes a snapshot on a function press and moves to the tag screen on a menu
 * press. The tag screen resets the tag index on entry, steps it with each menu press and commits
 * with a function press. The confirmation tags the current index on entry, shows the tag name and,
 * after VIDEO_TAG_WAIT_MS, follows DelayedMenuTransition to a go-back component. Components are
 * built from last to first because each link needs its target to exist already.
 */
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;
using System;

namespace Ion.Services.Core.BodyCamService.Bwc2025Menu.Pages
{
    internal class Bwc2025FunctionPageGarsavik : MenuPageBase
    {
        /// <summary>
        /// Delay handed to ActivateTimedTransition for the Tagged confirmation, three times the
        /// one-second delay of the flashlight and silent pages.
        /// </summary>
        private const int VIDEO_TAG_WAIT_MS = 3000;

        private readonly DisplayTextItem m_SnapshotModeBody;
        private readonly DisplayTextItem m_VideoTagBody;
        private readonly DisplayTextItem m_VideoTaggedBody;

        private void RefreshSnapshotModeScreen(string language, int frameNumber)
        {
            m_SnapshotModeBody.Msg = (m_MenuBridge.IsSnapshotRecentlyTaken()) ? "Snapshot Taken" : "";
        }

        private void RefreshVideoTagScreen(string language, int frameNumber)
        {
            // Each refresh reads the name for the current index, so stepping with the menu button
            // changes the name on screen.
            m_VideoTagBody.Msg = m_MenuBridge.GetCurrentTagName();
        }

        private void RefreshVideoTaggedScreen(string language, int frameNumber)
        {
            // Shows the same name on the confirmation; TagCurrentIndex has already run on entry to
            // this component.
            m_VideoTaggedBody.Msg = m_MenuBridge.GetCurrentTagName();
        }

        public Bwc2025FunctionPageGarsavik(IMenuBridge menuBridge, string initialLanguage, Action goBackFunction)
            : base(menuBridge, MenuInteraction.None, goBackFunction)
        {

            MenuPageBuilder componentBuilder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);

            DisplayScreen snapshotManual = new DisplayScreen();
            DisplayScreen videoTagManual = new DisplayScreen();
            DisplayScreen taggedScreen = new DisplayScreen();
            AppendStatictInteractiveMenuHeader(ref snapshotManual, "Snapshot Mode");
            m_SnapshotModeBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            snapshotManual.Add(1, 0, m_SnapshotModeBody);
            AppendStatictInteractiveMenuHeader(ref videoTagManual, "Video Tag");
            m_VideoTagBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            videoTagManual.Add(1, 0, m_VideoTagBody);
            // The confirmation uses the information header, like the flashlight page, instead of
            // the interactive header of the two screens that accept presses.
            AppendStatictInformationMenuHeader(ref taggedScreen, "Tagged");
            m_VideoTaggedBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            taggedScreen.Add(1, 0, m_VideoTaggedBody);

            // build components
            IMenuComponent goBackComponent = componentBuilder.BuildGoBackComponent();
            m_ComponentStack.Push(goBackComponent);
            IMenuComponent tagTriggerComponent = componentBuilder.BuildWrapAroundComponent();
            m_ComponentStack.Push(tagTriggerComponent);

            IMenuComponent taggedComponent =
                componentBuilder
                .AddDisplay(taggedScreen, RefreshVideoTaggedScreen)
                .ActivateOnEnterAction(m_MenuBridge.TagCurrentIndex)
                .ActivateTimedTransition(VIDEO_TAG_WAIT_MS)
                .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, goBackComponent)
                .Build();
            m_ComponentStack.Push(taggedComponent);
            // Besides the two button links, a MenuActionAskForComponentChange interaction leads
            // from this screen to the wrap-around component.
            IMenuComponent tagManualComponent =
                componentBuilder
                .AddDisplay(videoTagManual, RefreshVideoTagScreen)
                .ActivateOnEnterAction(m_MenuBridge.ResetVideoTagIndex)
                .LinkMenuInteractionToAction(MenuInteraction.MenuButtonPressed, m_MenuBridge.NextTagIndex)
                .LinkMenuInteractionToComponent(MenuInteraction.FunctionButtonPressed, taggedComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuActionAskForComponentChange, tagTriggerComponent)
                .Build();
            m_ComponentStack.Push(tagManualComponent);
            IMenuComponent snapshotModeComponent =
                componentBuilder
                .AddDisplay(snapshotManual, RefreshSnapshotModeScreen)
                .ActivateAnimation()
                .LinkMenuInteractionToAction(MenuInteraction.FunctionButtonPressed, m_MenuBridge.TakeSnapshot)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, tagManualComponent)
                .Build();
            m_ComponentStack.Push(snapshotModeComponent);
        }
    }
}
