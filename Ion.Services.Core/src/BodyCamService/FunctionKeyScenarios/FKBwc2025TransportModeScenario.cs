/*
 * Defines a three-key scenario: keys at positions 2, 3 and 5 pressed together for at least 5000
 * ms. CanHandle matches only when all three are released and the shared release count is exactly
 * 3; Run then reports Bwc2025TransportMode. A haptic pulse goes out the first time the combination
 * is seen held or released past 5000 ms, and IsAvailable restricts creation to board 0 of type
 * Bwc3Mutt at major version 3.
 */
using System.Collections.Generic;

using Ion.Clearance.Framework;
using Ion.Clearance.Framework.BodyCam;
using Ion.Clearance.Framework.BodyCam.Service;
using Ion.Framework;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
	[BodyCamFunctionKeyScenario(Identifier = "bwc2025TransportMode", AvailableFunc = "IsAvailable")]
	public class FKBwc2025TransportModeScenario : FunctionKeyScenario
	{
		private bool m_HapticFeedbackSent;

		public FKBwc2025TransportModeScenario() : base("bwc2025TransportMode")
		{
			m_Description = new FKScenarioDescription
			{
				KeyGroupIds = new List<Interfaces.FKGroup> {new Interfaces.FKGroup(new List<int> {2,3,5})}, MinDelay = 5000,MaxDelay = int.MaxValue,
			};
			m_HapticFeedbackSent = false;
		}

		public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
		{
			// The workflow passes the largest delay among released keys, so the longest of the
			// three decides. Example: delays of 5200, 4800 and 5100 give 5200, which matches.
			if (delay >= 5000)
			{
				if (fkStates[2].State == FKState.beenpressed && fkStates[3].State == FKState.beenpressed && fkStates[5].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 3)
				{
					// Sent here too, for a release that arrives without an earlier held-state poll
					// past 5000 ms.
					if (!m_HapticFeedbackSent)
					{
						BodyCam?.SendHapticsFeedback(PredifinedHapticsPattern.ButtonPressed);
						m_HapticFeedbackSent = true;
					}

					return true;
				}

				if (fkStates[2].State == FKState.pressed && fkStates[3].State == FKState.pressed && fkStates[5].State == FKState.pressed && FunctionKeyState.KeysPressed == 3)
				{
					if (!m_HapticFeedbackSent)
					{
						BodyCam?.SendHapticsFeedback(PredifinedHapticsPattern.ButtonPressed);
						m_HapticFeedbackSent = true;
					}
				}
			}
			else
				m_HapticFeedbackSent = false;

			return false;
		}
		
		public override void Run(IList<FunctionKeyState> fkStates)
		{
			BodyCam?.OnFKScenario(BCFKScenarios.Bwc2025TransportMode);
		}

		/// <summary>
		/// Whether this FKScenario should be instantiated
		/// </summary>
		/// <returns>true - if instance should be created</returns>
		public static bool IsAvailable()
		{
			var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Board0);
			if (boardType == BoardInfoBoardType.Bwc3Mutt)
				return (BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.Board0).Major == 3);

			return false;
		}
	}
}
