/*
 * Registers a Bluetooth pairing scenario on key id 6 with a 5000 ms minimum hold, available on the
 * Ala mainboard for any product id other than the one excluded. CanHandle declines every input
 * whatever the key states and delay, so nothing here claims a key event. Run only writes an info
 * log line.
 */
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Logging;

namespace Ion.Services.Core
{
    [BodyCamFunctionKeyScenarioAttribute(
         Identifier = "btpairing",
         AvailableFunc = "IsAvailable"
    )]
    public class FKBluetoothPairingScenario : FunctionKeyScenario
    {
        public FKBluetoothPairingScenario()
            : base("btpairing")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>()
                {
                    new FKGroup(new List<int>() { 6 })
                },

                MinDelay = 5000,
                MaxDelay = int.MaxValue
            };
        }

        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            // Neither fkStates nor delay is read.
            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            IonLogger.GetInstance().Log(TraceModule.TraceModuleServices, TraceLevel.TraceLevelInfo, "Run scenario bluetooth pairing");
        }

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardInfoBoardMainboard) == BoardInfoBoardType.BoardInfoBoardTypeAla && BoardInfoWrapper.GetProductId() != BoardInfoProductId.BoardInfoProductIdAxon3;
        }
    }
}
