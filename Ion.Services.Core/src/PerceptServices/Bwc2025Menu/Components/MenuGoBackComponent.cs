using Ion.Services.Core.Oled;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using System;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Components
{
    /// <summary>
    /// A component that represents <c>IMenuComponent</c> when it is going
    /// back to the previous component. Mostly, it is used to inform the parent
    /// component group.
    /// <br/><br/>
    /// The child component can go back by calling <c>SignalGoBack()</c>
    /// on its owner component container.
    /// </summary>
    internal sealed class MenuGoBackComponent : IMenuComponent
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
