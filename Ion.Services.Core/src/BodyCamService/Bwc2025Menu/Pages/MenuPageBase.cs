/*
 * Shared machinery for menu pages. It keeps a current component that receives display requests and
 * user interactions, a stack of components filled by subclasses, and one set of status header
 * items that subclasses append to their screens. Components call back into BaseComponentTransition
 * and TriggerGoBack to move between components, with special handling for wrap-around, go-back and
 * container components. RefreshCommonHeader polls the menu bridge and maps its readings to icons,
 * and several of them blink by showing an alternate icon on frames 2 and 3 of every four.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Framework;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Components;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Enums;
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;

namespace Ion.Services.Core.BodyCamService.Bwc2025Menu.Pages
{
	internal class MenuPageBase : IMenuPage
	{
		// internal state
		private IMenuComponent m_CurrentComponent;

		/// <summary>
		/// On a Stack, First() yields the most recently pushed component. OnPageEnter and
		/// wrap-around use it as the starting component.
		/// </summary>
		protected Stack<IMenuComponent> m_ComponentStack;
		protected IMenuBridge m_MenuBridge;

		// display objects
		private readonly DisplayIconItem m_SignalIcon;
		private readonly DisplayIconItem m_GpsIcon;
		private readonly DisplayIconItem m_BatteryIcon;
		private readonly DisplayIconItem m_HolsterIcon;
		private readonly DisplayIconItem m_ModesIcon;
		private readonly DisplayTextItem m_Batterytext;

		// Custom interaction
		private readonly MenuInteraction m_GoBackInteraction;
		private readonly Action m_GoBackFunction;
		/// <summary>
		/// The component to return to when leaving a container. It is set when a container is
		/// entered and restored by TriggerGoBack.
		/// </summary>
		private IMenuComponent m_GoBackComponent;


		// Constructor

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
			m_Batterytext = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");

			m_GoBackInteraction = GoBackInteraction;
			m_GoBackFunction = goBackFunction;
			m_GoBackComponent = null;
		}

		~MenuPageBase()
		{
			// The finalizer disposes every component still on the stack and then drops the stack
			// and bridge references.
			m_CurrentComponent = null;

			foreach (var component in m_ComponentStack)
			{
				component.Dispose();
			}
			m_ComponentStack.Clear();
			m_ComponentStack = null;
			m_MenuBridge = null;
		}


		// Interface functions

		protected void BaseComponentTransition(IMenuComponent component)
		{
			// Exits the current component, picks the next one and enters it. Wrap-around returns
			// to the top of the stack, and go-back goes through TriggerGoBack. This flag stays
			// false unless TriggerGoBack reports that focus left the page, and in that case
			// OnMenuEnter is skipped.
			bool sago = false;
			m_CurrentComponent.OnMenuExit();

			if (component is MenuWrapAroundComponent)
			{
				m_CurrentComponent = m_ComponentStack.First();
			}
			else if (component is MenuGoBackComponent)
			{
				TriggerGoBack(out sago);
			}
			else
			{
				// Check if component is the kind of menu enterable by a select button before transitioning
				if (component.IsComponentContainer())
				{
					// Records where the container was entered from, so leaving it returns there.
					m_GoBackComponent = m_CurrentComponent;
				}

				m_CurrentComponent = component;
			}

			if (!sago)
				m_CurrentComponent.OnMenuEnter();
		}

		public DisplayScreen GetDisplayScreen(string language, int frameNumber)
		{
			return m_CurrentComponent.GetDisplay(language, frameNumber);
		}

		public void PropagateUserInteraction(MenuInteraction menuInteraction, out bool userInteractionChangedComponent)
		{
			// Go-back is handled here before the component sees the interaction, unless the
			// component is uncancellable. The caller is told the component changed.
			if (menuInteraction == m_GoBackInteraction && !m_CurrentComponent.IsUncancellable())
			{
				m_CurrentComponent.SignalGoBack();
				userInteractionChangedComponent = true;
				return;
			}

			m_CurrentComponent.TriggerInteraction(menuInteraction, out userInteractionChangedComponent);
		}

		public virtual void OnPageEnter()
		{
			// Stack.First() is the top, the last component pushed.
			m_CurrentComponent = m_ComponentStack.First();
			m_CurrentComponent.OnMenuEnter();
		}

		public virtual void OnPageExit()
		{
			// Null-conditional because a page may exit before any component was made current.
			m_CurrentComponent?.OnMenuExit();
		}

		// Internal stuff consumed by inheritors

		public bool PresentComponentHasAnimation()
		{
			// These queries forward to the current component, so one must be set first.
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
			// Pages without specific components keep this default and throw NotSupportedException.
			throw new NotSupportedException();
		}

		protected void TriggerGoBack(out bool focusLost)
		{
			// Leaving a container restores the component it was entered from and keeps focus.
			// Otherwise the page's go-back callback runs (it may be null) and focus is reported
			// lost. No OnMenuEnter happens here; BaseComponentTransition calls it when focus
			// stays.
			if (m_CurrentComponent.IsComponentContainer())
			{
				m_CurrentComponent = m_GoBackComponent;
				focusLost = false;
				return;
			}

			m_GoBackFunction?.Invoke();
			focusLost = true;
		}

		protected void ForceCurrentComponent(IMenuComponent component)
		{
			// Replaces the component without exit or enter callbacks and without changing the
			// go-back target.
			m_CurrentComponent = component;
		}

		protected void RefreshCommonHeader(int frameNumber)
		{
			// Refresh common data

			// Network signal
			m_MenuBridge.NetworkSignalGetter(out var networkInterface, out var quality);
			// The bridge reports the interface name and quality together, and both choose the
			// icon.
			m_SignalIcon.Icon = GetSignalIcon(networkInterface, quality);

			// GPS
			m_GpsIcon.Icon = GetSignalIcon(m_MenuBridge.IsGpsLockGetter());

			// Battery

			m_MenuBridge.BatteryStatusGetter(out var batteryLevel, out var batteryStatus);

			m_BatteryIcon.Icon = GetBatteryIcon(frameNumber, batteryLevel, batteryStatus, m_MenuBridge.IsDevModeEnabledGetter());

			// At 100 or more, a glyph from the icon table is written to Data in place of the
			// number. Below that the level is zero-padded to two digits, so 7 becomes "07".
			if (batteryLevel >= 100)
			{
				m_Batterytext.Data = DisplayIconItem.GetIconData(DisplayIconItem.Status.HUNDRED);
			}
			else
			{
				m_Batterytext.Msg = batteryLevel.ToString("D2");
			}

			// Holster
			m_MenuBridge.RefreshHolsterList();
			m_HolsterIcon.Icon = GetHolsterIcon(frameNumber, m_MenuBridge.IsHolsterPresent(),
				m_MenuBridge.IsAtLeastOneHolsterDisconnected(),
				m_MenuBridge.IsAtLeastOneHolsterLowBattery(),
				m_MenuBridge.IsAtLeastOneWeaponDrawn());

			// Body cam modes - Do not disturb and Mute
			m_ModesIcon.Icon = GetBodyCamModesIcon(frameNumber, m_MenuBridge.IsDoNotDisturbModeEnabledGetter(),
				m_MenuBridge.IsMuteModeEnabledGetter());
		}

		protected void AppendCommonHeader(ref DisplayScreen displayScreen)
		{
			// Fixed positions in row 0: signal at 0, GPS at 2, holster at 4, modes at 10, battery
			// icon at 12 and percentage at 14. Screen bodies go on row 1.
			displayScreen.Add(0, 0, m_SignalIcon);
			displayScreen.Add(0, 2, m_GpsIcon);
			displayScreen.Add(0, 4, m_HolsterIcon);
			displayScreen.Add(0, 10, m_ModesIcon);
			displayScreen.Add(0, 12, m_BatteryIcon);
			displayScreen.Add(0, 14, m_Batterytext);
		}

		protected static MenuPageBuilder BuildCommonHeader(ref MenuPageBuilder builder)
		{
			// Activates animation on the builder and returns it so calls can chain.
			builder.ActivateAnimation();
			return builder;
		}
		protected static void AppendStatictSubMenuHeader(ref DisplayScreen displayScreen, string name)
		{
			// Submenu headers end with ">" as the 16th character.
			displayScreen.Add(0, 0, new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, AppendSubMenuSuffix(name)));
		}

		protected static void AppendStatictInformationMenuHeader(ref DisplayScreen displayScreen, string name)
		{
			displayScreen.Add(0, 0, new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, AppendInformationMenuSuffix(name)));
		}
		protected static void AppendStatictInteractiveMenuHeader(ref DisplayScreen displayScreen, string name)
		{
			displayScreen.Add(0, 0, new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, name));
			// Interactive headers carry an edit icon at column 14 after the name.
			displayScreen.Add(0, 14, new DisplayIconItem(DisplayIconItem.Status.EDIT_SETTING));
		}

		protected static void AppendStaticBlankMenuBody(ref DisplayScreen displayScreen)
		{
			displayScreen.Add(1, 0, new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, ""));
		}

		protected static void AppendStatictInformationMenuBody(ref DisplayScreen displayScreen, string name)
		{
			displayScreen.Add(1, 0, new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, AppendInformationMenuSuffix(name)));
		}

		protected static string AppendSubMenuSuffix(string str)
		{
			// Pads to 15 so ">" becomes the 16th character: "Video" becomes "Video", ten spaces,
			// then ">". PadRight leaves longer strings unchanged, so a name over 15 characters
			// gives more than 16.
			str = str.PadRight(15, ' ');
			return str + ">";
		}

		protected static string AppendInformationMenuSuffix(string str)
		{
			// Pads to the 16-character row width; longer strings pass through unchanged.
			return str.PadRight(16, ' ');
		}

		/***
		 * Private methods
		 */
		private static DisplayIconItem.Status GetSignalIcon(string networkInterface, SignalQuality signalQuality)
		{
			// Access-point and Ethernet links show a fixed icon whatever the quality.
			if (networkInterface == "AP")
			{
				return DisplayIconItem.Status.NETWORK_AP_MODE;
			}
			if (networkInterface == "Ethernet")
			{
				return DisplayIconItem.Status.NETWORK_ETHERNET;
			}
			
			// Wifi or mobile data
			if (networkInterface == "Wifi")
			{
				// GOOD and STRONG share the strongest Wi-Fi icon. UNKNOWN or any unlisted value is
				// drawn as disconnected.
				switch (signalQuality)
				{
					case SignalQuality.DISCONNECTED:
						return DisplayIconItem.Status.WIFI_DISCONNECTED;
					case SignalQuality.VERY_WEAK:
						return DisplayIconItem.Status.WIFI_VERY_WEAK;
					case SignalQuality.WEAK:
						return DisplayIconItem.Status.WIFI_WEAK;
					case SignalQuality.GOOD:
					case SignalQuality.STRONG:
						return DisplayIconItem.Status.WIFI_STRONG;
					case SignalQuality.UNKNOWN:
					default:
						return DisplayIconItem.Status.WIFI_DISCONNECTED;

				}
			}

			// Any other interface name, including null, uses the generic network icons with the
			// same quality mapping.
			switch (signalQuality)
			{
				case SignalQuality.DISCONNECTED:
					return DisplayIconItem.Status.NETWORK_DISCONNECTED;
				case SignalQuality.VERY_WEAK:
					return DisplayIconItem.Status.NETWORK_VERY_WEAK;
				case SignalQuality.WEAK:
					return DisplayIconItem.Status.NETWORK_WEAK;
				case SignalQuality.GOOD:
				case SignalQuality.STRONG:
					return DisplayIconItem.Status.NETWORK_STRONG;
				case SignalQuality.UNKNOWN:
				default:
					return DisplayIconItem.Status.NETWORK_DISCONNECTED;

			}
		}

		private static DisplayIconItem.Status GetSignalIcon(bool gpsLock)
		{
			return gpsLock ? DisplayIconItem.Status.GPS_LOCK : DisplayIconItem.Status.GPS_NOT_LOCK;
		}

		private static DisplayIconItem.Status GetBatteryIcon(int framenumber, int batteryLevel, string batteryStatus, bool devmode)
		{
			// In dev mode the battery icon alternates: frames 0 and 1 of every four show the
			// battery and frames 2 and 3 show DEV_MODE. Frame 6, for example, gives 6 % 4 = 2, so
			// it shows the dev icon.
			if (devmode && (framenumber % 4) > 1)
			{
				return DisplayIconItem.Status.DEV_MODE;
			}


			// A level maps to the first bucket whose bound it does not exceed: 30 while charging
			// gives BATTERY_CHARGING_50, and 90 while discharging gives BATTERY_90. Negative
			// levels fall into the 10 bucket. Above 100, or with an unknown status string, this
			// throws ArgumentOutOfRangeException, which leaves RefreshCommonHeader.
			switch (batteryStatus)
			{
				case "Charging":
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
					throw new ArgumentOutOfRangeException(nameof(batteryLevel), "Charging state: Battery level is out of range");

				case "Discharging":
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
					throw new ArgumentOutOfRangeException(nameof(batteryLevel), "Discharging state: Battery level is out of range");

				case "Plugged":
					// Plugged shows the dock icon whatever the level.
					return DisplayIconItem.Status.DCK;
				default:
					throw new ArgumentOutOfRangeException(nameof(batteryStatus), "Unknown status");
			}
		}

		private static DisplayIconItem.Status GetHolsterIcon(int frameNumber, bool isHolsterPresent, bool isAtLeastOneHolsterDisconnected, bool isAtLeastOneHolsterLowBattery,
			bool isAtLeastOneWeaponDrawn)
		{
			// With no holster there is no icon. On frames 2 and 3 a warning takes priority,
			// disconnected before low battery. Otherwise, and on frames 0 and 1, the icon shows
			// whether a weapon is drawn.
			if (isHolsterPresent)
			{
				if ((frameNumber % 4) > 1)
				{
					if (isAtLeastOneHolsterDisconnected)
					{
						return DisplayIconItem.Status.ERROR_ICON;
					}
					else if (isAtLeastOneHolsterLowBattery)
					{
						return DisplayIconItem.Status.LOW_BATTERY;
					}
					else if (isAtLeastOneWeaponDrawn)
					{
						return DisplayIconItem.Status.EMPTY_HOLSTER;
					}
					else
					{
						return DisplayIconItem.Status.FULL_HOLSTER;
					}
				}
				// Not blink
				else
				{
					if (isAtLeastOneWeaponDrawn)
					{
						return DisplayIconItem.Status.EMPTY_HOLSTER;
					}
					else
					{
						return DisplayIconItem.Status.FULL_HOLSTER;
					}
				}
			}

			return DisplayIconItem.Status.None;
		}

		private static DisplayIconItem.Status GetBodyCamModesIcon(int frameNumber, bool isSilentModeEnabled, bool isPrivacyModeEnabled)
		{
			// With both modes on, the icon alternates: DO_NOT_DISTURB on frames 2 and 3 and MUTE
			// on frames 0 and 1. With only one mode on, that mode's icon shows steadily.
			if (isSilentModeEnabled && isPrivacyModeEnabled 
				&& (frameNumber % 4) > 1)
			{
				return DisplayIconItem.Status.DO_NOT_DISTURB;
			}
			else if (isPrivacyModeEnabled)
			{
				return DisplayIconItem.Status.MUTE;
			}
			else if (isSilentModeEnabled)
			{
				return DisplayIconItem.Status.DO_NOT_DISTURB;
			}

			return DisplayIconItem.Status.None;
		}
	}

}
