/*
 * Defines a key scenario for a short, lone release of the key at position 3: CanHandle matches
 * when that key is the only one released and the delay is under 2000 ms, and Run reports
 * Bwc2025FunctionButtonPressed to the body cam. Its threshold is the complement of the hold
 * scenario on the same key, so a given release matches at most one of the two.
 */
using System.Collections.Generic;

using Ion.Clearance.Framework;
using Ion.Clearance.Framework.BodyCam;
using Ion.Clearance.Framework.BodyCam.Service;
using Ion.Framework;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
	[BodyCamFunctionKeyScenario(Identifier = "bwc2025functionbuttonpressed", AvailableFunc = "IsAvailable")]
	public class FKBwc2025FunctionButtonPressedScenario : FunctionKeyScenario
	{
		public FKBwc2025FunctionButtonPressedScenario() : base("bwc2025functionbuttonpressed")
		{
			m_Description = new FKScenarioDescription
			{
				KeyGroupIds = new List<Interfaces.FKGroup> {new Interfaces.FKGroup(new List<int> {3})}, MinDelay = 0,MaxDelay = 1999,
			};
		}

		public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
		{
			if (delay < 2000)
			{
				if (fkStates[3].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1)
				{
					return true;
				}
			}

			return false;
		}
		
		public override void Run(IList<FunctionKeyState> fkStates)
		{
			BodyCam?.OnFKScenario(BCFKScenarios.Bwc2025FunctionButtonPressed);
		}

		/// <summary>
		/// Whether this FKScenario should be instantiated
		/// </summary>
		/// <returns>true - if instance should be created</returns>
		public static bool IsAvailable()
		{
			// Only board 0 of type Bwc3Mutt with major version 3 qualifies; the workflow finds
			// this method by the name given in AvailableFunc.
			var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Board0);
			if (boardType == BoardInfoBoardType.Bwc3Mutt)
				return (BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.Board0).Major == 3);

			return false;
		}
	}
}
