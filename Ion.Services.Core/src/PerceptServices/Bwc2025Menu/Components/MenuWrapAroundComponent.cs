using Ion.Services.Core.Oled;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using System;
using System.Linq;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Components
{
    /// <summary>
    /// A component that represents <c>IMenuComponent</c> when it is wrapped
    /// around, restarting the process of the first component when it is
    /// wrapped around.
    /// <br/><br/>
    /// The child component can wrap around by requesting a transition
    /// to this component from its owner component container.
    /// </summary>
    internal sealed class MenuWrapAroundComponent : IMenuComponent
    {
        /// <summary>
        /// Dispose, should be called when no longer in use.
        /// </summary>
        public void Dispose() { }

        /// <summary>
        /// Will never be used.
        /// </summary>
        public DisplayScreen GetDisplay(string language, int frameNumber) =>
            throw new NotSupportedException();
        /// <summary>
        /// Will never be used.
        /// </summary>
        public bool HasAnimation() =>
            throw new NotSupportedException();
        /// <summary>
        /// Will never be used.
        /// </summary>
        public bool HasDelayedMenuTransistion(out int transistionMs) =>
            throw new NotSupportedException();
        /// <summary>
        /// Will never be used.
        /// </summary>
        public bool IsStayActiveComponent() =>
            throw new NotSupportedException();
        /// <summary>
        /// Will never be used.
        /// </summary>
        public bool IsUncancellable() =>
            throw new NotSupportedException();
        /// <summary>
        /// Will never be used.
        /// </summary>
        public void OnMenuEnter() =>
            throw new NotSupportedException();
        /// <summary>
        /// Will never be used.
        /// </summary>
        public void OnMenuExit() =>
            throw new NotSupportedException();
        /// <summary>
        /// Will never be used.
        /// </summary>
        public void TriggerInteraction(MenuInteraction interaction, out bool userInteractionChangedComponent) =>
            throw new NotSupportedException();
        /// <summary>
        /// Will never be used.
        /// </summary>
        public bool IsComponentContainer() =>
            throw new NotSupportedException();
        /// <summary>
        /// Will never be used.
        /// </summary>
        public void SignalGoBack() =>
            throw new NotSupportedException();
    }
}
