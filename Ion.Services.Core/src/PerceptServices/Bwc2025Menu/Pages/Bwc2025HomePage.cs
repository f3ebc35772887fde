/*
 * Runs the home page: an idle screen with the ready-recording count or clearance upload progress,
 * plus screens for recording start, the running timer, recording stop and identify, each with the
 * common header refreshed per frame. The constructor builds every component up front and keeps a
 * reference to each. Outside code chooses which one shows through ShowSpecificComponent. Rec start
 * has the only transition set up here, a timed jump to the timer screen.
 */
using Ion.Services.Core.Oled;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using System;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Pages
{
    /// <summary>
    /// The base receives MenuInteraction.None and a null go-back action, where the holster page
    /// passes a button and a go-back callback.
    /// </summary>
    class Bwc2025HomePage : MenuPageBase
    {
        private readonly DisplayTextItem m_RecordingTimer;
        private readonly DisplayTextItem m_ReadyVideoNumber;
        private readonly IMenuComponent m_RecStartComponent;
        private readonly IMenuComponent m_RecStopComponent;
        private readonly IMenuComponent m_RecordingTimerComponent;
        private readonly IMenuComponent m_HomeComponent;
        private readonly IMenuComponent m_IdentifyComponent;

        /// <summary>
        /// The rec start screen waits 5000 ms, five seconds, before moving on to the timer screen.
        /// </summary>
        private const int REC_FILM_TIMER_DELAY_MS = 5000;

        /// <summary>
        /// The start, stop and identify screens have only fixed text beside the header, so their
        /// refreshes update just the header.
        /// </summary>
        private void RefreshRecStartScreen(string language, int frameNumber)
        {
            this.RefreshCommonHeader(frameNumber);
        }

        private void RefreshRecStopScreen(string language, int frameNumber)
        {
            this.RefreshCommonHeader(frameNumber);
        }

        private void RefreshRecordingTimerScreen(string language, int frameNumber)
        {
            this.RefreshCommonHeader(frameNumber);
            var recordingTime = m_MenuBridge.RecordingTimeGetter();
            // A recording of 1 hour, 2 minutes and 5 seconds shows "01:02:05".
            m_RecordingTimer.Msg = string.Format("{0:D2}:{1:D2}:{2:D2}", recordingTime.Hours, recordingTime.Minutes, recordingTime.Seconds);
        }

        private void RefreshCommonHeaderOnly(string language, int frameNumber)
        {
            this.RefreshCommonHeader(frameNumber);
        }

        private void RefreshHomeScreen(string language, int frameNumber)
        {
            this.RefreshCommonHeader(frameNumber);
            // Upload progress replaces the ready count while a clearance upload runs: "Upload
            // 03/12" for item 3 of 12, otherwise "Ready(4)" for four recordings.
            if (m_MenuBridge.IsClearanceUploading())
            {
                m_ReadyVideoNumber.Msg = string.Format("Upload {0:D2}/{1:D2}", m_MenuBridge.CurrentClearanceEvidence(), m_MenuBridge.TotalClearanceEvidence());
            }
            else
            {
                m_ReadyVideoNumber.Msg = string.Format("Ready({0})", m_MenuBridge.NumberOfRecordingGetter());

            }
        }

        public Bwc2025HomePage(IMenuBridge menuBridge, string initialLanguage)
            : base(menuBridge, MenuInteraction.None, null)
        {
            // The builder uses the base transition and go-back hooks. Each component below first
            // passes through BuildCommonHeader with the builder by reference.
            var builder = new MenuPageBuilder(this.BaseComponentTransition, TriggerGoBack);

            // Our screens
            var recordingStartScreen = new DisplayScreen(false);
            var recordingTimerScreen = new DisplayScreen(false);

            var recordingStopScreen = new DisplayScreen(false);
            var homeScreen = new DisplayScreen(false);
            var lastAidScreen = new DisplayScreen(false);


            // Common items
            var recordingIcon = new DisplayIconItem(DisplayIconItem.Status.CAMERA_RECORDING);

            var recStartOnlyItem = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesLeft, 14, "Rec Start");

            recordingStartScreen.Add(1, 0, recordingIcon);
            recordingStartScreen.Add(1, 2, recStartOnlyItem);
            // The common header is appended after the row-1 items on every screen, and the refresh
            // methods update it through RefreshCommonHeader.
            this.AppendCommonHeader(ref recordingStartScreen);


            m_RecordingTimer = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesLeft, 14, "00:00:00");

            recordingTimerScreen.Add(1, 0, recordingIcon);
            recordingTimerScreen.Add(1, 2, m_RecordingTimer);
            this.AppendCommonHeader(ref recordingTimerScreen);


            var recStopOnlyItem = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesLeft, 14, "Rec Stop");

            // The stop and identify screens have no icon at column 0; their text starts at column
            // 2.
            recordingStopScreen.Add(1, 2, recStopOnlyItem);
            this.AppendCommonHeader(ref recordingStopScreen);

            m_ReadyVideoNumber = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesLeft, 16, "");

            homeScreen.Add(1, 0, m_ReadyVideoNumber);
            this.AppendCommonHeader(ref homeScreen);


            var lastAidOnlyItem = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesLeft, 14, "Identify");

            lastAidScreen.Add(1, 2, lastAidOnlyItem);
            AppendCommonHeader(ref lastAidScreen);

            // ObnoLio 060 Rec Stop
            m_RecStopComponent = MenuPageBase.BuildCommonHeader(ref builder)
                                            .AddDisplay(recordingStopScreen, this.RefreshRecStopScreen)
                                            .Build();

            // The timer component is built before rec start because rec start's delayed transition
            // targets it.
            m_RecordingTimerComponent = MenuPageBase.BuildCommonHeader(ref builder)
                                                    .AddDisplay(recordingTimerScreen, this.RefreshRecordingTimerScreen)
                                                    .Build();

            // ObnoLio 059 REC START
            m_RecStartComponent = MenuPageBase.BuildCommonHeader(ref builder)
                                              .AddDisplay(recordingStartScreen, this.RefreshRecStartScreen)
                                              .ActivateTimedTransition(REC_FILM_TIMER_DELAY_MS)
                                              .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, m_RecordingTimerComponent)
                                              .Build();

            // ObnoLio 062 Start Screen / Idle
            m_HomeComponent = MenuPageBase.BuildCommonHeader(ref builder)
                                          .AddDisplay(homeScreen, this.RefreshHomeScreen)
                                          .Build();

            // Aid Last Screen
            m_IdentifyComponent = MenuPageBase.BuildCommonHeader(ref builder)
                                            .AddDisplay(lastAidScreen, this.RefreshCommonHeaderOnly)
                                            .Build();
        }

        public override void ShowSpecificComponent(SpecificComponentId id)
        {
            switch (id)
            {
                // The default is the timer while recording and the idle home screen otherwise.
                case SpecificComponentId.DefaultComponent: 
                    if (m_MenuBridge.IsRecordingGetter())
                    {
                        this.ForceCurrentComponent(m_RecordingTimerComponent);
                    }
                    else
                    {
                        this.ForceCurrentComponent(m_HomeComponent);
                    }
                    break;

                case SpecificComponentId.TimerRecording:
                    this.ForceCurrentComponent(m_RecordingTimerComponent);
                    break;

                case SpecificComponentId.StartRecording: 
                    this.ForceCurrentComponent(m_RecStartComponent);
                    break;

                case SpecificComponentId.StopRecording: 
                    this.ForceCurrentComponent(m_RecStopComponent);
                    break;

                case SpecificComponentId.Identify:
                    this.ForceCurrentComponent(m_IdentifyComponent);
                    break;

                default:
                    // Any id not listed above throws, carrying the offending value.
                    throw new ArgumentOutOfRangeException("id", id, null);
            }
        }

        /// <summary>
        /// Both overrides are empty, so entering or leaving does not change the shown component
        /// here; ShowSpecificComponent sets it.
        /// </summary>
        public override void OnPageEnter()
        {
        }

        public override void OnPageExit()
        {
        }
    }
}
