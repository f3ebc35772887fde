/*
 * Models one output relay as a data object kept in the ports manager. Its state, default state,
 * mode and pulse duration are held in an OutputRelayEngine. The DefaultState, RelayMode and
 * PulseDuration setters write to the engine and then call ApplyContext with their own property
 * name. The State setter runs only on a change: it logs, writes the engine state, and then either
 * copies the value into BistableState or, for a non-bistable relay entering the engine's active
 * state, calls TriggerMonostableTimer. OnVifState presents the same state as active or inactive.
 */
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.IO;
using Ion.Services.Ports.Data;
using System;

namespace Ion.Services.Ports.Data
{
    public class OutputRelay : DataObject, IDatabase
    {
        /// <summary>
        /// The constructors differ only in how the base sets the UniqueId; each one registers the
        /// relay.
        /// </summary>
        public OutputRelay(int id) : base(id)
        {
            this.RegisterDataObject();
        }

        public OutputRelay(OutputRelayConfiguration orConfiguration) : base(orConfiguration.UniqueId)
        {
            this.RegisterDataObject();
        }

        public OutputRelay(int LocalBoardInput, OutputRelayConfiguration defaultOR) : base()
        {
            this.RegisterDataObject();
        }

        public string OutputRelayId
        {
            get
            {
                return PortsManagerImpl.Instance.GetExternOutputRelayId(this.InternalId);
            }
        }

        /// <summary>
        /// Public as "#.state" with values closed and open. The property is virtual, so a subclass
        /// can replace both accessors.
        /// </summary>
        [Property(ComponentAttributeName = "#.state", PossibleValues = "closed,open", IsPublic = true, ReadAccess = 4, HttpServiceName = "io", ServiceName = "IOManager", IsCodeDefined = true, IsExportable = false)]
        public virtual OutputRelayState State
        {
            get
            {
                return this.orEngine.State;
            }
            set
            {
                // Assigning the current state returns at once, with no log, no engine write and no
                // apply.
                if (this.State != value)
                {
                    Trace.Info("State changed on Output {0}. New State : {1}", new object[]
                    {
                        this.OutputRelayId,
                        value
                    });
                    // The engine is written before the mode check, so the State read on the
                    // active-state comparison already returns the new value.
                    this.orEngine.State = value;
                    // Bistable relays keep the value as their BistableState. Any other mode calls
                    // TriggerMonostableTimer only when the new state equals the engine's
                    // ActiveState.
                    if (this.RelayMode == OutputRelayMode.BISTABLE)
                    {
                        this.orEngine.BistableState = value;
                    }
                    else if (this.State.Equals(this.orEngine.ActiveState))
                    {
                        this.TriggerMonostableTimer();
                    }
                    base.ApplyContext("State");
                }
            }
        }

        [Property(ComponentAttributeName = "#.onvifstate", PossibleValues = "active,inactive", IsPublic = false, ReadAccess = 4, HttpServiceName = "io", ServiceName = "IOManager", IsCodeDefined = true, IsExportable = false)]
        public virtual OnVifOutputRelayState OnVifState
        {
            get
            {
                // Only CLOSED maps to INACTIVE; every other relay state reads as ACTIVE.
                if (OutputRelayState.CLOSED.Equals(this.State))
                {
                    return OnVifOutputRelayState.INACTIVE;
                }
                return OnVifOutputRelayState.ACTIVE;
            }
            set
            {
                if (value == OnVifOutputRelayState.ACTIVE)
                {
                    // The engine's ConvertState decides which relay state 1 (active) and 0
                    // (inactive) stand for.
                    this.State = this.orEngine.ConvertState(1);
                }
                else
                {
                    this.State = this.orEngine.ConvertState(0);
                }
                // This call runs even when the State setter found no change and returned early.
                // When the state did change, "State" is applied twice.
                base.ApplyContext("State");
            }
        }

