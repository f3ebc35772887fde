/*
 * Chooses the event recorder's retention policy when the configuration lacks RetentionType,
 * writing it inside a transaction that must enlist or the constructor throws. The board type
 * decides the policy, and once RetentionType is stored, later loads leave the keys as they are.
 */
using Ion.Framework;
using Ion.Framework.Service;
using System;
using System.Transactions;

namespace Ion.Services.Core.Data
{
    [XmlDataProvider("EventRecorderConfiguration.xml", "configuration.xsd")]
    public sealed class EventRecorderServiceConfiguration : Configuration
    {
        public EventRecorderServiceConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            if (this["RetentionType"] == null)
            {

                // The board id is written to the console only on this first-time path.
                Console.WriteLine("\nEventRecoderConfig Constructor - BoardId: {0}", BoardInfoWrapper.BoardId);

                using (var ts = new System.Transactions.TransactionScope(TransactionScopeOption.Required))
                {
                    if (!Enlist(enlistXmlTransactionManager: true))
                    {
                        throw new Exception("");
                    }

                    // Override entire retention setting for API - ActionCam and spare gets timebase. 
                    BoardInfoBoard boardid = BoardInfoWrapper.BoardId;
                    BoardInfoBoardType bt = BoardInfoWrapper.GetBoardType(boardid);

                    // An ACTIONCAM2 board gets RetentionType days with Retention 180; every other
                    // board type gets records, and Retention is not set here.
                    if (bt == BoardInfoBoardType.BOARD_TYPE_ACTIONCAM2)
                    {
                        this["RetentionType"] = Common.RetentionType.days.ToString();
                        this["Retention"] = 180;
                    }
                    else
                    {
                        this["RetentionType"] = Common.RetentionType.records;
                    }

                    ts.Complete();
                }
            }
        }
    }
}
