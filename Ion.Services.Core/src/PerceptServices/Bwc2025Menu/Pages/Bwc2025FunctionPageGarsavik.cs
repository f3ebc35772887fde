/*
 * Builds a menu page with three OLED screens: snapshot mode, video-tag selection and a timed
 * "Tagged" confirmation. Each screen is turned into a component by MenuPageBuilder and pushed onto
 * m_ComponentStack. The refresh callbacks read their text from m_MenuBridge. The go-back and
 * wrap-around components are built first because the later components link to those built objects.
 */
using Ion.Services.Core.Oled;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using System;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Pages
{
    class Bwc2025FunctionPageGarsavik : MenuPageBase
    {
        /// <summary>
        /// The "Tagged" confirmation stays up for this many milliseconds before its timed
        /// transition goes back.
        /// </summary>
        private const int VIDEO_TAG_WAIT_MS = 3000;

        private readonly DisplayTextItem m_SnapshotModeBody;
        private readonly DisplayTextItem m_VideoTagBody;
        private readonly DisplayTextItem m_VideoTaggedBody;

        /// <summary>
        /// The body shows "Snapshot Taken" while the bridge reports a recent snapshot; otherwise it
        /// is blank.
        /// </summary>
        private void RefreshSnapshotModeScreen(string language, int frameNumber)
        {
            m_SnapshotModeBody.Msg = m_MenuBridge.IsSnapshotRecentlyTaken() ? "Snapshot Taken" : string.Empty;
        }

        /// <summary>
        /// The tag-selection body shows the tag name the bridge currently has selected.
        /// </summary>
        private void RefreshVideoTagScreen(string language, int frameNumber)
        {
            m_VideoTagBody.Msg = m_MenuBridge.GetCurrentTagName();
        }

        /// <summary>
        /// The confirmation body shows the same current tag name, as read after the entry action
        /// has tagged it.
        /// </summary>
        private void RefreshVideoTaggedScreen(string language, int frameNumber)
        {
            m_VideoTaggedBody.Msg = m_MenuBridge.GetCurrentTagName();
        }

        public Bwc2025FunctionPageGarsavik(IMenuBridge menuBridge, string initialLanguage, Action goBackFunction) : base(menuBridge, MenuInteraction.None, goBackFunction)
        {
            var menuPageBuilder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);
            var snapshotModeOled = new DisplayScreen(false);
            var videoTagModeOled = new DisplayScreen(false);
            var videoTaggedOled = new DisplayScreen(false);

            // construct oled items
            AppendStatictInteractiveMenuHeader(ref snapshotModeOled, "Snapshot Mode");
            // Body text is 16 characters wide, padded on the right with spaces, and is added at
            // position (1, 0) under the header.
            m_SnapshotModeBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            snapshotModeOled.Add(1, 0, m_SnapshotModeBody);

            AppendStatictInteractiveMenuHeader(
                ref videoTagModeOled,
                "Video Tag"
            );
            m_VideoTagBody = new DisplayTextItem(
                true,
                AutoPadStyle.PaddingSpacesRight,
                16,
                string.Empty);
            videoTagModeOled.Add(1, 0, m_VideoTagBody);

            AppendStatictInformationMenuHeader(ref videoTaggedOled, "Tagged");
            m_VideoTaggedBody = new DisplayTextItem(
                true,
                AutoPadStyle.PaddingSpacesRight,
                16,
                string.Empty);
            videoTaggedOled.Add(1, 0, m_VideoTaggedBody);

            // construct sub component
            IMenuComponent goBackComponent = menuPageBuilder.BuildGoBackComponent();
            m_ComponentStack.Push(goBackComponent);

            IMenuComponent wrapAroundComponent = menuPageBuilder.BuildWrapAroundComponent();
            m_ComponentStack.Push(wrapAroundComponent);

            // On entry the current index is tagged. After VIDEO_TAG_WAIT_MS, DelayedMenuTransition
            // moves to goBackComponent.
            var returnFromVideoTagComponent = menuPageBuilder
            .AddDisplay(videoTaggedOled, RefreshVideoTaggedScreen)
            .ActivateOnEnterAction(m_MenuBridge.TagCurrentIndex)
            .ActivateTimedTransition(VIDEO_TAG_WAIT_MS)
            .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, goBackComponent)
            .Build();
            m_ComponentStack.Push(returnFromVideoTagComponent);

            // Entering resets the tag index. Each Menu press advances it, Function confirms it
            // through returnFromVideoTagComponent, and a component-change request goes to
            // wrapAroundComponent.
            IMenuComponent garsavikFunctionStartVideoTagComponent = menuPageBuilder
            .AddDisplay(
                videoTagModeOled,
                RefreshVideoTagScreen
                )
            .ActivateOnEnterAction(m_MenuBridge.ResetVideoTagIndex)
            .LinkMenuInteractionToAction(MenuInteraction.MenuButtonPressed, m_MenuBridge.NextTagIndex)
            .LinkMenuInteractionToComponent(MenuInteraction.FunctionButtonPressed, returnFromVideoTagComponent)
            .LinkMenuInteractionToComponent(MenuInteraction.MenuActionAskForComponentChange, wrapAroundComponent)
            .Build();
            m_ComponentStack.Push(garsavikFunctionStartVideoTagComponent);

            // The animated snapshot screen takes a snapshot on Function and opens tag selection on
            // Menu; it is pushed last.
            IMenuComponent garsavikFunctionComponent = menuPageBuilder
                .AddDisplay(
                    snapshotModeOled,
                    RefreshSnapshotModeScreen
                )
                .ActivateAnimation()
                .LinkMenuInteractionToAction(
                    MenuInteraction.FunctionButtonPressed,
                    m_MenuBridge.TakeSnapshot
                )
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, garsavikFunctionStartVideoTagComponent)
            .Build();
            m_ComponentStack.Push(garsavikFunctionComponent);
        }
    }
}
