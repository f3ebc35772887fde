/*
 * Models one output relay as a registered data object, and every property reads and writes through
 * the shared configuration object m_ORConfiguration. Each constructor gets that configuration in
 * one of three ways: by retrieving it by id, by taking one directly, or by creating one from
 * defaults. Each then calls RegisterDataObject to publish the properties to the service manager.
 * State is derived from DefaultState and OnVifState. Setting OnVifState active in monostable mode
 * starts a PulseDuration-second timer. When it expires, OnVifState goes back to inactive and the
 * resulting state is written to the board output through IOManagerLibWrap.
 */
namespace Ion.Services.Ports.Data
{
    using System;
    using System.Threading;

    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Logging;
    using Ion.Framework.Service;
    using Ion.Framework.TimerManager;
    using Ion.Services.Ports.IO;

    using OutputRelayState = Ion.Services.Ports.OutputRelayState;

    /// <summary>
    /// Represents an Output Relay component.
    /// </summary>
    public class OutputRelay : DataObject, IDatabase
    {
        /// <summary>
        /// Next id for relays built from defaults; it starts at 1 and only grows, through the third
        /// constructor or UpdateMaxUniqueId.
        /// </summary>
        private static int s_Id = 1;
        private OutputRelayConfiguration m_ORConfiguration;
        /// <summary>
        /// Current pulse timer, read and replaced only under m_MonostableLock; the expiry handler
        /// compares against it so that only the newest timer acts.
        /// </summary>
        private IonTimer m_MonotstableTimer;

        /// <summary>
        /// Lock object guarding the monostable timer.
        /// </summary>
        private Object m_MonostableLock = new Object();

        /// <summary>
        /// Looks up an existing configuration stored under the id as text and the class name.
        /// </summary>
        public OutputRelay(int id)
        {
            m_ORConfiguration = (OutputRelayConfiguration)Configuration.Retrieve(Convert.ToString(id), typeof(OutputRelay).Name, typeof(OutputRelayConfiguration), false);
            RegisterDataObject();
        }

        /// <summary>
        /// Keeps the given configuration by reference, so property writes on this relay land in
        /// that same instance.
        /// </summary>
        public OutputRelay(OutputRelayConfiguration orConfiguration)
        {
            m_ORConfiguration = orConfiguration;
            RegisterDataObject();
        }

        /// <summary>
        /// Builds a new configuration under a fresh id, copying board, CPU, mode, pulse length and
        /// both states from defaultOR; LocalBoardInput becomes InternalId.
        /// </summary>
        public OutputRelay(int LocalBoardInput, OutputRelayConfiguration defaultOR)
        {                        
            int id;
            // Reading and incrementing under the shared lock keeps two relays created at once from
            // getting the same id.
            lock (s_UniqueIdLockObject)
            {
                id = s_Id++;
            }

            m_ORConfiguration = Configuration.CreateNew(id.ToString(), typeof(OutputRelay).Name, typeof(OutputRelayConfiguration)) as OutputRelayConfiguration;

            m_ORConfiguration["BoardId"] = defaultOR["BoardId"];
            m_ORConfiguration["CpuId"] = defaultOR["CpuId"];
            m_ORConfiguration["InternalId"] = LocalBoardInput;
            m_ORConfiguration["RelayMode"] = defaultOR["RelayMode"];
            m_ORConfiguration["PulseDuration"] = defaultOR["PulseDuration"];
            m_ORConfiguration["OnVifState"] = defaultOR["OnVifState"];
            m_ORConfiguration["DefaultState"] = defaultOR["DefaultState"];

            RegisterDataObject();                     
        }

        public string OutputRelayId
        {
            // Shows the index one-based; for example, InternalId 0 on board 3 gives "1:3", and
            // ToString turns that into "outputrelay_1:3".
            get { return Convert.ToString(InternalId + 1) + ":" + Convert.ToString(BoardId); }
        }

        public int CpuId
        {
            get
            {
                return Convert.ToInt32(m_ORConfiguration["CpuId"]);
            }
        }

        public int InternalId
        {
            get
            {
                return Convert.ToInt32(m_ORConfiguration["InternalId"]);
            }
        }

