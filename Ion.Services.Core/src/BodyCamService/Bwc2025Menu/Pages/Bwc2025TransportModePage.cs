/*
 * Presents a two-line prompt for transport mode, and pressing Select calls the bridge's
 * EnableTransportMode. The single component is made current only through ShowSpecificComponent and
 * is never pushed on the stack. Unlike the factory default page, it is not marked uncancellable.
 */
using System;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Components;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Enums;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;

namespace Ion.Services.Core.BodyCamService.Bwc2025Menu.Pages
{
	internal class Bwc2025TransportModePage : MenuPageBase
	{
		// components
		private readonly IMenuComponent m_TransportModeConfirmation;

		public Bwc2025TransportModePage(IMenuBridge menuBridge, string initialLanguage)
			: base(menuBridge, MenuInteraction.None)
		{
			MenuPageBuilder builder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);

			// Transport mode screen
			DisplayScreen screen = new DisplayScreen(false);

			DisplayTextItem line1 = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Transport Mode?");
			DisplayTextItem line2 = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Press Select");

			screen.Add(0, 0, line1);
			screen.Add(1, 0, line2);

			// Transport mode confirmation Component
			m_TransportModeConfirmation = BuildCommonHeader(ref builder)
				.AddDisplay(screen, null)
				.LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.EnableTransportMode)
				.Build();
		}

		/// <summary>
		/// Only DefaultComponent is handled, and it is forced current without enter or exit
		/// callbacks.
		/// </summary>
		public override void ShowSpecificComponent(SpecificComponentId id)
		{
			if (id == SpecificComponentId.DefaultComponent)
			{
				ForceCurrentComponent(m_TransportModeConfirmation);
				return;
			}

			// unreachable case
			throw new ArgumentOutOfRangeException(nameof(id), id, null);
		}

		/// <summary>
		/// Left empty so that the base step, which reads the top of the stack (empty on this page),
		/// does not run.
		/// </summary>
		public override void OnPageEnter()
		{
		}

		public override void OnPageExit()
		{
		}
	}
}
