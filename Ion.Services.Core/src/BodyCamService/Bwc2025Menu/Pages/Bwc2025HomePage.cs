/*
 * Drives the main recording display: an idle screen with a ready or upload count, a "Rec Start"
 * screen, a live HH:MM:SS timer and a "Rec Stop" screen, each under the shared status header.
 * ShowSpecificComponent picks which one is current, from the recording state or an explicit start
 * or stop request. After a fixed delay the Rec Start component moves to the timer component by
 * itself. Each refresh callback redraws the header first and then updates its own text item
 * through the menu bridge.
 */
using System;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Components;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Enums;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;

namespace Ion.Services.Core.BodyCamService.Bwc2025Menu.Pages
{
	internal class Bwc2025HomePage : MenuPageBase
	{
		// display objects
		private readonly DisplayTextItem m_RecordingTimer;
		private readonly DisplayTextItem m_ReadyVideoNumber;

		// components
		private readonly IMenuComponent m_RecStartComponent;
		private readonly IMenuComponent m_RecStopComponent;
		private readonly IMenuComponent m_RecordingTimerComponent;
		private readonly IMenuComponent m_HomeComponent;

		/// <summary>
		/// This is how long the Rec Start screen stays up before its delayed transition to the
		/// timer screen: 3000 ms is three seconds.
		/// </summary>
		private const int REC_FILM_TIMER_DELAY_MS = 3000;

		// Animation frames
		private void RefreshRecStartScreen(string language, int frameNumber)
		{
			RefreshCommonHeader(frameNumber);
		}
		// Animation frames
		private void RefreshRecStopScreen(string language, int frameNumber)
		{
			RefreshCommonHeader(frameNumber);
		}
		// Animation frames
		private void RefreshRecordingTimerScreen(string language, int frameNumber)
		{
			RefreshCommonHeader(frameNumber);

			TimeSpan ts = m_MenuBridge.RecordingTimeGetter();
			// Each field is padded to two digits, so 1 h 2 min 5 s becomes "01:02:05".
			m_RecordingTimer.Msg = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
		}
		// Animation frames
		private void RefreshHomeScreen(string language, int frameNumber)
		{
			RefreshCommonHeader(frameNumber);

			// While clearance evidence uploads, the line shows progress, such as item 3 of 12 as
			// "Upload 03/12". Otherwise it shows the recording count, such as "Ready(5)".
			if (m_MenuBridge.IsClearanceUploading())
			{
				m_ReadyVideoNumber.Msg =
						String.Format("Upload {0:D2}/{1:D2}", m_MenuBridge.CurrentClearanceEvidence(), m_MenuBridge.TotalClearanceEvidence());
			}
			else
			{
				m_ReadyVideoNumber.Msg = String.Format("Ready({0})", m_MenuBridge.NumberOfRecordingGetter());
			}
		}
		public Bwc2025HomePage(IMenuBridge menuBridge, string initialLanguage)
			: base(menuBridge, MenuInteraction.None, null)
		{
			// One builder is shared by all four components, and BuildCommonHeader activates
			// animation on it before each one. The timer component is built before the start
			// component because the start component links its delayed transition to it.
			MenuPageBuilder builder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);

			// Rec screen start
			DisplayScreen recStartScreen = new DisplayScreen(false);

			DisplayIconItem recIcon = new DisplayIconItem(DisplayIconItem.Status.CAMERA_RECORDING);
			// The same standby icon instance is placed on the start, stop and home screens.
			DisplayIconItem standbyIcon = new DisplayIconItem(DisplayIconItem.Status.CAMERA_STANDBY);
			// Text at column 2 is 14 wide, so it ends at column 16, the width used for full-row
			// text items. Row 0 is left for the common header.
			DisplayTextItem recTextStart = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesLeft, 14, "Rec Start");

			recStartScreen.Add(1, 0, standbyIcon);
			recStartScreen.Add(1, 2, recTextStart);
			AppendCommonHeader(ref recStartScreen);

			// Rec screen timer
			m_RecordingTimer = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesLeft, 14, "00:00:00");
			DisplayScreen recTimerScreen = new DisplayScreen(false);

			recTimerScreen.Add(1, 0, recIcon);
			recTimerScreen.Add(1, 2, m_RecordingTimer);
			AppendCommonHeader(ref recTimerScreen);

			// Rec screen stop
			DisplayTextItem recTextStop = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesLeft, 14, "Rec Stop");
			DisplayScreen recStopScreen = new DisplayScreen(false);

			recStopScreen.Add(1, 0, standbyIcon);
			recStopScreen.Add(1, 2, recTextStop);
			AppendCommonHeader(ref recStopScreen);

			// Home screen
			m_ReadyVideoNumber = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesLeft, 14, "");
			DisplayScreen homeScreen = new DisplayScreen(false);

			homeScreen.Add(1, 0, standbyIcon);
			homeScreen.Add(1, 2, m_ReadyVideoNumber);
			AppendCommonHeader(ref homeScreen);

			// Rec Stop component
			m_RecStopComponent = BuildCommonHeader(ref builder)
				.AddDisplay(recStopScreen, RefreshRecStopScreen)
				.Build();

			// Rec Timer component
			m_RecordingTimerComponent = BuildCommonHeader(ref builder)
				.AddDisplay(recTimerScreen, RefreshRecordingTimerScreen)
				.Build();

			// Rec Start component
			m_RecStartComponent = BuildCommonHeader(ref builder)
				.AddDisplay(recStartScreen, RefreshRecStartScreen)
				.ActivateTimedTransition(REC_FILM_TIMER_DELAY_MS)
				.LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, m_RecordingTimerComponent)
				.Build();

			// Home component
			m_HomeComponent = BuildCommonHeader(ref builder)
				.AddDisplay(homeScreen, RefreshHomeScreen)
				.Build();
		}

		/// <summary>
		/// Sets the current component directly, without OnMenuExit or OnMenuEnter. Any id other
		/// than the three handled throws ArgumentOutOfRangeException.
		/// </summary>
		public override void ShowSpecificComponent(SpecificComponentId id)
		{
			switch (id)
			{
				case SpecificComponentId.DefaultComponent:
					// Showing the default while recording resumes the timer screen rather than the
					// idle screen.
					if (m_MenuBridge.IsRecordingGetter())
					{
						ForceCurrentComponent(m_RecordingTimerComponent);
					}
					else
					{
						ForceCurrentComponent(m_HomeComponent);
					}
					break;

				case SpecificComponentId.StartRecording:
					ForceCurrentComponent(m_RecStartComponent);
					break;

				case SpecificComponentId.StopRecording:
					ForceCurrentComponent(m_RecStopComponent);
					break;

				// unreachable case
				default:
					throw new ArgumentOutOfRangeException(nameof(id), id, null);
			}
		}

		/// <summary>
		/// This override is empty and the component stack is never filled here, so the current
		/// component comes only from ShowSpecificComponent.
		/// </summary>
		public override void OnPageEnter()
		{
		}

		public override void OnPageExit()
		{
		}
	}
}
