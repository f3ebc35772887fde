/*
 * Represents one digital input of a board as a registered data object, whose state is read from
 * the I/O manager or, in emulation, kept in memory. The three constructors get a configuration by
 * retrieving it by id, taking one supplied, or creating one with the next id from a static
 * counter. RegisterDataObject then publishes State, IOType and TriggeringType. Reading State maps
 * the pin's board-wide input index to a CPU and that CPU's local input through
 * GetCpuAndCpuInputNo, then queries the native state. UpdateMaxUniqueId keeps the counter above
 * ids already in use, under the same lock the constructor uses.
 */
using System;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Ports.IO;
using Ion.Services.Ports.Common;
using Ion.Services.Core.Common;

namespace Ion.Services.Ports.Data
{
    public class InputPin : Framework.Service.DataObject, IInputPin, IDatabase
    {
        /// <summary>
        /// Next id handed out by the auto-id constructor; it is shared by all instances and changed
        /// only under DataObject.s_UniqueIdLockObject.
        /// </summary>
        static int s_Id = 1;
        bool m_InternalEmulation;
        /// <summary>
        /// Value returned and stored only in emulation; it starts as "off".
        /// </summary>
        string m_State = "off";

        public InputPin(int id)
        {
            m_Configuration = (InputPinConfiguration)Ion.Framework.Service.Configuration.Retrieve(Convert.ToString(id), "InputPin", typeof(InputPinConfiguration), false);
            RegisterDataObject();
        }

        public InputPin(InputPinConfiguration ipConfiguration)
        {
            m_Configuration = ipConfiguration;
            RegisterDataObject();
        }

        /// <summary>
        /// localBoardInput becomes the 0-based InternalId; BoardId and CpuId are copied from
        /// defaultCfg.
        /// </summary>
        public InputPin(int localBoardInput, InputPinConfiguration defaultCfg)
        {
            int uniqueId;
            lock (Ion.Framework.Service.DataObject.s_UniqueIdLockObject)
            {
                // Reading and incrementing under the lock keeps two concurrent constructions from
                // getting the same id.
                uniqueId = s_Id++;
            }

            m_Configuration = Ion.Framework.Service.Configuration.CreateNew(uniqueId.ToString(), "InputPin", typeof(InputPinConfiguration)) as InputPinConfiguration;
            m_Configuration["BoardId"] = defaultCfg["BoardId"];
            m_Configuration["CpuId"] = defaultCfg["CpuId"];
            m_Configuration["InternalId"] = localBoardInput;

            RegisterDataObject();
        }

