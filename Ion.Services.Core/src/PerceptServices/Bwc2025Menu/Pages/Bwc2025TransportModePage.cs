/*
 * Shows a "Transport Mode?" prompt that calls the bridge's EnableTransportMode when the select
 * button is pressed. The page passes no go-back action, and its single display is reached by
 * forcing it through ShowSpecificComponent.
 */
using Ion.Services.Core.PerceptServices.Bwc2025Menu;
using System;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Pages
{
    internal class Bwc2025TransportModePage : MenuPageBase
    {
        readonly IMenuComponent m_TransportModeConfirmation;

        /// <summary>
        /// Passes null as the go-back function, and initialLanguage is unused.
        /// </summary>
        public Bwc2025TransportModePage(IMenuBridge menuBridge, string initialLanguage) : base(menuBridge, MenuInteraction.None, null)
        {
            var pageBuilder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);

            var transportModeConfirmationScreen = new Oled.DisplayScreen();
            {
                var confirmationItem = new Oled.DisplayTextItem(true, Oled.AutoPadStyle.PaddingSpacesRight, 16, "Transport Mode?");
                transportModeConfirmationScreen.Add(0, 0, confirmationItem);
                var pressSelectItem = new Oled.DisplayTextItem(true, Oled.AutoPadStyle.PaddingSpacesRight, 16, "Press Select");
                transportModeConfirmationScreen.Add(1, 0, pressSelectItem);
            }

            // The component is not pushed onto m_ComponentStack here. It is stored in the field so
            // that ShowSpecificComponent can force it.
            m_TransportModeConfirmation = BuildCommonHeader(ref pageBuilder)
                .AddDisplay(transportModeConfirmationScreen, null)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.EnableTransportMode)
                .Build();
        }

        /// <summary>
        /// Only DefaultComponent is supported; any other id throws ArgumentOutOfRangeException.
        /// </summary>
        public override void ShowSpecificComponent(SpecificComponentId id)
        {
            if (id == SpecificComponentId.DefaultComponent)
            {
                ForceCurrentComponent(m_TransportModeConfirmation);
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(id), id, null);
            }
        }

        /// <summary>
        /// These are empty overrides: unlike the QR page, enter and exit do not call the base
        /// implementations.
        /// </summary>
        public override void OnPageEnter()
        {
        }

        public override void OnPageExit()
        {
        }
    };
}
