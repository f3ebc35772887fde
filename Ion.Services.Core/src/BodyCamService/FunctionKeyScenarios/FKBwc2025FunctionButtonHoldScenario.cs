/*
 * Defines a key scenario that matches when the key at position 3 of the state list is released
 * alone with a delay of at least 2000 ms. While that key is still the only one held past the same
 * mark, it sends one haptic pulse. The workflow creates it by reflection only when IsAvailable
 * approves the board, passes each key-state snapshot to CanHandle, and queues Run on a match.
 */
using System.Collections.Generic;

using Ion.Clearance.Framework;
using Ion.Clearance.Framework.BodyCam;
using Ion.Clearance.Framework.BodyCam.Service;
using Ion.Framework;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
	[BodyCamFunctionKeyScenario(Identifier = "bwc2025functionbuttonhold", AvailableFunc = "IsAvailable")]
	public class FKBwc2025FunctionButtonHoldScenario : FunctionKeyScenario
	{
		/// <summary>
		/// Limits the held-key haptic to once per hold; cleared by any CanHandle call whose delay
		/// is under 2000 ms.
		/// </summary>
		private bool m_HapticFeedbackSent;

		public FKBwc2025FunctionButtonHoldScenario() : base("bwc2025functionbuttonhold")
		{
			m_Description = new FKScenarioDescription
			{
				KeyGroupIds = new List<Interfaces.FKGroup> {new Interfaces.FKGroup(new List<int> {3})}, MinDelay = 2000,MaxDelay = int.MaxValue,
			};
			m_HapticFeedbackSent = false;
		}

		public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
		{
			if (delay >= 2000)
			{
				// KeysBeenPressed is shared by all key states, so a release counted together with
				// another key's release does not match.
				if (fkStates[3].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1)
				{
					return true;
				}

				if (fkStates[3].State == FKState.pressed && FunctionKeyState.KeysPressed == 1)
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
			BodyCam?.OnFKScenario(BCFKScenarios.Bwc2025FunctionButtonHold);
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
