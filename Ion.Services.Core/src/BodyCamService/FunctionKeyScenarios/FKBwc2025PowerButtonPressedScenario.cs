/*
 * Defines a key scenario for a short, lone release of the key at position 0 of the state list, the
 * first pin the workflow registers. CanHandle accepts delays under 2000 ms when exactly one key
 * has been released, and Run hands Bwc2025PowerButtonPressed to the body cam; IsAvailable limits
 * creation to board 0 of type Bwc3Mutt at major version 3.
 */
using System.Collections.Generic;

using Ion.Clearance.Framework;
using Ion.Clearance.Framework.BodyCam;
using Ion.Clearance.Framework.BodyCam.Service;
using Ion.Framework;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
	[BodyCamFunctionKeyScenario(Identifier = "bwc2025powerbuttonpressed", AvailableFunc = "IsAvailable")]
	public class FKBwc2025PowerButtonPressedScenario : FunctionKeyScenario
	{
		public FKBwc2025PowerButtonPressedScenario() : base("bwc2025powerbuttonpressed")
		{
			m_Description = new FKScenarioDescription
			{
				KeyGroupIds = new List<Interfaces.FKGroup> {new Interfaces.FKGroup(new List<int> {0})}, MinDelay = 0,MaxDelay = 1999,
			};
		}

		public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
		{
			// Releases at 2000 ms or longer fall through to false.
			if (delay < 2000)
			{
				if (fkStates[0].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1)
				{
					return true;
				}
			}

			return false;
		}
		
		public override void Run(IList<FunctionKeyState> fkStates)
		{
			BodyCam?.OnFKScenario(BCFKScenarios.Bwc2025PowerButtonPressed);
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