        [Property(ComponentAttributeName = "#.defaultstate", PossibleValues = "closed,open", IsPublic = false, ReadAccess = 4, HttpServiceName = "io", ServiceName = "IOManager", IsCodeDefined = true)]
        public virtual OutputRelayState DefaultState
        {
            get
            {
                return this.orEngine.DefaultState;
            }
            // Writes the engine value first, then applies "DefaultState".
            set
            {
                this.orEngine.DefaultState = value;
                base.ApplyContext("DefaultState");
            }
        }

        [Property(ComponentAttributeName = "#.relaymode", PossibleValues = "bistable,monostable", IsPublic = false, ReadAccess = 4, HttpServiceName = "io", ServiceName = "IOManager", IsCodeDefined = true)]
        public virtual OutputRelayMode RelayMode
        {
            get
            {
                return this.orEngine.RelayMode;
            }
            // The mode set here decides which branch the State setter takes on later changes.
            set
            {
                this.orEngine.RelayMode = value;
                base.ApplyContext("RelayMode");
            }
        }

        /// <summary>
        /// Reads the same engine state as State, but is not virtual, so an override of State does
        /// not change what this returns.
        /// </summary>
        [Property(ComponentAttributeName = "#.outputstate", IsPublic = false, ReadAccess = 4, HttpServiceName = "io", ServiceName = "IOManager", IsCodeDefined = true)]
        public OutputRelayState OutputState
        {
            get
            {
                return this.orEngine.State;
            }
        }

        /// <summary>
        /// The attribute declares a range of 1 to 120; the setter passes the value to the engine as
        /// given.
        /// </summary>
        [Property(ComponentAttributeName = "#.pulseduration", MinValue = 1, MaxValue = 120, IsPublic = false, ReadAccess = 4, HttpServiceName = "io", ServiceName = "IOManager", IsCodeDefined = true)]
        public int PulseDuration
        {
            get
            {
                return this.orEngine.PulseDuration;
            }
            set
            {
                this.orEngine.PulseDuration = value;
                base.ApplyContext("PulseDuration");
            }
        }

        [Property(ComponentAttributeName = "#.type", IsPublic = false, ReadAccess = 4, HttpServiceName = "io", ServiceName = "IOManager", IsCodeDefined = true)]
        public IOType IOType
        {
            get
            {
                return IOType.Output;
            }
        }

        public int CpuId
        {
            get
            {
                return 0;
            }
        }

        public int InternalId
        {
            get
            {
                return 0;
            }
        }

        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            // Keeps s_Id one above the largest id reported. For example, a call with 9 while s_Id
            // is 3 sets it to 10.
            if (NewMaxUniqId >= OutputRelay.s_Id)
            {
                OutputRelay.s_Id = NewMaxUniqId + 1;
            }
        }

        public override string ToString()
        {
            return this.OutputRelayId;
        }

        private void TriggerMonostableTimer()
        {
        }

        private void MonostableTimerExpiredTimerHandler(object context, TimerManager.TimerEventArgs args)
        {
        }

        /// <summary>
        /// Marks the relay as neither persistent nor reference data, owned by the ports component,
        /// and inserts it under UniqueId.
        /// </summary>
        private void RegisterDataObject()
        {
            base.IsPersistent = false;
            base.IsReferenceData = false;
            base.Owner = PortsManager.ComponentName;
            base.OwnershipPriority = PortsManager.OwnershipPriorityHigh;
            // This assignment comes last, so Medium is the priority that remains.
            base.OwnershipPriority = PortsManager.OwnershipPriorityMedium;
            PortsManagerImpl.Instance.Insert(base.UniqueId, this);
        }

        /// <summary>
        /// Shared by all OutputRelay instances; UpdateMaxUniqueId only ever raises it.
        /// </summary>
        private static int s_Id = 1;

        /// <summary>
        /// Every property except IOType, CpuId and InternalId reads or writes through this engine.
        /// </summary>
        private OutputRelayEngine orEngine;
    }
}
