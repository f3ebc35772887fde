/*
 * Runs a small OLED menu. It holds a fixed set of pages, tracks which one is current and in which
 * mode, and redraws the display whenever the shown component changes. Button input enters through
 * HandleMenuInteraction, which tries the snapshot shortcut first, then the hold/press rule table,
 * and then either opens the home page or forwards the input to the current page. Three
 * System.Timers timers share the current page and mode: an inactivity timer that turns the display
 * off or shows a dimmed recording-timer view, a repeating animation redraw, and a one-shot timer
 * that feeds DelayedMenuTransition back into the dispatcher. Every page switch goes through
 * ChangePage, which ends in ComponentChangedRoutine to redraw and restart the timers.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Ion.Framework;
using Ion.Services.Core.Common;
using Ion.Services.Core.Oled;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Pages;
using ErrorEventArgs = Ion.Framework.ErrorEventArgs;
using Action = System.Action;

#region INTERNAL

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu
{
    internal class Bwc2025Menu : IBwcMenu
    {
        /// <summary>
        /// Restarted at the full 10 s by ResetInactivityTimer after each handled input or component
        /// change.
        /// </summary>
        private const int INACTIVITY_TIMER_MS = 10000;
        /// <summary>
        /// At 500 ms the frame counter advances twice per second while the menu is not idle.
        /// </summary>
        private const int ANIMATION_REFRESH_RATE_MS = 500;
        /// <summary>
        /// Contrast used while dimmed by inactivity; the earlier value is kept in
        /// m_ContrastBeforeDim and put back on the next ResetInactivityTimer.
        /// </summary>
        private const uint DIM_CONTRAST_PERCENT = 0;

        /// <summary>
        /// When RequiredMode is set, the rule fires only in that mode. When it is null, the rule
        /// fires from any mode, but only if the current component can be cancelled.
        /// </summary>
        private struct MenuInteractionRule
        {
            public IMenuPage Page { get; }
            public MenuMode? RequiredMode { get; }

            public MenuInteractionRule(IMenuPage page, MenuMode? requiredMode = null)
            {
                Page = page;
                RequiredMode = requiredMode;
            }
        }
        
        #region Controls

        private readonly IOledManager m_OledManager;
        private MenuMode m_MenuMode;
        private IMenuPage m_CurrentPage;
        private int m_CurrentAnimationFrame;

        #endregion

        #region Pages

        private readonly IMenuPage m_HomePage;
        private readonly IMenuPage m_TransportModePage;
        private readonly IMenuPage m_FactoryDefaultPage;
        private readonly IMenuPage m_FlashlightPage;
        private readonly IMenuPage m_MutePage;
        private readonly IMenuPage m_SnapshotPage;
        private readonly IMenuPage m_CovertPage;
        private readonly IMenuPage m_QrScanPage;

        #endregion

        /// <summary>
        /// Read by TryHandleMenuInteractionRule; cleared and set to null on Dispose.
        /// </summary>
        private Dictionary<MenuInteraction, MenuInteractionRule> m_MenuInteractionRules;

        #region Timers

        private readonly Timer m_InactivityTimer;
        private readonly Timer m_AnimationTimer;
        private readonly Timer m_DelayedTransitionTimer;

        #endregion


        /// <summary>
        /// Passed to every GetDisplayScreen call.
        /// </summary>
        private string m_Language;
        private bool m_Disposed;
        
        private MenuInactivityMode m_InactivityMode;
        /// <summary>
        /// True only between the dim in the inactivity callback and the next ResetInactivityTimer
        /// or InactivityMode change.
        /// </summary>
        private bool m_IsDimmedByInactivity;
        /// <summary>
        /// Written through the callback handed to the main menu and QR pages, and read from the
        /// inactivity timer callback, which System.Timers raises on a thread-pool thread.
        /// </summary>
        private volatile bool m_IsQrScanPageVisible;
        private uint m_ContrastBeforeDim;
        
        public bool IsIdle => m_MenuMode == MenuMode.IdleMode;
        
        /// <summary>
        /// Notifications are held back only while the QR page is flagged visible and its present
        /// component reports itself uncancellable.
        /// </summary>
        private bool IsQrScanBlocking => m_IsQrScanPageVisible && !CheckIfCurrentComponentCancellable();

        /// <summary>
        /// The main-menu variant is chosen by comparing the board OEM id, and the OledManager
        /// singleton is used as the display.
        /// </summary>
        public Bwc2025Menu(IMenuBridge menuBridge, string initialLanguage) :
            this(menuBridge, initialLanguage, BoardInfoWrapper.GetOemId() == BoardInfoOemId.BWC_i6_GARSAVIK25, OledManager.GetInstance())
        {
        }

        internal Bwc2025Menu(IMenuBridge menuBridge, string initialLanguage, bool isGarsavik, IOledManager oledManager)
        {
            // The main menu is reachable only through the MenuButtonPressed rule, so no field
            // holds it.
            IMenuPage mainMenu;
            if (isGarsavik)
            {
                mainMenu = new Bwc2025MainMenuPageGarsavik(menuBridge, initialLanguage, PageAskToGoBack,
                    SetQrScanPageVisibility);
            }
            else 
            {
                mainMenu = new Bwc2025MainMenuPageAltetix(menuBridge, initialLanguage, PageAskToGoBack,
                    SetQrScanPageVisibility);
            }

            m_HomePage = new Bwc2025HomePage(menuBridge, initialLanguage);
            m_TransportModePage = new Bwc2025TransportModePage(menuBridge, initialLanguage);
            m_FactoryDefaultPage = new Bwc2025FactoryDefaultPage(menuBridge, initialLanguage);
            m_FlashlightPage = new Bwc2025FlashlightPage(menuBridge, initialLanguage, PageAskToGoBack);
            m_MutePage = new Bwc2025MutePage(menuBridge, initialLanguage, PageAskToGoBack);
            m_SnapshotPage = new Bwc2025SnapshotPage(menuBridge, PageAskToGoBack);
            m_CovertPage = new Bwc2025CovertPage(menuBridge, initialLanguage, PageAskToGoBack);
            m_QrScanPage = new Bwc2025QrScanPage(menuBridge, initialLanguage, PageAskToGoBack, SetQrScanPageVisibility, false);
            
            m_OledManager = oledManager;
            
            const int prOnTime = -1; // It needs on time to display only the invite to pair but not the interface after. The interface will have it's own timer to turn off the display.
            m_OledManager.DisplayOnTimeout = prOnTime;
            // The display is switched off and then given a two-line boot message screen;
            // ClearInitMessage switches it off again.
            m_OledManager.DisplayOffOLed(null);
            var displayScreen = new DisplayScreen(true);
            displayScreen.Add(0, 0, new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "Starting"));
            displayScreen.Add(1, 0, new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "Services..."));
            m_OledManager.Screen = displayScreen;
            
            // The hold interactions open their pages from any mode. MenuButtonPressed opens the
            // main menu only from HomeMenuMode. Example: from idle, the first press fails the rule
            // and falls through to the home page; the second press then opens the main menu in
            // ActiveMode.
            m_MenuInteractionRules = new Dictionary<MenuInteraction, MenuInteractionRule>
            {
                // Flashlight
                { MenuInteraction.FunctionButtonHold, new MenuInteractionRule(m_FlashlightPage) },

                // Mute
                { MenuInteraction.MenuButtonHold, new MenuInteractionRule(m_MutePage) },

                // Covert
                { MenuInteraction.SelectButtonHold, new MenuInteractionRule(m_CovertPage) },
                
                // Menu Button
                { MenuInteraction.MenuButtonPressed, new MenuInteractionRule(mainMenu, MenuMode.HomeMenuMode) },
            };
            
            // Idle mode with a null page: the animation callback and ChangeLanguage read
            // m_CurrentPage only outside idle mode.
            m_MenuMode = MenuMode.IdleMode;
            m_CurrentPage = null;

            m_Language = initialLanguage;
            m_InactivityTimer = new Timer(INACTIVITY_TIMER_MS);
            m_InactivityTimer.Elapsed += InactivityTimerCallback;
            // One-shot: it fires once per restart, and the callback stops it again.
            m_InactivityTimer.AutoReset = false;

            m_AnimationTimer = new Timer(ANIMATION_REFRESH_RATE_MS);
            m_AnimationTimer.Elapsed += AnimationTimerCallback;
            m_AnimationTimer.AutoReset = true;

            // No interval until ComponentChangedRoutine copies one from the component.
            m_DelayedTransitionTimer = new Timer();
            m_DelayedTransitionTimer.Elapsed += DelayedTransistionTimerCallback;
            m_DelayedTransitionTimer.AutoReset = false;

            m_Disposed = false;
            m_IsDimmedByInactivity = false;
            m_InactivityMode = MenuInactivityMode.CleanAndClose;
            // Restore value used if a contrast is needed before any dim has saved one.
            m_ContrastBeforeDim = 100;
        }

        ~Bwc2025Menu()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// m_Disposed makes later calls no-ops. The same teardown runs from Dispose() and from the
        /// finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (m_Disposed) return;

            // The timers are detached and disposed first, so no callback reaches m_OledManager or
            // m_CurrentPage after disposal.
            m_InactivityTimer.Elapsed -= InactivityTimerCallback;
            m_AnimationTimer.Elapsed -= AnimationTimerCallback;
            m_DelayedTransitionTimer.Elapsed -= DelayedTransistionTimerCallback;
            m_InactivityTimer.Dispose();
            m_AnimationTimer.Dispose();
            m_DelayedTransitionTimer.Dispose();
            // The OLED manager passed in is disposed with the menu, so it must not be used
            // afterwards.
            m_OledManager.Dispose();
            m_MenuInteractionRules.Clear();
            m_MenuInteractionRules = null;
            m_CurrentPage = null;

            m_Disposed = true;
        }

        public MenuInactivityMode InactivityMode
        {
            get => m_InactivityMode;
            // Changing the mode also undoes any current dim and restarts the countdown.
            set
            {
                m_InactivityMode = value;
                ResetInactivityTimer();
            }
        }

        #region Timer Callbacks

        private void InactivityTimerCallback(object source, ElapsedEventArgs e)
        {
            // If the QR scan page shows a stay-active component, just stop the inactivity timer.
            //
            // Otherwise, handle the inactivity according to the inactivity mode.
            if (m_IsQrScanPageVisible && m_CurrentPage.PresentComponentIsStayActiveComponent())
            {
                m_InactivityTimer.Stop();
                return;
            }
            
            switch (InactivityMode)
            {
                case MenuInactivityMode.CleanAndClose:
                {
                    // In CleanAndClose, a stay-active component keeps the display on; the timer is
                    // still stopped below, so it won't fire again until the next reset.
                    if (m_CurrentPage == null || !m_CurrentPage.PresentComponentIsStayActiveComponent())
                    {
                        m_IsDimmedByInactivity = false;
                        m_MenuMode = MenuMode.IdleMode;
                        m_OledManager.DisplayOffOLed(null);
                    }
                    break;
                }
                case MenuInactivityMode.ShowDimmedRecTimerPage:
                {
                    // ChangePage ends in ResetInactivityTimer, which restores any earlier dim and
                    // clears the flag. The check below therefore normally passes, and the contrast
                    // saved at 230 is the undimmed one.
                    ChangePage(m_HomePage, MenuMode.HomeMenuMode,
                        () => m_HomePage.ShowSpecificComponent(SpecificComponentId.TimerRecording));

                    if (InactivityMode == MenuInactivityMode.ShowDimmedRecTimerPage &&
                        m_IsDimmedByInactivity == false)
                    {
                        m_IsDimmedByInactivity = true;
                        m_ContrastBeforeDim = m_OledManager.Contrast;
                        m_OledManager.Contrast = DIM_CONTRAST_PERCENT;
                    }
                    break;
                }
            }

            // Cancels the restart that ChangePage made in the dim case, so the dimmed page stays
            // until the next input.
            m_InactivityTimer.Stop();
        }

        private void AnimationTimerCallback(object source, ElapsedEventArgs e)
        {
            if (m_MenuMode != MenuMode.IdleMode)
            {
                // Counts up from the 0 set by ComponentChangedRoutine and wraps back to 0 before
                // it can overflow.
                m_CurrentAnimationFrame += 1;
                if (m_CurrentAnimationFrame == int.MaxValue)
                {
                    m_CurrentAnimationFrame = 0;
                }

                m_OledManager.Screen = m_CurrentPage.GetDisplayScreen(m_Language, m_CurrentAnimationFrame);
            }
            else
            {
                // Keeps the next animation starting from frame 0.
                m_CurrentAnimationFrame = 0;
            }
        }

        private void DelayedTransistionTimerCallback(object source, ElapsedEventArgs e)
        {
            m_DelayedTransitionTimer.Stop();
            // Routed through the normal dispatcher: outside idle mode it reaches the current page,
            // and it does not restart the inactivity timer.
            HandleMenuInteraction(MenuInteraction.DelayedMenuTransition);
        }

        #endregion

        #region Private Routines

        private void ResetInactivityTimer()
        {
            // The dim is undone before the restart, so any input brings full contrast back.
            if (m_IsDimmedByInactivity)
            {
                m_OledManager.Contrast = m_ContrastBeforeDim;
                m_IsDimmedByInactivity = false;
            }
            
            m_InactivityTimer.Stop();
            m_InactivityTimer.Interval = INACTIVITY_TIMER_MS;
            m_InactivityTimer.Start();
        }

        /// <summary>
        /// Runs after every page switch or component change. Stopping all timers first drops any
        /// pending transition or animation from the previous component. Frame 0 is drawn, the
        /// inactivity countdown restarts, and the animation and delayed-transition timers start
        /// only if the new component asks for them. Example: the covert display asks for a 1000 ms
        /// transition.
        /// </summary>
        private void ComponentChangedRoutine()
        {
            m_InactivityTimer.Stop();
            m_DelayedTransitionTimer.Stop();
            m_AnimationTimer.Stop();
            m_CurrentAnimationFrame = 0;
            m_OledManager.Screen = m_CurrentPage.GetDisplayScreen(m_Language, m_CurrentAnimationFrame);
            ResetInactivityTimer();

            if (m_CurrentPage.PresentComponentHasAnimation())
            {
                m_AnimationTimer.Interval = ANIMATION_REFRESH_RATE_MS;
                m_AnimationTimer.Start();
            }

            if (m_CurrentPage.PresentComponentHasDelayedMenuTransistion(out int timerMs))
            {
                m_DelayedTransitionTimer.Interval = timerMs;
                m_DelayedTransitionTimer.Start();
            }
        }

        /// <summary>
        /// Given to pages as their go-back callback; it always lands on the home page's default
        /// component in HomeMenuMode.
        /// </summary>
        private void PageAskToGoBack()
        {
            ChangePage(m_HomePage, MenuMode.HomeMenuMode,
                () => m_HomePage.ShowSpecificComponent(SpecificComponentId.DefaultComponent));
        }

        /// <summary>
        /// Order matters: the old page exits, the new one becomes current, the action picks its
        /// component before OnPageEnter, and the mode is set before redraw.
        /// </summary>
        private void ChangePage(IMenuPage page, MenuMode mode, Action optionalChangeContextAction = null)
        {
            m_CurrentPage?.OnPageExit();

            m_CurrentPage = page;
            optionalChangeContextAction?.Invoke();

            m_CurrentPage.OnPageEnter();

            m_MenuMode = mode;
            ComponentChangedRoutine();
        }
        
        private bool CheckIfCurrentComponentCancellable()
        {
            // A null page counts as cancellable, so from start-up nothing is blocked.
            return (m_CurrentPage == null || !m_CurrentPage.PresentComponentIsUncancellable());
        }
        
        private void SetQrScanPageVisibility(bool visible)
        {
            m_IsQrScanPageVisible = visible;
        }
        
        /// <summary>
        /// Returns true when the interaction is consumed. A blocked rule also returns true, so the
        /// input is swallowed instead of reaching the home or forwarding branches. Rule pages
        /// always open in ActiveMode.
        /// </summary>
        private bool TryHandleMenuInteractionRule(MenuInteraction interaction)
        {
            if (!m_MenuInteractionRules.TryGetValue(interaction, out MenuInteractionRule rule))
            {
                return false;
            }

            // Example: MenuButtonPressed in ActiveMode returns false here and is forwarded to the
            // current page.
            if (rule.RequiredMode != null && m_MenuMode != rule.RequiredMode.Value)
            {
                return false;
            }
            
            // Optional mode is not required, so we check if we are in the correct component to move
            // into the next page if needed.
            if (rule.RequiredMode == null && !CheckIfCurrentComponentCancellable())
            {
                return true;
            }

            ChangePage(rule.Page, MenuMode.ActiveMode);
            return true;
        }

        private bool TryTakeSnapshot(MenuInteraction interaction)
        {
            // A function press opens the snapshot page from idle or home. In ActiveMode it falls
            // through and is forwarded to the current page.
            if (interaction != MenuInteraction.FunctionButtonPressed || (m_MenuMode != MenuMode.IdleMode && m_MenuMode != MenuMode.HomeMenuMode))
                return false;
            ChangePage(m_SnapshotPage, MenuMode.ActiveMode);
            return true;
        }
        
        #endregion

        #region Public Command Methods

        public void ChangeOrientation(Orientation orientation)
        {
            m_OledManager.SetOrientation(orientation);
        }

        public void ClearInitMessage()
        {
            m_OledManager.DisplayOffOLed(null);
        }

        /// <summary>
        /// Dispatch order: snapshot, then rule table, then mode-based handling. The first that
        /// handles the input ends the call.
        /// </summary>
        public void HandleMenuInteraction(MenuInteraction interaction)
        {
            if (TryTakeSnapshot(interaction))
            {
                return;
            }
            
            if (TryHandleMenuInteractionRule(interaction))
            {
                return;
            }

            // Any leftover input wakes an idle menu to home, and a power press returns an active
            // menu to home. Both need a cancellable component; otherwise the input is ignored.
            if ((m_MenuMode == MenuMode.IdleMode) ||
                (m_MenuMode == MenuMode.ActiveMode && interaction == MenuInteraction.PowerButtonPressed))
            {
                if (CheckIfCurrentComponentCancellable())
                {
                    ChangePage(m_HomePage, MenuMode.HomeMenuMode,
                        () => m_HomePage.ShowSpecificComponent(SpecificComponentId.DefaultComponent));
                }
            }
            else if ((m_MenuMode == MenuMode.ActiveMode) ||
                     (interaction == MenuInteraction.DelayedMenuTransition))
            {
                // Forward the interaction to the current page.
                m_CurrentPage.PropagateUserInteraction(interaction, out bool changeComponentShown);
                // If we are on the delayed transistion, then we don't want to reset the inactivity timer.
                if (interaction != MenuInteraction.DelayedMenuTransition)
                {
                    ResetInactivityTimer();
                }

                // The page reports whether it changed component; only then are the redraw and
                // timers redone.
                if (changeComponentShown)
                {
                    ComponentChangedRoutine();
                }
            }
            else if (m_MenuMode == MenuMode.HomeMenuMode)
            {
                // Update the inactivity timer.
                ResetInactivityTimer();
            }
        }

        /// <summary>
        /// When the QR page is already showing, a repeat call becomes a QrCodeScanStarted
        /// interaction; otherwise the QR page is opened.
        /// </summary>
        public void ShowQrScanPage()
        {
            if (m_IsQrScanPageVisible)
            {
                HandleMenuInteraction(MenuInteraction.QrCodeScanStarted);
                return;
            }
            
            ChangePage(m_QrScanPage, MenuMode.ActiveMode);
        }
        
        public void SetContrastPercent(uint contrastPercent)
        {
            // Example: 150 becomes 100. While dimmed, the value is only stored for restore, and
            // the display is lowered if it is currently above it. Dimmed at 0 and set to 60: the
            // saved value is 60 and the display stays at 0.
            contrastPercent = Math.Min(contrastPercent, 100);
            
            if (m_IsDimmedByInactivity)
            {
                m_ContrastBeforeDim = contrastPercent;
                m_OledManager.Contrast = Math.Min(m_OledManager.Contrast, contrastPercent);
            }
            else
            {
                m_OledManager.Contrast = contrastPercent;
            }
        }
        
        public void PushLowBatteryNotification()
        {
        }

        public void PushRecordingStartNotification()
        {
            // Disallow command on QR screen
            if (IsQrScanBlocking) return;

            ChangePage(m_HomePage, MenuMode.HomeMenuMode,
                () => m_HomePage.ShowSpecificComponent(SpecificComponentId.StartRecording));
        }

        public void PushRecordingStopNotification()
        {
            // Disallow command on QR screen
            if (IsQrScanBlocking) return;

            ChangePage(m_HomePage, MenuMode.HomeMenuMode,
                () => m_HomePage.ShowSpecificComponent(SpecificComponentId.StopRecording));
        }

        public void PushTransportModeNotification()
        {
            // Disallow command on QR screen
            if (IsQrScanBlocking) return;
            ChangePage(m_TransportModePage, MenuMode.ActiveMode,
                () => m_TransportModePage.ShowSpecificComponent(SpecificComponentId.DefaultComponent));
        }

        public void PushFactoryDefaultNotification()
        {
            // Disallow command on QR screen
            if (IsQrScanBlocking) return;
            
            ChangePage(m_FactoryDefaultPage, MenuMode.ActiveMode,
                () => m_FactoryDefaultPage.ShowSpecificComponent(SpecificComponentId.DefaultComponent));
        }
        
        public void PushIdentifyNotification()
        {
            // Disallow command on QR screen
            if (IsQrScanBlocking) return;
            
            ChangePage(m_HomePage, MenuMode.HomeMenuMode,
                () => m_HomePage.ShowSpecificComponent(SpecificComponentId.Identify));
            ComponentChangedRoutine();
        }

        public void ChangeLanguage(string language)
        {
            m_Language = language;
            // In idle mode no page is drawn; the new language shows on the next redraw.
            if (m_MenuMode == MenuMode.ActiveMode || m_MenuMode == MenuMode.HomeMenuMode)
            {
                m_OledManager.Screen = m_CurrentPage.GetDisplayScreen(m_Language, m_CurrentAnimationFrame);
            }
        }

        public void WakeUpScreen()
        {
            // Disallow command on QR screen
            if (IsQrScanBlocking)
            {
                // This will only trigger in the case the display firmware has forced it asleep.
                ComponentChangedRoutine();
                return;
            }
            
            // Display off: start fresh on home. On home: reset to its default component.
            // Elsewhere: only extend the timeout.
            if (!m_OledManager.IsOledOn)
            {
                ChangePage(m_HomePage, MenuMode.HomeMenuMode,
                    () => m_HomePage.ShowSpecificComponent(SpecificComponentId.DefaultComponent));
            }
            else if (m_CurrentPage == m_HomePage)
            {
                m_HomePage.ShowSpecificComponent(SpecificComponentId.DefaultComponent);
                ComponentChangedRoutine();
            }
            else
            {
                ResetInactivityTimer();
            }
        }

        #endregion
    }
}

#endregion
