/*
 * Defines a key scenario for a long press of the key at position 2: once the delay reaches 2000
 * ms, a lone release makes CanHandle match so the workflow queues Run, which reports
 * Bwc2025SelectButtonHold. While that key is still the only one held past the mark, it sends one
 * ButtonPressed haptic.
 */
using System.Collections.Generic;

using Ion.Clearance.Framework;
using Ion.Clearance.Framework.BodyCam;
using Ion.Clearance.Framework.BodyCam.Service;
using Ion.Framework;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
	[BodyCamFunctionKeyScenario(Identifier = "bwc2025selectbuttonhold", AvailableFunc = "IsAvailable")]
	public class FKBwc2025SelectButtonHoldScenario : FunctionKeyScenario
	{
		/// <summary>
		/// Limits the held-key haptic to once per hold; reset by any CanHandle call whose delay is
		/// below 2000 ms.
		/// </summary>
		private bool m_HapticFeedbackSent;

		public FKBwc2025SelectButtonHoldScenario() : base("bwc2025selectbuttonhold")
		{
			m_Description = new FKScenarioDescription
			{
				KeyGroupIds = new List<Interfaces.FKGroup> {new Interfaces.FKGroup(new List<int> {2})}, MinDelay = 2000,MaxDelay = int.MaxValue,
			};
			m_HapticFeedbackSent = false;
		}

		public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
		{
			if (delay >= 2000)
			{
				if (fkStates[2].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1)
				{
					return true;
				}

				// Reached on the workflow's polling path while the key is still down; this branch
				// never returns true.
				if (fkStates[2].State == FKState.pressed && FunctionKeyState.KeysPressed == 1)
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
			BodyCam?.OnFKScenario(BCFKScenarios.Bwc2025SelectButtonHold);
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
