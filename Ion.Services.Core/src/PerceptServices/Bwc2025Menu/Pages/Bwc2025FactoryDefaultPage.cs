/*
 * A page that shows a fixed "Reset Config..." warning built with the common header. The warning is
 * marked uncancellable and stay-alive, and the page takes no go-back callback.
 */
using System;
using Ion.Services.Core.Common;
using Ion.Services.Core.Oled;
using Ion.Services.Core.PerceptServices.Bwc2025Menu;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Components;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using ErrorEventArgs = Ion.Framework.ErrorEventArgs;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Pages
{
    internal class Bwc2025FactoryDefaultPage : MenuPageBase
    {
        /// <summary>
        /// Built in the constructor but never pushed on the component stack; it becomes current
        /// only when ShowSpecificComponent forces it.
        /// </summary>
        private readonly IMenuComponent m_FactoryDefaultWarning;
        
        public Bwc2025FactoryDefaultPage(IMenuBridge menuBridge, string initialLanguage)
            : base(menuBridge, MenuInteraction.None)
        {
            var menuPageBuilder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);

            var displayScreen = new DisplayScreen(false);
            var titleTextItem = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Reset Config...");
            var bodyTextItem = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            displayScreen.Add(0, 0, titleTextItem);
            displayScreen.Add(1, 0, bodyTextItem);
            
            // The builder is passed by ref to BuildCommonHeader, and the chain continues from what
            // it returns.
            m_FactoryDefaultWarning = MenuPageBase.BuildCommonHeader(ref menuPageBuilder)
                .AddDisplay(displayScreen)
                .MakeUncancellable()
                .ActivateStayAliveComponent()
                .Build();
        }

        /// <summary>
        /// Only DefaultComponent is accepted; any other id throws ArgumentOutOfRangeException, so
        /// the menu's ChangePage action must pass DefaultComponent.
        /// </summary>
        public override void ShowSpecificComponent(SpecificComponentId id)
        {
            switch (id)
            {
                case SpecificComponentId.DefaultComponent:
                {
                    ForceCurrentComponent(m_FactoryDefaultWarning);
                    break;
                }
                default:
                {
                    throw new ArgumentOutOfRangeException(nameof(id), id, null);
                }
            }
        }

        /// <summary>
        /// Empty, so entering keeps whichever component ChangePage's action just forced, since that
        /// action runs before OnPageEnter.
        /// </summary>
        public override void OnPageEnter()
        {
        }

        public override void OnPageExit()
        {
        }
    }
}
