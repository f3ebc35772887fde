/*
 * Marker that a page links to an interaction. When MenuComponentGroup receives it as a transition
 * target, it recognises the type and runs its go-back delegate instead of making the marker
 * current. No other member is used on that path, so each one except Dispose throws
 * NotSupportedException.
 */
using System;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;

namespace Ion.Services.Core.BodyCamService.Bwc2025Menu.Components
{
    /// <summary>
    /// This class is just an in-between class to flag the MenuComponentGroup that it should go back.
    /// </summary>
    internal sealed class MenuGoBackComponent : IMenuComponent
    {
        /// <summary>
        /// Dispose is empty so that MenuComponentGroup's Dispose, which disposes every stacked
        /// entry including markers added by BuildGoBackComponent, passes over it without throwing.
        /// </summary>
        public void Dispose()
        {
        }

        public DisplayScreen GetDisplay(string language, int frameNumber)
        {
            // Reading the display from this marker, or any other treatment of it as a real page,
            // fails here.
            throw new NotSupportedException();
        }

        public bool HasAnimation()
        {
            throw new NotSupportedException();
        }

        public bool HasDelayedMenuTransistion(out int transistionMs)
        {
            throw new NotSupportedException();
        }

        public bool IsStayActiveComponent()
        {
            throw new NotSupportedException();
        }

        public bool IsUncancellable()
        {
            throw new NotSupportedException();
        }

        public void OnMenuEnter()
        {
            throw new NotSupportedException();
        }

        public void OnMenuExit()
        {
            throw new NotSupportedException();
        }

        public void TriggerInteraction(MenuInteraction interaction, out bool userInteractionChangedComponent)
        {
            throw new NotSupportedException();
        }

        public bool IsComponentContainer()
        {
            throw new NotSupportedException();
        }

        public void SignalGoBack()
        {
            throw new NotSupportedException();
        }
    }
}
