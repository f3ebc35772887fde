using Ion.Framework.Helpers;
using Ion.Services.Ports.Common;
using Ion.Framework;
using Ion.Services.Media.Common;
using System.Collections.Generic;
using Ion.Services.Core.Common;


namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// This class is an implementation of the Dranetia Driver for the cytalin heads
    /// </summary>
    public class CytalinDranetiaD : DranetiaD
    {
        #region Public members

        public override void Initialize(int ptzId, int ptzSubId)
        {
            // Base initialisation runs first, so the base state is set before the custom commands
            // are registered.
            base.Initialize(ptzId, ptzSubId);

            //nuc custom command
            CustomPtzCommandInfo nucCommand = new CustomPtzCommandInfo()
            {
                CommandName = "nuc",
                CmdCategory = PtzCustomCommandCategory.Internal,
                GenerateDelegate = NUC,
                Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                {
                }
            };
            // The command takes no arguments. It maps to a Goto of preset 60.
            RegisterCustomCommand(nucCommand);

            //digitalZoom custom command
            CustomPtzCommandInfo digitalZoomCommand = new CustomPtzCommandInfo()
            {
                CommandName = "digitalzoom",
                CmdCategory = PtzCustomCommandCategory.Internal,
                GenerateDelegate = DigitalZoom,
                Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                {
                }
            };
            // Maps to a Goto of preset 61.
            RegisterCustomCommand(digitalZoomCommand);

            //polarity custom command
            CustomPtzCommandInfo polarityCommand = new CustomPtzCommandInfo()
            {
                CommandName = "polarity",
                CmdCategory = PtzCustomCommandCategory.Internal,
                GenerateDelegate = Polarity,
                Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                {
                }
            };
            // Maps to a Goto of preset 62. Presets 60 to 62 trigger these camera actions, so they
            // cannot hold ordinary positions.
            RegisterCustomCommand(polarityCommand);
        }

        /// <summary>
        /// See comments in base class
        /// </summary>
        [Property
        (
        ComponentAttributeName = @"#.highestprogrammablepresetid",
        IsPublic = true,
        ReadAccess = IonRole.User,
        HttpServiceName = "io",
        ServiceName = "PtzManager",
        IsExportable = false,
        ReadOnly = true
        )]
        public override int HighestProgrammablePresetId
        {
            get
            {
                int vHighestProgrammablePresetId = 0;

                // -1 means no override. An override of N presets gives a highest id of N - 1, so
                // 64 gives 63. Otherwise 50 is used.
                if (m_OverridedNumberOfProgrammablePresets != -1)
                {
                    vHighestProgrammablePresetId = m_OverridedNumberOfProgrammablePresets - 1;
                }
                else
                {
                    vHighestProgrammablePresetId = 50;
                }

                return vHighestProgrammablePresetId;

            }
        }
        #endregion

        #region CytalinDranetiaD Constructors
        /// <summary>
        /// This constructor invokes the base class constructor passing in the 
        /// provided values for the source, BufferListPool and BufferPool.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="BufferListPool"></param>
        /// <param name="BufferPool"></param>
        public CytalinDranetiaD(string source,
            SimpleObjectPool<PtzCommandBufferList> BufferListPool,
            SimpleObjectPool<IPtzCommandBuffer> BufferPool)
            : base(source, BufferListPool, BufferPool)
        {
            // This differs from HighestProgrammablePresetId, which reports 50 unless it is
            // overridden.
            m_HigherPresetId = 254;
        }
        #endregion

        #region Custom commands implementation

        /// <summary>
        /// This custom command perform NUC action
        /// </summary>
        /// <param name="Args"></param>
        /// <returns>Cytalin specific bytes that need to be send to the ptz head</returns>
        private PtzCommandBufferList NUC(Dictionary<string,string> Args, ref int WaitTimeMs)
        {
            // Args and WaitTimeMs are ignored. Every call returns a new pooled list holding one
            // preset command.
            PtzCommandBufferList vCytalinNuc = m_CmdListPool.Checkout();
            vCytalinNuc.Add(GotoPreset(60));
            return vCytalinNuc;
        }

        /// <summary>
        /// This custom command perform DigitalZoom action
        /// </summary>
        /// <param name="Args"></param>
        /// <returns>Cytalin specific bytes that need to be send to the ptz head</returns>
        private PtzCommandBufferList DigitalZoom(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList vCytalinDigitalZoom = m_CmdListPool.Checkout();
            vCytalinDigitalZoom.Add(GotoPreset(61));
            return vCytalinDigitalZoom;
        }

        /// <summary>
        /// This custom command perform Polarity action
        /// </summary>
        /// <param name="Args"></param>
        /// <returns>Cytalin specific bytes that need to be send to the ptz head</returns>
        private PtzCommandBufferList Polarity(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList vCytalinPolarity = m_CmdListPool.Checkout();
            vCytalinPolarity.Add(GotoPreset(62));
            return vCytalinPolarity;
        }
        #endregion
    }
}
