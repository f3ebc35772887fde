/*
 * Marker that a page links to an interaction. When MenuComponentGroup receives it as a transition
 * target, it resets its current component to m_ComponentStack.First(), which is the most recently
 * pushed entry, and enters it. It is never made current itself, and every member except Dispose
 * throws NotSupportedException.
 */
using System;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;

namespace Ion.Services.Core.BodyCamService.Bwc2025Menu.Components
{
    /// <summary>
    /// This class is just an in-between class to flag the MenuComponentGroup to what it should do next.
    /// </summary>
    internal sealed class MenuWrapAroundComponent : IMenuComponent
    {
        /// <summary>
        /// Dispose is empty so that MenuComponentGroup's Dispose, which disposes every stacked
        /// entry including markers added by BuildWrapAroundComponent, completes.
        /// </summary>
        public void Dispose()
        {
        }

        public DisplayScreen GetDisplay(string language, int frameNumber)
        {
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