        [Property(ComponentAttributeName = "#.state", PossibleValues = "closed,open", IsPublic = true, ReadAccess = 4, HttpServiceName = "io", ServiceName = "IOManager", IsExportable = false)]
        public virtual OutputRelayState State
        {
            get
            {
                OutputRelayState state = OutputRelayState.open;

                // DefaultState = de switch:
                // On Vif state is Active:
                //  - Output relay open -> 1 = closed
                //  - Output relay closed -> 0 = open
                // On Vif state is Inactive:
                //  - Output relay open -> 1 = open
                //  - Output relay closed -> 0 = closed
                if (OnVifState == OnVifOutputRelayState.active)
                {
                    if (DefaultState == OutputRelayState.open) 
                        state = OutputRelayState.closed;                  
                    else
                        state = OutputRelayState.open;
                }
                else
                {                    
                    if (DefaultState == OutputRelayState.open) 
                        state = OutputRelayState.open;
                    else 
                        state = OutputRelayState.closed;
                }
               
                return state;
            }

            set
            {
                //Note: One must change on request on OVif to non 
                // inherent bistable for the opposite of schema to work.
                if (RelayMode == OutputRelayMode.monostable)
                {
                    // Leaving monostable also makes any pending expiry do nothing, because the
                    // handler checks the mode before acting.
                    RelayMode = OutputRelayMode.bistable;
                }

                // With OnVifState then written as inactive, the getter passes DefaultState
                // through, so State reads back exactly the value written.
                DefaultState = value;
                OnVifState = OnVifOutputRelayState.inactive;
            }
        }

        [Property(ComponentAttributeName = "#.onvifstate", PossibleValues = "active,inactive", IsPublic = false, ReadAccess = 4, HttpServiceName = "io", ServiceName = "IOManager", IsExportable = false)]
        public virtual OnVifOutputRelayState OnVifState
        {
            get
            {
                // Enum.Parse is case-sensitive here, so the stored text must match a member name
                // exactly or an ArgumentException is thrown.
                return (OnVifOutputRelayState)Enum.Parse(typeof(OnVifOutputRelayState), Convert.ToString(m_ORConfiguration["OnVifState"]));
            }

            set
            {             
                // Stored before the timer starts, so State already reports the active reading for
                // the whole pulse.
                m_ORConfiguration["OnVifState"] = value.ToString();

                // Only active in monostable mode starts a pulse; writing active again during a
                // pulse replaces the timer and restarts the full PulseDuration.
                if (RelayMode == OutputRelayMode.monostable && value == OnVifOutputRelayState.active)
                {
                    TriggerMonostableTimer();
                }
            }
        }

        [Property(ComponentAttributeName = "#.defaultstate", PossibleValues = "closed,open", IsPublic = false, ReadAccess = 4, HttpServiceName = "io", ServiceName = "IOManager")]
        public virtual OutputRelayState DefaultState
        {
            get
            {
                return (OutputRelayState)Enum.Parse(typeof(OutputRelayState), Convert.ToString(m_ORConfiguration["DefaultState"]));
            }

            set 
            {
                m_ORConfiguration["DefaultState"] = value.ToString();
            }
        }

        [Property(ComponentAttributeName = "#.relaymode", PossibleValues = "bistable,monostable", IsPublic = false, ReadAccess = 4, HttpServiceName = "io", ServiceName = "IOManager")]
        public virtual OutputRelayMode RelayMode
        {
            get
            {
                // Unlike OnVifState and DefaultState, this parse ignores case, so "Monostable" is
                // accepted too.
                return (OutputRelayMode)Enum.Parse(typeof(OutputRelayMode), Convert.ToString(m_ORConfiguration["RelayMode"]), true);
            }

            set
            {
                m_ORConfiguration["RelayMode"] = value.ToString();
            }
        }

        [Property(ComponentAttributeName = "#.outputstate", IsPublic = false, ReadAccess = 4, HttpServiceName = "io", ServiceName = "IOManager")]
        public OutputRelayState OutputState
        {
            get
            {
                // Always the inverse of DefaultState, whatever OnVifState is; it matches State
                // only while OnVifState is active.
                if (DefaultState == OutputRelayState.open) return OutputRelayState.closed;
                return OutputRelayState.open;
            }
        }

        [Property(ComponentAttributeName = "#.pulseduration", MinValue = 1, MaxValue = 120, IsPublic = false, ReadAccess = 4, HttpServiceName = "io", ServiceName = "IOManager")]
        public int PulseDuration
        {
            get
            {
                return Convert.ToInt32(m_ORConfiguration["PulseDuration"]);
            }

            set
            {
                // The check runs before the store is touched, so a rejected value leaves the old
                // duration; the timer reads this value as seconds.
                if (value < 1 || value > 120) throw new InvalidRangeException();
                m_ORConfiguration["PulseDuration"] = value;
            }
        }

