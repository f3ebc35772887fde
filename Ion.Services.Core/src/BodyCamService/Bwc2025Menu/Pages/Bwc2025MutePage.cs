/*
 * Runs a one-shot mute toggle. Entering the component toggles mute through the bridge, and the
 * screen shows the resulting state. After one second a delayed transition moves to a go-back
 * component, which leaves through the page's go-back callback unless the current component is a
 * container.
 */
using System;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Components;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Enums;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;

namespace Ion.Services.Core.BodyCamService.Bwc2025Menu.Pages
{
	internal class Bwc2025MutePage : MenuPageBase
	{
		// display objects
		private readonly DisplayTextItem m_MuteHeader;
		private readonly DisplayTextItem m_MuteBody;

		// Animation frames
		private void RefreshMuteScreen(string language, int frameNumber)
		{
			// The state is read after the toggle, so the header says "Muted" when mute is now on.
			m_MuteHeader.Msg = m_MenuBridge.IsMuteModeEnabledGetter() ? "Muted" : "Mute OFF";
		}
		public Bwc2025MutePage(IMenuBridge menuBridge, string initialLanguage, Action goBackFunction)
			: base(menuBridge, MenuInteraction.None, goBackFunction)
		{
			MenuPageBuilder builder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);

			// Mute Screen

			DisplayScreen muteScreen = new DisplayScreen(false);

			// Both lines are 16 wide and start at column 0. This screen has no common header.
			m_MuteHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Mute OFF");
			m_MuteBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");

			muteScreen.Add(0, 0, m_MuteHeader);
			muteScreen.Add(1, 0, m_MuteBody);

			// Component

			IMenuComponent goBackComponent = builder.BuildGoBackComponent();

			// The go-back component is pushed first so the mute component pushed next sits on top.
			// The base OnPageEnter takes that top component with First().
			m_ComponentStack.Push(goBackComponent);

			m_ComponentStack.Push(builder
				.AddDisplay(muteScreen, RefreshMuteScreen)
				.ActivateOnEnterAction(m_MenuBridge.ToggleMute)
				.ActivateTimedTransition(1000)
				.LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, goBackComponent)
				.Build());
		}
	}
}
