/*
 * Drives the body-camera OLED menu as a small state machine over three modes (idle, home, active)
 * and a set of pages. Button and notification calls pick a page through ChangePage, which exits
 * the old page, can select a component on the new one, enters it and sets the mode.
 * ComponentChangedRoutine then draws the screen and re-arms the timers for that component. Three
 * timers feed back into the same paths: inactivity drops to idle and blanks the display, animation
 * redraws the page with a rising frame number, and the delayed-transition timer re-enters
 * HandleMenuInteraction with DelayedMenuTransition. Pages receive PageAskToGoBack so they can
 * return to the home page on their own.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Ion.Framework;
using Ion.Services.Core.Oled;

namespace Ion.Services.Core.BodyCamService.Bwc2025Menu
{
    /// <summary>
    /// Holds the current page and mode; every redraw goes through m_CurrentPage.GetDisplayScreen
    /// with the current language and animation frame.
    /// </summary>
    internal class Bwc2025Menu : Interfaces.IBwcMenu
    {
        /// <summary>
        /// Screen-off delay after the last interaction, restored by every ResetInactivityTimer
        /// call.
        /// </summary>
        private const int INACTIVITY_TIMER_MS = 10000; // 10 seconds
        /// <summary>
        /// Interval of the animation timer; each elapsed event advances the frame number by one.
        /// </summary>
        private const int ANIMATION_REFRESH_RATE_MS = 500;

        private readonly IOledManager m_OledManager;

        // Management and pages
        private MenuMode m_MenuMode;
        /// <summary>
        /// Null until the first ChangePage; any mode other than IdleMode is set only by ChangePage,
        /// after this field is assigned, so the non-idle code paths can dereference it.
        /// </summary>
        private Interfaces.IMenuPage m_CurrentPage;
        /// <summary>
        /// Passed to GetDisplayScreen; reset to 0 on every component change and while idle, and
        /// wrapped back to 0 at int.MaxValue.
        /// </summary>
        private int m_CurrentAnimationFrame;

        // Pages
        private readonly Interfaces.IMenuPage m_HomePage;
        /// <summary>
        /// The transport-mode and factory-default pages are reached only through their Push
        /// notifications; the flashlight, mute and covert pages are reached only by button holds.
        /// </summary>
        private readonly Interfaces.IMenuPage m_TransportModePage;
        private readonly Interfaces.IMenuPage m_FactoryDefaultPage;
        private readonly Interfaces.IMenuPage m_FlashlightPage;
        private readonly Interfaces.IMenuPage m_MutePage;
        private readonly Interfaces.IMenuPage m_CovertPage;

        /// <summary>
        /// Home-mode lookup: a menu or function press while on the home page opens the OEM-specific
        /// main menu or function page in ActiveMode. Dispose clears it and sets it to null.
        /// </summary>
        private Dictionary<MenuInteraction, Interfaces.IMenuPage> m_MenuInteraction;

        // Screen, Timeout_Timer and Refresh Timer
        private readonly Timer m_InactivityTimer;
        private readonly Timer m_AnimationTimer;
        /// <summary>
        /// Armed with the delay that a component reports; on elapse it feeds DelayedMenuTransition
        /// back into HandleMenuInteraction.
        /// </summary>
        private readonly Timer m_DelayedTransitionTimer;


        private string m_Language;
        private bool m_Disposed;

        public Bwc2025Menu(Interfaces.IMenuBridge menuBridge, string initialLanguage)
        {
            Interfaces.IMenuPage functionPage;
            Interfaces.IMenuPage mainMenuPage;
            // The OEM id chooses between the Garsavik and Altetix variants of the main menu and
            // function pages; all other pages are shared.
            if (BoardInfoWrapper.GetOemId() == BoardInfoOemId.GARSAVIK)
            {
                mainMenuPage = new Pages.Bwc2025MainMenuPageGarsavik(menuBridge, initialLanguage, PageAskToGoBack);
                functionPage = new Pages.Bwc2025FunctionPageGarsavik(menuBridge, initialLanguage, PageAskToGoBack);
            }
            else
            {
                mainMenuPage = new Pages.Bwc2025MainMenuPageAltetix(menuBridge, initialLanguage, PageAskToGoBack);
                functionPage = new Pages.Bwc2025FunctionPageAltetix(menuBridge, initialLanguage, PageAskToGoBack);
            }
            // The home, transport-mode and factory-default pages get no go-back callback; the
            // other pages call PageAskToGoBack to return home.
            m_HomePage = new Pages.Bwc2025HomePage(menuBridge, initialLanguage);
            m_TransportModePage = new Pages.Bwc2025TransportModePage(menuBridge, initialLanguage);
            m_FactoryDefaultPage = new Pages.Bwc2025FactoryDefaultPage(menuBridge, initialLanguage);
            m_FlashlightPage = new Pages.Bwc2025FlashlightPage(menuBridge, initialLanguage, PageAskToGoBack);
            m_MutePage = new Pages.Bwc2025MutePage(menuBridge, initialLanguage, PageAskToGoBack);
            m_CovertPage = new Pages.Bwc2025DoNotDisturbPage(menuBridge, initialLanguage, PageAskToGoBack);
            
            // The manager comes from OledManager.GetInstance(), and this menu's Dispose also
            // disposes it.
            m_OledManager = OledManager.GetInstance();
            m_OledManager.DisplayOnTimeout = -1;
            m_OledManager.DisplayOffOLed(null);

            // Boot message that stays until ClearInitMessage blanks it or the first page change
            // replaces it.
            var displayScreen = new DisplayScreen(true);
            displayScreen.Add(0, 0, new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "Starting"));
            displayScreen.Add(1, 0, new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "Services..."));
            m_OledManager.Screen = displayScreen;

            m_MenuInteraction = new Dictionary<MenuInteraction, Interfaces.IMenuPage>
            {
                { MenuInteraction.MenuButtonPressed, mainMenuPage},
                { MenuInteraction.FunctionButtonPressed, functionPage}
            };


            // Default state
            m_MenuMode = MenuMode.IdleMode;
            // Starting idle with no page means that the first interaction of any kind lands on the
            // home page, and CheckIfCurrentComponentCancellable treats the null page as
            // cancellable.
            m_CurrentPage = null;
            m_Language = initialLanguage;

            // Timers handling
            m_InactivityTimer = new Timer(INACTIVITY_TIMER_MS);
            // AutoReset is false, so the inactivity timer fires once per start;
            // ResetInactivityTimer starts it again.
            m_InactivityTimer.Elapsed += InactivityTimerCallback;
            m_InactivityTimer.AutoReset = false;

            m_AnimationTimer = new Timer(ANIMATION_REFRESH_RATE_MS);
            m_AnimationTimer.Elapsed += AnimationTimerCallback;
            m_AnimationTimer.AutoReset = false;

            // No interval is given here; ComponentChangedRoutine sets it from the component's
            // delay before each start.
            m_DelayedTransitionTimer = new Timer();
            m_DelayedTransitionTimer.Elapsed += DelayedTransistionTimerCallback;
            m_AnimationTimer.AutoReset = true; // repetitive event mode, it will trigger forever
            m_Disposed = false;
        }

        // finalizer
        ~Bwc2025Menu()
        {
            Dispose(false);
        }

        // dispose, when implementation using (Bwc2025Menu menu = new Bwc2025Menu()) end {}
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer and Dispose() run the same cleanup; the m_Disposed flag makes repeated
        /// calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_Disposed)
            {
                // Handlers are detached before the timers are disposed, so no later Elapsed event
                // reaches the callbacks once the dictionary and the page are cleared.
                m_InactivityTimer.Elapsed -= InactivityTimerCallback;
                m_AnimationTimer.Elapsed -= AnimationTimerCallback;
                m_DelayedTransitionTimer.Elapsed -= DelayedTransistionTimerCallback;
                m_InactivityTimer.Dispose();
                m_AnimationTimer.Dispose();
                m_DelayedTransitionTimer.Dispose();
                m_OledManager.Dispose();

                m_MenuInteraction.Clear();
                m_MenuInteraction = null;

                m_CurrentPage = null;
                m_Disposed = true;
            }
        }

        #region Timer Callbacks
        private void InactivityTimerCallback(object source, ElapsedEventArgs e)
        {
            // Only the mode and the display change; the current page stays assigned, so the next
            // interaction goes through the idle branch of HandleMenuInteraction and lands on the
            // home page.
            m_MenuMode = MenuMode.IdleMode;
            m_OledManager.DisplayOffOLed(null);
        }

        private void AnimationTimerCallback(object source, ElapsedEventArgs e)
        {
            // After an inactivity timeout the mode is idle, so a late tick resets the frame
            // instead of redrawing a blanked screen.
            if (m_MenuMode != MenuMode.IdleMode)
            {
                m_CurrentAnimationFrame++;
                // Wraps before overflow; pages then see frame 0 again.
                if (m_CurrentAnimationFrame == int.MaxValue)
                {
                    m_CurrentAnimationFrame = 0;
                }
                m_OledManager.Screen = m_CurrentPage.GetDisplayScreen(m_Language, m_CurrentAnimationFrame);
            }
            else
            {
                m_CurrentAnimationFrame = 0; // Because animation can only be for Transport Mode or Factory Default mode
            }
        }

        private void DelayedTransistionTimerCallback(object source, ElapsedEventArgs e)
        {
            // Takes the same path as a button press; in ActiveMode it reaches the page through
            // PropagateUserInteraction, where components link DelayedMenuTransition to their next
            // component.
            HandleMenuInteraction(MenuInteraction.DelayedMenuTransition);
        }
        #endregion Timer Callbacks

        #region Utils
        private void ResetInactivityTimer()
        {
            // Needs a non-null m_CurrentPage. A stay-active component leaves the timer stopped,
            // because ComponentChangedRoutine stops it first, so the screen does not time out
            // while that component is shown.
            if (!m_CurrentPage.PresentComponentIsStayActiveComponent())
            {
                // Stop, set the interval, then start: this begins a full 10 s countdown instead of
                // continuing the old one.
                m_InactivityTimer.Stop();
                m_InactivityTimer.Interval = INACTIVITY_TIMER_MS;
                m_InactivityTimer.Start();
            }
        }

        private void ComponentChangedRoutine()
        {
            // All timers are stopped first, so no event armed for the previous component fires
            // against the new one.
            m_InactivityTimer.Stop();
            m_DelayedTransitionTimer.Stop();
            m_AnimationTimer.Stop();
            m_CurrentAnimationFrame = 0;
            // The first frame is drawn at once; the animation timer supplies only the later
            // frames.
            m_OledManager.Screen = m_CurrentPage.GetDisplayScreen(m_Language, m_CurrentAnimationFrame);
            ResetInactivityTimer();

            if (m_CurrentPage.PresentComponentHasAnimation())
            {
                m_AnimationTimer.Interval = ANIMATION_REFRESH_RATE_MS;
                m_AnimationTimer.Start();
            }

            // The delay comes from the component; the flashlight, silent and tagged components are
            // built with timed transitions of 1000, 1000 and 3000 ms.
            if (m_CurrentPage.PresentComponentHasDelayedMenuTransistion(out var delay))
            {
                m_DelayedTransitionTimer.Interval = delay;
                m_DelayedTransitionTimer.Start();
            }
        }

        private void PageAskToGoBack()
        {
            // Goes home and shows the default component; it redraws by itself because pages call
            // it directly, outside HandleMenuInteraction.
            ChangePage(m_HomePage, MenuMode.HomeMenuMode, delegate { m_HomePage.ShowSpecificComponent(Interfaces.SpecificComponentId.DefaultComponent); });
            ComponentChangedRoutine();
        }
         
        private void ChangePage(Interfaces.IMenuPage page, MenuMode mode, Action optionalChangeContextAction = null)
        {
            // Order matters: the old page exits before the swap, the context action selects a
            // component before OnPageEnter runs on the new page, and the mode changes last.
            m_CurrentPage?.OnPageExit();  // If current page is not null call OnPageExit
            m_CurrentPage = page;
            optionalChangeContextAction?.Invoke();
            m_CurrentPage.OnPageEnter();
            m_MenuMode = mode;
        }

        private bool CheckIfCurrentComponentCancellable()
        {
            // With no page yet, everything counts as cancellable; otherwise an uncancellable
            // component blocks the hold shortcuts and the return to home.
            return (m_CurrentPage == null || !m_CurrentPage.PresentComponentIsUncancellable());
        }
#endregion Utils

        #region Public Members
        public void ChangeOrientation(Orientation orientation)
        {
            m_OledManager.SetOrientation(orientation);
        }
        
        public void ClearInitMessage()
        {
            m_OledManager.DisplayOffOLed(null);
        }

        public void HandleMenuInteraction(MenuInteraction interaction)
        {
            bool refreshComponent = false;
            // Hold shortcuts are checked first, so they work from idle, home and active modes
            // alike, as long as the current component can be cancelled.
            if (interaction == MenuInteraction.FunctionButtonHold && CheckIfCurrentComponentCancellable())
            {
                ChangePage(m_FlashlightPage, MenuMode.ActiveMode);
                refreshComponent = true;
            }
            else if (interaction == MenuInteraction.MenuButtonHold && CheckIfCurrentComponentCancellable())
            {
                ChangePage(m_MutePage, MenuMode.ActiveMode);
                refreshComponent = true;
            }
            else if (interaction == MenuInteraction.SelectButtonHold && CheckIfCurrentComponentCancellable())
            {
                ChangePage(m_CovertPage, MenuMode.ActiveMode);
                refreshComponent = true;
            }
            else if (m_MenuMode == MenuMode.IdleMode || (m_MenuMode == MenuMode.ActiveMode && interaction == MenuInteraction.PowerButtonPressed))
            {
                // From idle, any interaction only wakes the menu to the home page: a menu press
                // while idle shows home, and a second press opens the main menu. In ActiveMode the
                // power button leads back home.
                if (CheckIfCurrentComponentCancellable())
                {
                    ChangePage(m_HomePage, MenuMode.HomeMenuMode, delegate { m_HomePage.ShowSpecificComponent(Interfaces.SpecificComponentId.DefaultComponent); });
                    refreshComponent = true;
                }
            }
            else if (m_MenuMode == MenuMode.HomeMenuMode)
            {
                // In home mode, presses with no entry, such as the power button or a delayed
                // transition, are ignored.
                if (m_MenuInteraction.TryGetValue(interaction, out Interfaces.IMenuPage newPage))
                {
                    ChangePage(newPage, MenuMode.ActiveMode);
                    refreshComponent = true;
                }
            }
            else if (m_MenuMode == MenuMode.ActiveMode)
            {
                // The page decides whether its component changed; the inactivity countdown
                // restarts either way unless the component is stay-active.
                m_CurrentPage.PropagateUserInteraction(interaction, out refreshComponent);
                ResetInactivityTimer();
            }

            // Refresh screen if any changes occurred
            if (refreshComponent)
            {
                ComponentChangedRoutine();
            }
        }

        public void SetContrastDivider(uint contrastDivider)
        {
            // Formula linear:
            // contrast = 100/contrastDivider
            uint contrastSetting = 100u / contrastDivider;
            // uint division truncates: a divider of 3 sets 33, a divider of 1 sets 100, and any
            // divider above 100 sets 0.
            m_OledManager.Contrast = contrastSetting;
        }

        public void PushLowBatteryNotification()
        {
        }

        public void PushRecordingStartNotification()
        {
            // Recording start and stop force the home page onto their own component, even from
            // idle or another page, without the cancellable check.
            ChangePage(m_HomePage, MenuMode.HomeMenuMode, delegate { m_HomePage.ShowSpecificComponent(Interfaces.SpecificComponentId.StartRecording); });
            ComponentChangedRoutine();
        }

        public void PushRecordingStopNotification()
        {
            ChangePage(m_HomePage, MenuMode.HomeMenuMode, delegate { m_HomePage.ShowSpecificComponent(Interfaces.SpecificComponentId.StopRecording); });
            ComponentChangedRoutine();
        }

        public void PushTransportModeNotification()
        {
            // Transport mode and factory default take over in ActiveMode. Later presses reach
            // these pages through PropagateUserInteraction, except holds and the power press,
            // which still need CheckIfCurrentComponentCancellable to pass.
            ChangePage(m_TransportModePage, MenuMode.ActiveMode, delegate { m_TransportModePage.ShowSpecificComponent(Interfaces.SpecificComponentId.DefaultComponent); });
            ComponentChangedRoutine();
        }

        public void PushFactoryDefaultNotification()
        {
            ChangePage(m_FactoryDefaultPage, MenuMode.ActiveMode, delegate { m_FactoryDefaultPage.ShowSpecificComponent(Interfaces.SpecificComponentId.DefaultComponent); });
            ComponentChangedRoutine();
        }

        public void ChangeLanguage(string language)
        {
            m_Language = language;
            // Update the screen
            if (m_MenuMode == MenuMode.ActiveMode || m_MenuMode == MenuMode.HomeMenuMode)
            {
                // In idle the display is off, so the new language is applied only at the next
                // redraw.
                m_OledManager.Screen = m_CurrentPage.GetDisplayScreen(m_Language, m_CurrentAnimationFrame);
            }
        }

        /// <summary>
        /// When the screen is off, waking always lands on the home default component. When it is
        /// on with a page shown, waking only extends the timeout.
        /// </summary>
        public void WakeUpScreen()
        {
            if (!m_OledManager.IsOledOn)
            {
                ChangePage(m_HomePage, MenuMode.HomeMenuMode, delegate { m_HomePage.ShowSpecificComponent(Interfaces.SpecificComponentId.DefaultComponent); });
                ComponentChangedRoutine();
            }
            else if (m_CurrentPage != null)
            {
                ResetInactivityTimer();
            }
        }
#endregion Public Members
    }
}
