/*
 * Models one input pin as a data object kept in the ports manager under its UniqueId. Its state is
 * read from an InputPinEngine, and its external id comes from the manager. Setting a different
 * state logs the change and, when the base is not in file reading mode, calls ApplyContextIfEmpty.
 * Triggering type and IO type are fixed values. The static GetCpuAndCpuInputNo turns a board-wide
 * input index into a CPU and that CPU's own input number by counting inputs across the board's
 * CPUs.
 */
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.IO;
using Ion.Services.Ports.Data;
using System.Collections.Generic;

namespace Ion.Services.Ports.Data
{
    public class InputPin : DataObject, IInputPin, IDatabase
    {
        /// <summary>
        /// The constructors differ only in how the base sets the UniqueId; each one registers the
        /// pin.
        /// </summary>
        public InputPin(int id) : base(id)
        {
            this.RegisterDataObject();
        }

        public InputPin(InputPinConfiguration ipConfiguration) : base(ipConfiguration.UniqueId)
        {
            this.RegisterDataObject();
        }

        public InputPin(int localBoardInput, InputPinConfiguration defaultCfg) : base()
        {
            this.RegisterDataObject();
        }

        /// <summary>
        /// Marks the pin as neither persistent nor reference data, owned by the ports component,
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

        public string InputPinId
        {
            get
            {
                return PortsManagerImpl.Instance.GetExternInputPinId(this.InternalId);
            }
        }

        [Property(ComponentAttributeName = "#.state", PossibleValues = "on,off", ReadOnly = true, IsPublic = true, ReadAccess = 4, HttpServiceName = "io", ServiceName = "InputPinManager", IsCodeDefined = true, IsExportable = false)]
        public string State
        {
            get
            {
                return this.inputPinEngine.State;
            }
            set
            {
                // The value is compared with the engine's current state, so assigning the same
                // state neither logs nor applies.
                if (this.State != value)
                {
                    Trace.Info("State changed on Input {0}. New State : {1}", new object[]
                    {
                        this.InputPinId,
                        value
                    });
                    // While the base is reading from a file, the apply step is skipped.
                    if (!base.FileReadingMode)
                    {
                        base.ApplyContextIfEmpty();
                    }
                }
            }
        }

        [Property(ComponentAttributeName = "#.triggeringtype", PossibleValues = "high", IsPublic = false, ReadAccess = 4, HttpServiceName = "io", ServiceName = "InputPinManager", IsCodeDefined = true, IsExportable = false)]
        public InputPinTriggeringType TriggeringType
        {
            get
            {
                return InputPinTriggeringType.TRIGGERING_TYPE_HIGH;
            }
        }

        public bool InternalEmulation
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Always Input, published read-only as "#.type".
        /// </summary>
        [Property(ComponentAttributeName = "#.type", PossibleValues = "input", ReadOnly = true, IsPublic = false, ReadAccess = 4, HttpServiceName = "io", ServiceName = "InputPinManager", IsCodeDefined = true, IsExportable = false)]
        public IOType IOType
        {
            get
            {
                return IOType.Input;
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
            // Keeps s_Id one above the largest id reported. For example, a call with 4 while s_Id
            // is 2 sets it to 5.
            if (NewMaxUniqId >= InputPin.s_Id)
            {
                InputPin.s_Id = NewMaxUniqId + 1;
            }
        }

        public override string ToString()
        {
            return this.InputPinId;
        }

        /// <summary>
        /// Walks the CPUs in order with one running counter across all of their inputs. For
        /// example, if CPU A has 2 inputs and CPU B has 3, BoardInput 3 passes counts 0 and 1 on A
        /// and 2 on B, then matches B's second input at count 3.
        /// </summary>
        public static bool GetCpuAndCpuInputNo(BoardInfoBoard Board, uint BoardInput, out BoardInfoCpu Cpu, out uint CpuInput)
        {
            List<BoardInfoCpu> cpus = Board.Cpus;
            uint num = 0u;
            Cpu = null;
            // Both out values are set before the loop, so a false return leaves Cpu null and
            // CpuInput 0.
            CpuInput = 0u;
            foreach (BoardInfoCpu current in cpus)
            {
                global::System.Collections.Generic.List<BoardInfoInput>.Enumerator enumerator2 = current.Inputs.GetEnumerator();
                try
                {
                    while (enumerator2.MoveNext())
                    {
                        BoardInfoInput current2 = enumerator2.Current;
                        if (num == BoardInput)
                        {
                            Cpu = current;
                            // The input's Number goes through a nullable cast with 0 as the
                            // fallback.
                            CpuInput = (uint?)current2.Number ?? 0u;
                            return true;
                        }
                        num += 1u;
                    }
                }
                finally
                {
                    enumerator2.Dispose();
                }
            }
            // This is reached when BoardInput is at least the total number of inputs on the board,
            // including a board with no CPUs.
            return false;
        }

        /// <summary>
        /// Shared by all InputPin instances; UpdateMaxUniqueId only ever raises it.
        /// </summary>
        private static int s_Id = 1;

        private InputPinEngine inputPinEngine;
    }
}
