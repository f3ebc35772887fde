/*
 * Shows a fixed two-line "Reset Config..." screen as the page's only component. The component is
 * built uncancellable and stay-alive, so the go-back check in MenuPageBase never pulls it away. It
 * is not pushed on the component stack and becomes current only through ShowSpecificComponent.
 */
using System;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Components;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Enums;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;

namespace Ion.Services.Core.BodyCamService.Bwc2025Menu.Pages
{
	internal class Bwc2025FactoryDefaultPage : MenuPageBase
	{
		// components
		private readonly IMenuComponent m_FactoryDefaultWarning;

		public Bwc2025FactoryDefaultPage(IMenuBridge menuBridge, string initialLanguage)
			: base(menuBridge, MenuInteraction.None)
		{
			// The builder is given the base transition and go-back callbacks, so the component it
			// builds moves between components through MenuPageBase.
			MenuPageBuilder builder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);

			// Factory default screen
			DisplayScreen screen = new DisplayScreen(false);

			DisplayTextItem line1 = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Reset Config...");
			DisplayTextItem line2 = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");

			screen.Add(0, 0, line1);
			screen.Add(1, 0, line2);

			// Factory Default Warning Component
			m_FactoryDefaultWarning = BuildCommonHeader(ref builder)
				.AddDisplay(screen, null)
				.MakeUncancellable()
				.ActivateStayAliveComponent()
				.Build();
		}

		/// <summary>
		/// Only DefaultComponent is accepted. ForceCurrentComponent swaps the component without
		/// calling OnMenuExit or OnMenuEnter.
		/// </summary>
		public override void ShowSpecificComponent(SpecificComponentId id)
		{
			if (id == SpecificComponentId.DefaultComponent)
			{
				ForceCurrentComponent(m_FactoryDefaultWarning);
				return;
			}

			// unreachable case
			throw new ArgumentOutOfRangeException(nameof(id), id, null);
		}

		/// <summary>
		/// This empty override replaces the base step that takes the top of the stack, and that
		/// stack is empty on this page.
		/// </summary>
		public override void OnPageEnter()
		{
		}

		public override void OnPageExit()
		{
		}
	}
}
