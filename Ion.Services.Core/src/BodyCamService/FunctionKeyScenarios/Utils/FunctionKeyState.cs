/*
 * Tracks one input pin as a key that moves to pressed and then to beenpressed, with static
 * counters shared across all keys. UpdateState reads the pin's state property, and ResetState
 * returns the key to notpressed after each dispatch. Clone gives a snapshot for queued scenarios.
 */
using System;
using Ion.Framework.Core;
using Ion.Framework.Service;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils
{
	public class FunctionKeyState : ICloneable
	{
		private PropertyDescription m_InputPinState;
		private DateTime m_PressedTime = DateTime.MinValue;
		private IHapticFacade m_HapticFacade;
		private bool m_HapticOnButtonPressed;

		public FKState State;
		/// <summary>
		/// Static: these count presses and releases across every key since the last ResetState on
		/// any key.
		/// </summary>
		public static int KeysBeenPressed;
		public static int KeysPressed;

		/// <summary>
		/// Stays -1 until a release; the workflow only considers delays above 0.
		/// </summary>
		public double Delay = -1;

		public double PressedDelay
		{
			get
			{
				// Measured from the last 'on' reading; for a key never pressed, this is the span
				// since DateTime.MinValue.
				var delay = (DateTime.UtcNow.Subtract(m_PressedTime));
				return delay.TotalMilliseconds;
			}
		}

		public int Id = -1;


		public FunctionKeyState(int id,IHapticFacade hapticFacade,bool hapticOnButtonPressed)
		{
			m_InputPinState = ServiceManager.GetInstance().GetPropertyDescription($"inputpin_{id}:0.state");
			Id = id;
			m_HapticOnButtonPressed = hapticOnButtonPressed;
			m_HapticFacade = hapticFacade;
		}

		public void UpdateState()
		{
			// Retries the property lookup if it failed at construction.
			if (m_InputPinState == null)
			{
				m_InputPinState = ServiceManager.GetInstance().GetPropertyDescription($"inputpin_{Id}:0.state");
			}
			if (m_InputPinState != null)
			{
				if (Convert.ToString(m_InputPinState.Value) == "on")
				{
					// Counts and signals only the transition into pressed; repeated 'on' readings
					// just refresh m_PressedTime.
					if (State != FKState.pressed)
					{
						if (m_HapticOnButtonPressed)
						{
							m_HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.ButtonPressed);
						}
						KeysPressed++;
					}
					State = FKState.pressed;
					m_PressedTime = DateTime.UtcNow;
				}
				else
				{
					if (State == FKState.pressed)
					{
						KeysBeenPressed++;
						State = FKState.beenpressed;
						// Time from the last 'on' reading to this release.
						Delay = DateTime.UtcNow.Subtract(m_PressedTime).TotalMilliseconds;
					}
				}
			}
		}

		public void ResetState()
		{
			State = FKState.notpressed;
			m_PressedTime = DateTime.MinValue;
			KeysPressed = 0;
			KeysBeenPressed = 0;
			Delay = -1;
		}

		public void ResetPin()
		{
			m_InputPinState = ServiceManager.GetInstance().GetPropertyDescription($"inputpin_{Id}:0.state");
		}

		public object Clone()
		{
			return new FunctionKeyState(Id,m_HapticFacade,m_HapticOnButtonPressed)
			{
				Delay = this.Delay,
				m_HapticFacade = this.m_HapticFacade,
				m_HapticOnButtonPressed  = this.m_HapticOnButtonPressed,
				m_InputPinState = this.m_InputPinState,
				m_PressedTime = this.m_PressedTime,
				State = this.State,
				Id = this.Id
			};
		}
	}
}