        private void RegisterDataObject()
        {
            DataConfiguration = m_Configuration;
            // ToString reads InternalId and BoardId from m_Configuration, so the configuration
            // must be assigned before this line.
            ComponentName = this.ToString();
            IncludeBoardId = true;

            AddPropertyRegInfo("State");
            AddPropertyRegInfo("IOType");
            AddPropertyRegInfo("TriggeringType");

            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        public string InputPinId
        {
            get
            {
                // For example, InternalId 3 on board 1 gives "4:1".
                return String.Concat(Convert.ToString(this.InternalId + 1), ":", Convert.ToString(this.BoardId));
            }
        }

        public int CpuId
        {
            get
            {
                return Convert.ToInt32(m_Configuration["CpuId"]);
            }
        }

        public int InternalId
        {
            get
            {
                return Convert.ToInt32(m_Configuration["InternalId"]);
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.state", PossibleValues = "on,off", ReadOnly = true, IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = WebServiceName.IO, ServiceName = "InputPinManager", IsExportable = false)]
        public string State
        {
            get
            {
                // In emulation no hardware is queried and the stored value is returned as is.
                if (ConfigurationSettings.GetInstance().IsEmulator || m_InternalEmulation)
                {
                    return m_State;
                }

                IOManagerLibWrap ioMgrLibWrap = IOManagerLibWrap.GetInstance();
                // Starting from UNSET means a missing I/O manager or an unmapped input ends up
                // reported as "off".
                InputPinState inputPinState = InputPinState.INPUT_PIN_UNSET;
                BoardInfoBoard boardID = (BoardInfoBoard)this.BoardId;

                if (ioMgrLibWrap != null)
                {
                    BoardInfoCpu cpu;
                    uint cpuTrigger;

                    if (GetCpuAndCpuInputNo(boardID, (uint)InternalId, out cpu, out cpuTrigger))
                    {
                        inputPinState = ioMgrLibWrap.IOManagerGetIOInputState(new BoardInfoBoardCpuInfo(boardID, cpu), cpuTrigger);
                    }
                    else
                    {
                        IonLogger.GetInstance().Log(TraceModule.IO, TraceLevel.ERROR, "Input Pin: {0} on board {1} {2} does not exists.", this.Id, boardID, this.InternalId);
                    }
                }

                // Native INPUT_PIN_OFF is reported as "on", and every other state, including
                // UNSET, as "off".
                if (inputPinState == InputPinState.INPUT_PIN_OFF)
                {
                    return "on";
                }
                else
                {
                    return "off";
                }
            }
            set
            {
                // Outside emulation the assignment is ignored without error.
                if (ConfigurationSettings.GetInstance().IsEmulator || m_InternalEmulation)
                    m_State = value;
            }
        }


        public bool InternalEmulation
        {
            get
            {
                return m_InternalEmulation;
            }
            set
            {
                m_InternalEmulation = value;
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.type", PossibleValues = "input", ReadOnly = true, IsPublic = false, ReadAccess = IonRole.User, HttpServiceName = WebServiceName.IO, ServiceName = "InputPinManager", IsExportable = false)]
        public IOType IOType
        {
            get { return IOType.input; }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.triggeringtype", PossibleValues = "high", IsPublic = false, ReadAccess = IonRole.User, HttpServiceName = WebServiceName.IO, ServiceName = "InputPinManager", IsExportable = false)]
        public InputPinTriggeringType TriggeringType
        {
            get { return InputPinTriggeringType.high; }
        }

        /// <summary>
        /// Raises the counter so the next auto id is one past NewMaxUniqId; for example, 10 with
        /// the counter at 5 sets it to 11, and a value below the counter changes nothing.
        /// </summary>
        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            lock (Framework.Service.DataObject.s_UniqueIdLockObject)
            {
                if (NewMaxUniqId >= s_Id)
                    s_Id = NewMaxUniqId + 1;
            }
        }

        public override string ToString()
        {
            return "inputpin_" + this.InputPinId;
        }

        // Return true if CPU was found, false otherwise, returned result valid only on true
        // BoardInput given from 0
        // CpuInput returned from 0, uint.MaxValue if not found
        public static bool GetCpuAndCpuInputNo(BoardInfoBoard Board, uint BoardInput, out BoardInfoCpu Cpu, out uint CpuInput)
        {
            bool Found = false;
            uint BoardFirstIo = 0;
            // -1 cast to the enum stands for no CPU until a match is found.
            Cpu = (Ion.Framework.BoardInfoCpu)(-1);
            CpuInput = uint.MaxValue;

            // CPUs 0 to 7 are scanned in order, absent ones are skipped, and each present CPU owns
            // the next block of board inputs. For example, if CPU0 has 8 inputs and CPU1 has 4,
            // board input 10 is not below 8, so BoardFirstIo becomes 8; 10 is below 12, which
            // gives CPU1, input 2.
            for (int CpuIndex = 0; CpuIndex <= 7 && !Found; CpuIndex++)
            {
                BoardInfoBoardCpuInfo CpuInfo = new BoardInfoBoardCpuInfo(Board, (BoardInfoCpu)CpuIndex);

                if (BoardInfoWrapper.IsCpuPresent(CpuInfo))
                {
                    uint CpuIoIns = BoardInfoWrapper.GetNbIoInputs(CpuInfo);

                    if (BoardInput < BoardFirstIo + CpuIoIns)
                    {
                        Found = true;
                        Cpu = CpuInfo.CpuId;
                        CpuInput = BoardInput - BoardFirstIo;
                    }
                    else
                    {
                        BoardFirstIo += CpuIoIns;
                    }
                }
            }

            return Found;
        }
    }
}
