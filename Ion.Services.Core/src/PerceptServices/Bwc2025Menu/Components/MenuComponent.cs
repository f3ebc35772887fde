/*
 * Holds the configuration of one menu component that is not a container: actions keyed by
 * interaction, an optional screen with a refresh callback, enter and exit callbacks, and flags for
 * animation, stay-active, timed transition and a cancel guard. The setters are called while the
 * component is assembled. The overrides then report that configuration to the page that drives it.
 * One interaction first runs its mapped action and then asks the base class for a linked
 * transition, so a single input can do both. Go-back signals go to the base class handler.
 */
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;
using System;
using System.Collections.Generic;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Components
{	
	// Simplest class of component that allow display, user interaction and basic transition
	internal class MenuComponent: TransitionableMenuComponent
	{
		// Available action per interaction
		private Dictionary<MenuInteraction, Action> m_MenuAction;

		// Timed transition
		private int m_DelayedMenuTransistionMs; 

		// Display generation
		private DisplayScreen m_DisplayScreen;
		/// <summary>
		/// Called with the language and frame number just before the screen is returned, so it can
		/// update the items held inside m_DisplayScreen in place; the same screen object is handed
		/// out every time.
		/// </summary>
		private RefreshDisplayDelegate m_RefreshDisplay;

		// Component enter and exit action
		private Action m_OnEnterAction;
		private Action m_OnExitAction;

		// Component display is animated
		private bool m_AnimationEnabled;

		// Component stays active
		private bool m_StayActiveEnabled;

		// Flag for the interaction only
		private bool m_DelayedMenuTransistionEnabled;

		// Flag to prevent go back to happen
		private Func<bool> m_UncancellableCondition;


		/// <summary>
		/// The go-back delegate goes to the base class; every option starts disabled, and with no
		/// display set GetDisplay throws.
		/// </summary>
		public MenuComponent(GoBackFunctionDelegate goBackFunction) : base(goBackFunction)
		{
			m_MenuAction = new Dictionary<MenuInteraction, Action>();
			m_DelayedMenuTransistionMs = 0;
			m_RefreshDisplay = null;
			m_DisplayScreen = null;
			m_OnEnterAction = null;
			m_OnExitAction = null;
			m_AnimationEnabled = false;
			m_StayActiveEnabled = false;
			m_DelayedMenuTransistionEnabled = false;
			m_UncancellableCondition = null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_MenuAction.Clear();
				// After disposal the table is null, so AddMenuAction or TriggerInteraction on this
				// instance would throw NullReferenceException.
				m_MenuAction = null;
				m_RefreshDisplay = null;
				m_OnEnterAction = null;
				m_OnExitAction = null;
			}
			base.Dispose(disposing);
		}

		~MenuComponent()
		{
			Dispose(false);
		}

		public void AddMenuAction(MenuInteraction interaction, Action action)
		{
			// Dictionary.Add throws ArgumentException when the interaction already has an action,
			// so mapping the same interaction twice fails rather than replacing the first action.
			m_MenuAction.Add(interaction, action);
		}

		public void ActivateMenuTimedTransition(int ms)
		{
			m_DelayedMenuTransistionMs = ms;
			// Until this is called, HasDelayedMenuTransistion returns false with a delay of 0 ms.
			m_DelayedMenuTransistionEnabled = true;
		}

		public void AddDisplay(DisplayScreen displayScreen)
		{
			m_DisplayScreen = displayScreen;
		}

		public void ActivateOnEnterAction(Action action)
		{
			m_OnEnterAction = action;
		}

		public void ActivateOnExitAction(Action action)
		{
			m_OnExitAction = action;
		}
	
		public void ActivateAnimation()
		{
			m_AnimationEnabled = true;
		}

		public void ActivateStayAlive()
		{
			m_StayActiveEnabled = true;
		}
		
		public void MakeUncancellable()
		{
			// Blocks go-back unconditionally, because the condition always returns true.
			m_UncancellableCondition = () => { return true; };
		}

		public void MakeUncancellable(Func<bool> condition)
		{
			// The condition is evaluated on each IsUncancellable call, so whether go-back is
			// blocked can change at runtime; passing null makes the component cancellable again.
			m_UncancellableCondition = condition;
		}

		public void AddDisplayRefresh(RefreshDisplayDelegate refreshDisplayDelegate)
		{
			// Null is accepted; GetDisplay then returns the screen without refreshing it.
			m_RefreshDisplay = refreshDisplayDelegate;
		}

		public bool HasDisplay()
		{
			return m_DisplayScreen != null;
		}

		public override void OnMenuEnter()
		{
			m_OnEnterAction?.Invoke();
		}

		public override void OnMenuExit()
		{
			m_OnExitAction?.Invoke();
		}

		public override void TriggerInteraction(MenuInteraction interaction, out bool userInteractionChangedComponent)
		{
			bool interactionTriggered = false;

			// The mapped action runs before the transition check, so its side effects are visible
			// to the component that is entered next.
			if (m_MenuAction.TryGetValue(interaction, out Action value))
			{
				value.Invoke();
				interactionTriggered = true;
			}

			TriggerTransitionIfInteractionPresent(interaction, out bool changedComponent);

			// Both steps always run; the result is true if an action ran or the base reported a
			// change, e.g. action found and no transition gives true.
			userInteractionChangedComponent = interactionTriggered | changedComponent;
		}

		public override DisplayScreen GetDisplay(string language, int frameNumber)
		{
			if (m_DisplayScreen == null)
			{
				// A component reached without a display cannot be drawn, so this is reported as an
				// invalid state.
				throw new InvalidOperationException("Display screen was not available for the menu component");
			}

			m_RefreshDisplay?.Invoke(language, frameNumber);
			return m_DisplayScreen;
		}

		public override bool HasAnimation()
		{
			return m_AnimationEnabled;
		}

		public override bool HasDelayedMenuTransistion(out int transistionMs)
		{
			transistionMs = m_DelayedMenuTransistionMs;
			return m_DelayedMenuTransistionEnabled;
		}

		public override bool IsStayActiveComponent()
		{
			return m_StayActiveEnabled;
		}

		public override bool IsUncancellable()
		{
			// With no condition set, the component is always cancellable.
			return m_UncancellableCondition != null && m_UncancellableCondition();
		}

		public override bool IsComponentContainer()
		{
			return false;
		}

		public override void SignalGoBack()
		{
			// Whether focus left the page is not needed here and is discarded.
			TriggerGoBack(out bool _);
		}
	}
}