        /// <summary>
        /// Gets the type of the io.
        /// </summary>
        [Property(ComponentAttributeName = "#.type", IsPublic = false, ReadAccess = 4, HttpServiceName = "io", ServiceName = "IOManager")]
        public IOType IOType
        {
            get
            {
                return IOType.output;
            }
        }

        /// <summary>
        /// Lifts the counter above an id already in use: for example, with NewMaxUniqId 7 and s_Id
        /// 5, s_Id becomes 8, while a lower value leaves it unchanged, so ids never move backward.
        /// </summary>
        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            lock (s_UniqueIdLockObject)
            {
                if (NewMaxUniqId >= s_Id)
                {
                    s_Id = NewMaxUniqId + 1;
                }
            }
        }

        public override string ToString()
        {
            return "outputrelay_" + OutputRelayId;
        }

        private void TriggerMonostableTimer()
        {
            lock (m_MonostableLock)
            {
                // Unhooking the old callback keeps it from reaching the handler; a callback
                // already waiting on the lock is then rejected by the handler's identity check.
                if (m_MonotstableTimer != null)
                {
                    m_MonotstableTimer.ExpirationCallback -= MonostableTimerExpiredTimerHandler;
                    m_MonotstableTimer = null;
                }

                m_MonotstableTimer = new IonTimer(this.ToString());
                m_MonotstableTimer.ExpirationCallback += MonostableTimerExpiredTimerHandler;
                m_MonotstableTimer.ScheduleTaskInSeconds(PulseDuration);
            }
        }

        private void MonostableTimerExpiredTimerHandler(object context, TimerEventArgs args)
        {
            lock (m_MonostableLock)
            {
                // Acts only for the newest timer and only while still monostable; expiries from
                // replaced timers are ignored.
                if ((context as IonTimer) == m_MonotstableTimer && RelayMode == OutputRelayMode.monostable)
                {
                    // On timer expiration, reset ovif state to default setting.
                    this.OnVifState = OnVifOutputRelayState.inactive;

                    // After the reset, State equals DefaultState, and that value is what gets
                    // pushed to the hardware below.
                    IOManagerLibWrap oManagerHandle = IOManagerLibWrap.GetInstance();

                    BoardInfoBoard boardId = (BoardInfoBoard)this.BoardId;
                    BoardInfoCpu cpu;
                    uint cpuOutputNo;

                    // Maps the board and relay index to a CPU and its output number; if that
                    // fails, only a log line is written, and OnVifState still stays inactive.
                    if (IOManager.GetCpuAndCpuOutputNo(boardId, (uint)InternalId, out cpu, out cpuOutputNo))
                    {

                        // Two enums share this name; the alias at the top binds the short name to
                        // the Ports one, so the IO-layer enum is spelled out in full.
                        Ion.Services.Ports.IO.OutputRelayState iomanagerOutput = Ion.Services.Ports.IO.OutputRelayState.OUTPUT_RELAY_OPEN;
                        if (this.State == Ion.Services.Ports.OutputRelayState.closed) iomanagerOutput = Ion.Services.Ports.IO.OutputRelayState.OUTPUT_RELAY_CLOSED;
                        oManagerHandle.IOManagerSetIOOutputState(new BoardInfoBoardCpuInfo(boardId, cpu), cpuOutputNo, iomanagerOutput);

                        m_Logger.Log(TraceModule.IONP_FW, TraceLevel.Info, "Change Output Relay: {0} to {1}.", this.Id, this.State.ToString());
                        return;
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.IONP_FW, TraceLevel.Info, "Output Relay: {0} on board {1} {2} does not exists.", this.Id, boardId, InternalId);
                        return;
                    }
                }
            }
        }

        private void RegisterDataObject()
        {
            // The configuration must be bound before registration, because every property getter
            // and setter reads m_ORConfiguration.
            this.DataConfiguration = m_ORConfiguration;
            // Naming the component with ToString ties it to the board and index, such as
            // "outputrelay_1:3".
            this.ComponentName = ToString();
            this.IncludeBoardId = true; 
            // Each string names a property declared above that carries a Property attribute.
            this.AddPropertyRegInfo("State");
            this.AddPropertyRegInfo("OnVifState");
            this.AddPropertyRegInfo("DefaultState");
            this.AddPropertyRegInfo("RelayMode");
            this.AddPropertyRegInfo("OutputState");
            this.AddPropertyRegInfo("PulseDuration");

            this.AddPropertyRegInfo("IOType");

            // Called after every AddPropertyRegInfo, so all seven properties are added before the
            // object is handed to the service manager.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }
    }
}
