/*
 * Drives one menu page: it keeps the page's components, tracks the current one, routes user input
 * and frame requests to it, and draws the shared status header. OnPageEnter must be called before
 * any other call, because it picks the current component from the stack. A transition exits the
 * old component, then wraps to the start, goes back, or moves on while remembering where a
 * container was entered from, and finally enters the new component unless focus left the page.
 * Go-back input is intercepted before the component sees it unless the component is uncancellable.
 * Header icons are recomputed from the bridge on each refresh, and several of them blink by
 * switching on frameNumber % 4.
 */
using Ion.Framework;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Components;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;
using System;
using System.Collections.Generic;
using System.Linq;
using Action = System.Action;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Pages
{
	internal class MenuPageBase: IMenuPage
	{
		/// <summary>
		/// Null until OnPageEnter; the methods that read it dereference it without a check and
		/// throw NullReferenceException before then.
		/// </summary>
		private IMenuComponent m_CurrentComponent;
		/// <summary>
		/// OnPageEnter and wrap-around transitions both start at First(), which for a Stack is the
		/// most recently pushed component.
		/// </summary>
		protected Stack<IMenuComponent> m_ComponentStack;
		protected IMenuBridge m_MenuBridge;

		// Header graphics 
		private readonly DisplayIconItem m_SignalIcon;
		private readonly DisplayIconItem m_GpsIcon;
		private readonly DisplayIconItem m_BatteryIcon;
		private readonly DisplayIconItem m_HolsterIcon;
		private readonly DisplayIconItem m_ModesIcon;
		private readonly DisplayTextItem m_Batterytext;

		// Go back 
		private readonly MenuInteraction m_GoBackInteraction;
		private readonly Action m_GoBackFunction;
		/// <summary>
		/// Set to the component that was current when a container was entered, so a go-back from
		/// inside the container can return to it; null means the container was entered from outside
		/// this page.
		/// </summary>
		private IMenuComponent m_GoBackComponent;


		public MenuPageBase(IMenuBridge menuBridge, MenuInteraction GoBackInteraction = MenuInteraction.None, Action goBackFunction = null)
		{
			m_CurrentComponent = null;
			m_ComponentStack = new Stack<IMenuComponent>();
			m_MenuBridge = menuBridge;

			m_SignalIcon = new DisplayIconItem(DisplayIconItem.Status.None);
			m_GpsIcon = new DisplayIconItem(DisplayIconItem.Status.None);
			m_BatteryIcon = new DisplayIconItem(DisplayIconItem.Status.None);
			m_HolsterIcon = new DisplayIconItem(DisplayIconItem.Status.None);
			m_ModesIcon = new DisplayIconItem(DisplayIconItem.Status.None);
			m_Batterytext = new DisplayTextItem(
				false, AutoPadStyle.PaddingSpacesRight, 16, "");

			m_GoBackInteraction = GoBackInteraction;
			m_GoBackFunction = goBackFunction;
			m_GoBackComponent = null;
		}

		
		~MenuPageBase()
		{
			// Disposes every component still on the stack when the page is finalized.
			m_CurrentComponent = null;
			foreach (IMenuComponent component in m_ComponentStack)
			{
				component.Dispose();
			}
			m_ComponentStack.Clear();
			m_ComponentStack = null;

			m_MenuBridge = null;
		}


		// ====================================================================
		// Core functions


		protected void BaseComponentTransition(IMenuComponent component)
		{
			bool focusLost = false;
			// The old component is exited first, even when the move goes back and focus leaves the
			// page.
			m_CurrentComponent.OnMenuExit();

			if (component is MenuWrapAroundComponent)
			{
				// A wrap-around marker is never made current itself; it restarts at the first
				// component of the stack.
				m_CurrentComponent = m_ComponentStack.First();
			}
			else if (component is MenuGoBackComponent)
			{
				// Go-back may hand focus to the page-level function, in which case no component on
				// this page is entered.
				TriggerGoBack(out focusLost);
			}
            else
			{
				if (component.IsComponentContainer())
				{
					// Entering a container remembers the component it was entered from;
					// TriggerGoBack returns there.
					m_GoBackComponent = m_CurrentComponent;
				}

				m_CurrentComponent = component;
			}

			if (focusLost == false)
			{
				// Skipped only when go-back left the page, so no component is entered on a page
				// that no longer has focus.
				m_CurrentComponent.OnMenuEnter();
			}
		}

		public DisplayScreen GetDisplayScreen(string language, int frameNumber)
		{
			return m_CurrentComponent.GetDisplay(language, frameNumber);
		}

		public void PropagateUserInteraction(MenuInteraction menuInteraction, out bool userInteractionChangedComponent)
		{
			// With the default MenuInteraction.None, only a None interaction would match; a match
			// reports a change even if the go-back function is null and nothing happens.
			if (menuInteraction == m_GoBackInteraction && m_CurrentComponent.IsUncancellable() == false)
			{
				SignalCurrentComponentGoBack();
				userInteractionChangedComponent = true;
				return;
			}
			
			m_CurrentComponent.TriggerInteraction(menuInteraction, out userInteractionChangedComponent);
		}

		public virtual void OnPageEnter()
		{
			// Each entry restarts at the first component; First() throws InvalidOperationException
			// if no component was pushed.
			m_CurrentComponent = m_ComponentStack.First();
			m_CurrentComponent.OnMenuEnter();
		}

		public virtual void OnPageExit()
		{
			// Null-safe because a page may be exited before it was ever entered.
			m_CurrentComponent?.OnMenuExit();
		}

		public bool PresentComponentHasAnimation()
		{
			return m_CurrentComponent.HasAnimation();
		}

		public bool PresentComponentHasDelayedMenuTransistion(out int TransistionMs)
		{
			return m_CurrentComponent.HasDelayedMenuTransistion(out TransistionMs);
		}

		public bool PresentComponentIsStayActiveComponent()
		{
			return m_CurrentComponent.IsStayActiveComponent();
		}

		public bool PresentComponentIsUncancellable()
		{
			return m_CurrentComponent.IsUncancellable();
		}

		public virtual void ShowSpecificComponent(SpecificComponentId id)
		{
			// Pages that support direct jumps override this; the base page rejects them.
			throw new NotSupportedException();
		}


		// ====================================================================
		// Helper


		protected void TriggerGoBack(out bool focusLost)
		{
			if (m_CurrentComponent.IsComponentContainer()){
				
				// The previous one was not from this container, go back outside
				if (m_GoBackComponent == null){
					m_GoBackFunction?.Invoke();
					focusLost = true;
					return;
				}
				
				// The previous one was within the container. Go to the component saved at transition. 
				m_CurrentComponent = m_GoBackComponent;
				focusLost = false;
				return;
			}

			// A component that is not a container always leaves the page on go-back.
			m_GoBackFunction?.Invoke();
			focusLost = true;
		}

		protected void ForceCurrentComponent(IMenuComponent component)
		{
			// Neither OnMenuExit nor OnMenuEnter is called, so the enter and exit callbacks of
			// both components are skipped.
			m_CurrentComponent = component;
		}

		private void SignalCurrentComponentGoBack()
		{
			// A container without a saved go back component was not entered from within 
			// this page: the go back function is used as is.
			if (m_CurrentComponent.IsComponentContainer() && m_GoBackComponent == null){
				m_GoBackFunction?.Invoke();
				return;
			}
			
			// Otherwise, the current component handles the go back signal itself.
			m_CurrentComponent.SignalGoBack();
		}

		// ====================================================================
		// Header graphics


		protected void RefreshCommonHeader(int frameNumber)
		{
			// All status is read from the bridge on every refresh; nothing is cached between
			// frames.
			m_MenuBridge.NetworkSignalGetter(out string networkInterface, out Ion.Framework.SignalQuality signalQuality);
			m_MenuBridge.BatteryStatusGetter(out int batteryLevel, out string batteryStatus);
			m_SignalIcon.Icon = GetSignalIcon(networkInterface, signalQuality);

			m_GpsIcon.Icon = GetSignalIcon(m_MenuBridge.IsGpsLockGetter());

			bool devmode = m_MenuBridge.IsDevModeEnabledGetter();
			// This throws ArgumentOutOfRangeException for an unknown status string, or for a level
			// above 100 while charging or discharging, unless a dev-mode frame is shown.
			m_BatteryIcon.Icon = GetBatteryIcon(frameNumber, batteryLevel, batteryStatus, devmode);

			if (batteryLevel >= 100)
			{
				// At 100 or more the text shows an icon instead of digits, because "D2" would need
				// three characters.
				m_Batterytext.Data = DisplayIconItem.GetIconData(DisplayIconItem.Status.HUNDRED);
			}
			else
			{
				// Two digits with a leading zero, e.g. 7 becomes "07".
				m_Batterytext.Msg = batteryLevel.ToString("D2");
			}

			// Refreshed before the holster queries below so they all read the same updated list.
			m_MenuBridge.RefreshHolsterList();

			m_HolsterIcon.Icon = GetHolsterIcon(
				frameNumber,
				m_MenuBridge.IsHolsterPresent(),
				m_MenuBridge.IsAtLeastOneHolsterDisconnected(),
				m_MenuBridge.IsAtLeastOneHolsterLowBattery(),
				m_MenuBridge.IsAtLeastOneWeaponDrawn());

			m_ModesIcon.Icon = GetBodyCamModesIcon(
				frameNumber,
				m_MenuBridge.IsCovertModeEnabledGetter(),
				m_MenuBridge.IsMuteModeEnabledGetter());
		}

		protected void AppendCommonHeader(ref DisplayScreen displayScreen)
		{
			// Row 0 holds the header: icons at columns 0, 2, 4, 10 and 12, and the battery text at
			// 14.
			displayScreen.Add(0,  0, m_SignalIcon);
			displayScreen.Add(0,  2, m_GpsIcon);
			displayScreen.Add(0,  4, m_HolsterIcon);
			displayScreen.Add(0, 10, m_ModesIcon);
			displayScreen.Add(0, 12, m_BatteryIcon);
			displayScreen.Add(0, 14, m_Batterytext);
		}

		protected static MenuPageBuilder BuildCommonHeader(ref MenuPageBuilder builder)
		{
			// The header changes with frameNumber, so a page using it must be redrawn every frame,
			// which the animation flag requests.
			builder.ActivateAnimation();
			return builder;
		}

		protected static void AppendStatictSubMenuHeader(ref DisplayScreen displayScreen, string name)
		{
			displayScreen.Add(0, 0, 
				new DisplayTextItem(
					true, AutoPadStyle.PaddingSpacesRight, 16, AppendSubMenuSuffix(name)));
		}

		protected static void AppendStatictInformationMenuHeader(ref DisplayScreen displayScreen, string name)
		{
			displayScreen.Add(0, 0, 
				new DisplayTextItem(
					true, AutoPadStyle.PaddingSpacesRight, 16, AppendInformationMenuSuffix(name)));
		}

		protected static void AppendStatictInteractiveMenuHeader(ref DisplayScreen displayScreen, string name)
		{
			displayScreen.Add(0, 0, 
				new DisplayTextItem(
					true, AutoPadStyle.PaddingSpacesRight, 16, name));
			// The edit icon sits at column 14 on the same row and is added after the name text.
			displayScreen.Add(0, 14, new DisplayIconItem(DisplayIconItem.Status.EDIT_SETTING));
		}
		
		protected static void AppendStaticBlankMenuBody(ref DisplayScreen displayScreen)
		{
			displayScreen.Add(1, 0,
				new DisplayTextItem(
					true, AutoPadStyle.PaddingSpacesRight, 16, ""));
		}

		protected static void AppendStatictInformationMenuBody(ref DisplayScreen displayScreen, string name)
		{
			displayScreen.Add(1, 0,
				new DisplayTextItem(
					true, AutoPadStyle.PaddingSpacesRight, 16, AppendInformationMenuSuffix(name)));
		}

		protected static string AppendSubMenuSuffix(string str)
		{
			// Padding to 15 and adding ">" gives 16 characters, e.g. "Audio" becomes "Audio" plus
			// ten spaces and ">"; PadRight does not shorten a name longer than 15, so the result
			// then exceeds 16.
			str = str.PadRight(
				15, ' ');
			return str + ">";
		}

		protected static string AppendInformationMenuSuffix(string str)
		{
			return str.PadRight(16, ' ');
		}

		private static DisplayIconItem.Status GetSignalIcon(string networkInterface, Ion.Framework.SignalQuality signalQuality)
		{
			// The interface string selects the icon family: access point and Ethernet ignore
			// quality, Wi-Fi has its own set, and any other string uses the generic network set.
			switch (networkInterface)
			{
				case "AP":

					return DisplayIconItem.Status.NETWORK_AP_MODE;
				case "Ethernet":
				
					return DisplayIconItem.Status.NETWORK_ETHERNET;
				case "Wifi":
				{
					switch (signalQuality)
					{
						case Ion.Framework.SignalQuality.None:
						
							return DisplayIconItem.Status.WIFI_DISCONNECTED;
						case Ion.Framework.SignalQuality.Poor:
						
							return DisplayIconItem.Status.WIFI_VERY_WEAK;
						case Ion.Framework.SignalQuality.Moderate:
						
							return DisplayIconItem.Status.WIFI_WEAK;
						case Ion.Framework.SignalQuality.Good:
						
						// Good and Great share the strongest icon.
						case Ion.Framework.SignalQuality.Great:
							
							return DisplayIconItem.Status.WIFI_STRONG;
						default:

							// These will only happen if the code has a bug.
							return DisplayIconItem.Status.WIFI_DISCONNECTED;
					}
				}
				default:
				{
					switch (signalQuality)
					{
						case Ion.Framework.SignalQuality.None:

							return DisplayIconItem.Status.NETWORK_DISCONNECTED;
						case Ion.Framework.SignalQuality.Poor:

							return DisplayIconItem.Status.NETWORK_VERY_WEAK;
						case Ion.Framework.SignalQuality.Moderate:

							return DisplayIconItem.Status.NETWORK_WEAK;
						case Ion.Framework.SignalQuality.Good:

						case Ion.Framework.SignalQuality.Great:

							return DisplayIconItem.Status.NETWORK_STRONG;
						default:

							// These will only happen if the code has a bug.
							return DisplayIconItem.Status.NETWORK_DISCONNECTED;
					}
				}
			}
		}

		private static DisplayIconItem.Status GetSignalIcon(bool gpsLock)
		{
			return gpsLock ?
				DisplayIconItem.Status.GPS_LOCK : DisplayIconItem.Status.GPS_NOT_LOCK;
		}

		private static DisplayIconItem.Status GetBatteryIcon(int framenumber, int batteryLevel, string batteryStatus, bool devmode)
		{
			// In dev mode, frames 2 and 3 of every 4 show the dev icon and frames 0 and 1 show the
			// battery, so the two alternate.
			if(devmode && framenumber % 4 > 1)
			{
				return DisplayIconItem.Status.DEV_MODE;
			}
			if (batteryStatus == "Charging")
			{
				// Thresholds are upper bounds checked in order, e.g. level 30 while charging is
				// not at most 25 but is at most 50, so it gets BATTERY_CHARGING_50; levels at or
				// below 10, including negative ones, share the lowest icon.
				if (batteryLevel <= 10)
				{
					return DisplayIconItem.Status.BATTERY_CHARGING_10;
				}

				if (batteryLevel <= 25)
				{
					return DisplayIconItem.Status.BATTERY_CHARGING_25;
				}

				if (batteryLevel <= 50)
				{
					return DisplayIconItem.Status.BATTERY_CHARGING_50;
				}

				if (batteryLevel <= 75)
				{
					return DisplayIconItem.Status.BATTERY_CHARGING_75;
				}

				if (batteryLevel <= 90)
				{
					return DisplayIconItem.Status.BATTERY_CHARGING_90;
				}

				if (batteryLevel <= 100)
				{
					return DisplayIconItem.Status.BATTERY_CHARGING_100;
				}

				// Reached only for a charging level above 100.
				throw new ArgumentOutOfRangeException(
					"batteryLevel", "Charging state: Battery level is out of range");
			}

			if (batteryStatus == "Discharging")
			{
				if (batteryLevel <= 10)
				{
					return DisplayIconItem.Status.BATTERY_10;
				}

				if (batteryLevel <= 25)
				{
					return DisplayIconItem.Status.BATTERY_25;
				}

				if (batteryLevel <= 50)
				{
					return DisplayIconItem.Status.BATTERY_50;
				}

				if (batteryLevel <= 75)
				{
					return DisplayIconItem.Status.BATTERY_75;
				}

				if (batteryLevel <= 90)
				{
					return DisplayIconItem.Status.BATTERY_90;
				}

				if (batteryLevel <= 100)
				{
					return DisplayIconItem.Status.BATTERY_100;
				}

				throw new ArgumentOutOfRangeException(
					"batteryLevel", "Discharging state: Battery level is out of range");
			}

			if (batteryStatus == "Plugged")
			{
				// Plugged ignores the level entirely.
				return DisplayIconItem.Status.DCK;
			}

			throw new ArgumentOutOfRangeException(
				"batteryStatus", "Unknown status");
		}

		private static DisplayIconItem.Status GetHolsterIcon(
			int frameNumber, 
			bool isHolsterPresent, 
			bool isAtLeastOneHolsterDisconnected, 
			bool isAtLeastOneHolsterLowBattery, 
			bool isAtLeastOneWeaponDrawn)
		{
			if (isHolsterPresent == false)
			{
				return DisplayIconItem.Status.None;
			}
			
			// On frames 2 and 3 of every 4 a disconnect or low-battery alert takes priority, in
			// that order; on frames 0 and 1 only the drawn or full state shows, so an alert blinks
			// against the normal icon.
			if (frameNumber % 4 > 1)
			{
				// Disconnected holster - pulse animation.
				if (isAtLeastOneHolsterDisconnected)
				{
					return DisplayIconItem.Status.ERROR_ICON;
				}

				// Holster low battery - pulse animation.
				if (isAtLeastOneHolsterLowBattery)
				{
					return DisplayIconItem.Status.LOW_BATTERY;
				}

				// Open holster.
				if (isAtLeastOneWeaponDrawn)
				{
					return DisplayIconItem.Status.EMPTY_HOLSTER;
				}

				// Closed holster.
				return DisplayIconItem.Status.FULL_HOLSTER;
			}
			
			// Open holster
			if(isAtLeastOneWeaponDrawn)
			{
				return DisplayIconItem.Status.EMPTY_HOLSTER;
			}

			// Closed holster
			return DisplayIconItem.Status.FULL_HOLSTER;
		}

		private static DisplayIconItem.Status GetBodyCamModesIcon(
			int frameNumber,
			bool isSilentModeEnabled,
			bool isPrivacyModeEnabled)
		{
			// With both modes on, frames 2 and 3 show DO_NOT_DISTURB and frames 0 and 1 show MUTE;
			// with one mode on, its icon stays steady.
			if (isSilentModeEnabled && isPrivacyModeEnabled)
			{
				if (frameNumber % 4 > 1)
				{
					return DisplayIconItem.Status.DO_NOT_DISTURB;
				}
				
				return DisplayIconItem.Status.MUTE;
			}

			if (isPrivacyModeEnabled)
			{
				return DisplayIconItem.Status.MUTE;
			}

			if (isSilentModeEnabled)
			{
				return DisplayIconItem.Status.DO_NOT_DISTURB;
			}

			return DisplayIconItem.Status.None;
		}

		// ====================================================================
		// Utilities


		protected string FormatOledContrastLevel()
		{
			uint rawLevel = m_MenuBridge.CurrentOledContrastLevel();
			uint contrastMaxIndex = m_MenuBridge.OledContrastMaxIndex() + 1;
			// The zero-based level and max index are both shifted by one and divided as integers,
			// e.g. level 4 of max index 9 gives (5 * 100) / 10 = "50%", and level 0 gives "10%".
			return string.Format("{0}%", (((rawLevel + 1) * 100) / contrastMaxIndex));
		}
	}
}
