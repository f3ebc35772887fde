/*
 * Exposes one I2C bus of a board CPU as a registered data object and passes its register reads and
 * writes to a native library. Each constructor copies the bus description from an I2cBusInfo
 * (native handle, board, CPU, bus index, reserved slaves, frequency) and sets up a configuration.
 * Initialize then registers the BusFrequency and BusReservedSlaves properties with the service
 * manager. To write, the public overloads pack register values into a MemoryStream, and
 * DoWriteRegister wraps the request in a VariantList, serializes it to unmanaged memory, calls the
 * native write and releases the buffer. Reads follow the same path in reverse, and both directions
 * refuse a reserved slave before any native call is made.
 */
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Ports.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ion.Services.Core.Common;

namespace Ion.Services.Ports.Data
{
    public class I2cBus : Framework.Service.DataObject, II2cBus, IDatabase
    {
        /// <summary>
        /// Native instance handle taken unchanged from busInfo and passed as the first argument to
        /// every native read and write.
        /// </summary>
        IntPtr p_Inst;

        readonly byte m_BusInternalIndex;
        readonly BoardInfoBoard m_BoardId;
        readonly BoardInfoCpu m_CpuId;

        /// <summary>
        /// The list is the same object as busInfo.ReservedSlaves, not a copy, so AddReservedSlave
        /// and RemoveReservedSlave also change what the I2cBusInfo holds.
        /// </summary>
        List<byte> m_ListOfReservedSlaves;
        uint m_Frequency;

        /// <summary>
        /// Builds a new configuration keyed by uniqueId and fills BoardId, CpuId and
        /// BusInternalIndex from busInfo before registering.
        /// </summary>
        public I2cBus(I2cBusInfo busInfo, int uniqueId, I2cBusConfiguration busConfiguration)
        {
            p_Inst = busInfo.p_Unmanaged;
            m_BoardId = busInfo.BoardId;
            m_CpuId = busInfo.CpuId;

            m_BusInternalIndex = busInfo.BusInternalIndex;
            m_ListOfReservedSlaves = busInfo.ReservedSlaves;
            m_Frequency = busInfo.BusFrequency;
            m_Configuration = Ion.Framework.Service.Configuration.CreateNew(uniqueId.ToString(), "I2cBus", typeof(I2cBusConfiguration)) as I2cBusConfiguration;

            m_Configuration["BoardId"] = (int)busInfo.BoardId;
            m_Configuration["CpuId"] = (int)busInfo.CpuId;
            m_Configuration["BusInternalIndex"] = busInfo.BusInternalIndex;

            Initialize();
        }

        /// <summary>
        /// Adopts the supplied configuration as is. If its UniqueId converts to a negative number,
        /// it logs and returns before Initialize, so the bus is never registered and
        /// DataConfiguration and ComponentName stay unset.
        /// </summary>
        public I2cBus(I2cBusInfo busInfo, I2cBusConfiguration busConfiguration)
        {
            p_Inst = busInfo.p_Unmanaged;
            m_BusInternalIndex = busInfo.BusInternalIndex;
            m_BoardId = busInfo.BoardId;
            m_CpuId = busInfo.CpuId;

            m_ListOfReservedSlaves = busInfo.ReservedSlaves;
            m_Frequency = busInfo.BusFrequency;
            m_Configuration = busConfiguration;

            if (Convert.ToInt32(busConfiguration.UniqueId) < 0)
            {
                m_Logger.Log(TraceModule.IO, TraceLevel.ERROR, "I2cBus(): Provided Configuration does not have a valid UniqueId");
                return;
            }

            Initialize();
        }

        /// <summary>
        /// ComponentName is built from ToString, which reads BusId, so m_BusInternalIndex and
        /// m_BoardId must already be assigned; both constructors do this first.
        /// </summary>
        private void Initialize()
        {
            DataConfiguration = m_Configuration;
            ComponentName = "i2cbusmanager." + this.ToString();
            IncludeBoardId = true;

            AddPropertyRegInfo("BusFrequency");
            AddPropertyRegInfo("BusReservedSlaves");

            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        public override string ToString()
        {
            // For example, internal index 0 on board 2 gives "i2cbus_1:2".
            return "i2cbus_" + this.BusId;
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.busfrequency", MeasuringUnit = "Hz", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = WebServiceName.IO, ServiceName = "I2cBusManager", ReadOnly = true)]
        public uint BusFrequency { get => m_Frequency; }

        [Ion.Framework.Property(ComponentAttributeName = "#.reservedslaves", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = WebServiceName.IO, ServiceName = "I2cBusManager", ReadOnly = true)]
        public String BusReservedSlaves
        {
            get
            {
                // Each address is written as two uppercase hex digits and the results are joined
                // with commas, so [0x50, 0x1A] gives "0x50,0x1A" and an empty list gives an empty
                // string.
                return String.Join(",", m_ListOfReservedSlaves.ToArray().Select(s => "0x" + s.ToString("X2")));
            }
        }

        /// <summary>
        /// Duplicates are allowed, and Remove deletes only the first match, so an address added
        /// twice stays reserved after one removal.
        /// </summary>
        public void AddReservedSlave(byte addr)
        {
            m_ListOfReservedSlaves.Add(addr);
        }

        public void RemoveReservedSlave(byte addr)
        {
            m_ListOfReservedSlaves.Remove(addr);
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public bool Apply(List<string> ElementsToApply)
        {
            return true;
        }

        public string BusId
        {
            get
            {
                // The bus number is 1-based while the board number is the raw enum value.
                return Convert.ToString(m_BusInternalIndex + 1) + ":" + Convert.ToString((int)m_BoardId);
            }
        }

        public IonResult WriteRegister(byte slaveAdd, byte registerAddress, List<byte> registerData)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    registerData.ForEach(e => { writer.Write(e); });
                    // The count is cast to byte, so 256 entries are sent as a count of 0 while the
                    // stream still holds all 256 bytes.
                    return DoWriteRegister<byte>(slaveAdd, registerAddress, (byte)registerData.Count, ms);
                }
            }
        }

        public IonResult WriteRegister(byte slaveAdd, byte registerAddress, List<UInt16> registerData)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    registerData.ForEach(e => { writer.Write(e); });
                    // BinaryWriter stores each UInt16 as two little-endian bytes, so the stream
                    // holds twice as many bytes as the register count passed along.
                    return DoWriteRegister<UInt16>(slaveAdd, registerAddress, (byte)registerData.Count, ms);
                }
            }
        }

        /// <summary>
        /// T only selects the register width flag; the payload is already encoded in registerData.
        /// </summary>
        private IonResult DoWriteRegister<T>(byte slaveAdd, byte registerAddress, byte registerCount, MemoryStream registerData)
        {
            // A reserved slave is refused with ERROR_PROPERTY_ADDRESSING, whereas the read path
            // returns ERROR_PROPERTY_ACCESS for the same case.
            if (m_ListOfReservedSlaves.Contains(slaveAdd))
            {
                m_Logger.Log(TraceModule.IO, TraceLevel.TRACE, "{0}: Slave {1} is not allowed.  Transaction refused.", ToString(), slaveAdd);
                return IonResult.ERROR_PROPERTY_ADDRESSING;
            }

            VariantList vList = new VariantList();
            IntPtr p_Datas = IntPtr.Zero;

            // The fields go in a fixed order (slave, register, count, width flag, payload); the
            // read path builds its first four fields the same way.
            vList.Insert(slaveAdd, (uint)0);
            vList.Insert((byte)registerAddress, (uint)0);
            vList.Insert((byte)registerCount, (uint)0); // nb of register
            vList.Insert(typeof(T) == typeof(UInt16), (uint)0); // register addressing 1: 16bits 0: 8bits
            // GetBuffer returns the stream's backing array, which can be longer than the data
            // written, so Length is passed to bound the payload.
            vList.Insert(registerData.GetBuffer(), (uint)registerData.Length, (uint)0);

            vList.SerializeToUnmanaged(out p_Datas);
            IonResult ret = I2cBusWrapper.LibWrap.I2cBusWriteRegister(p_Inst, m_BoardId, m_CpuId, m_BusInternalIndex, p_Datas);
            // The serialized request is released right after the native call, whatever result it
            // returned.
            I2cBusWrapper.LibWrap.VariantListReleaseStream(p_Datas);
            p_Datas = IntPtr.Zero;

            return ret;
        }

        /// <summary>
        /// On success DoReadRegister replaces ms through the ref parameter with a stream over the
        /// returned bytes. On any other result, registerData stays an empty list.
        /// </summary>
        public IonResult ReadRegister(byte slaveAdd, byte registerAddress, byte registerCount, out List<byte> registerData)
        {
            registerData = new List<byte>();
            MemoryStream ms = new MemoryStream();

            IonResult ret = DoReadRegister<byte>(slaveAdd, registerAddress, registerCount, ref ms);

            if (ret == IonResult.OK)
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    // Exactly registerCount bytes are read. A reply shorter than that makes
                    // ReadByte throw EndOfStreamException.
                    registerData = Enumerable.Range(0, registerCount).Select(n => reader.ReadByte()).ToList<byte>();
                }
            }

            ms.Dispose();
            return ret;
        }

        public IonResult ReadRegister(byte slaveAdd, byte registerAddress, byte registerCount, out List<UInt16> registerData)
        {
            registerData = new List<UInt16>();
            MemoryStream ms = new MemoryStream();

            IonResult ret = DoReadRegister<UInt16>(slaveAdd, registerAddress, registerCount, ref ms);

            if (ret == IonResult.OK)
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    // ReadInt16 reads little-endian and the cast keeps the bits, so the bytes
                    // 0x34, 0x12 become 0x1234.
                    registerData = Enumerable.Range(0, registerCount).Select(n => (UInt16)reader.ReadInt16()).ToList<UInt16>();
                }
            }

            ms.Dispose();
            return ret;
        }

        private IonResult DoReadRegister<T>(byte slaveAdd, byte registerAddress, byte registerCount, ref MemoryStream registerData)
        {
            IonResult ret = IonResult.ERROR;

            if (m_ListOfReservedSlaves.Contains(slaveAdd))
            {
                m_Logger.Log(TraceModule.IO, TraceLevel.TRACE, "{0}: Slave {1} is not allowed.  Transaction refused.", ToString(), slaveAdd);
                return IonResult.ERROR_PROPERTY_ACCESS;
            }

            VariantList datas = new VariantList();
            IntPtr p_DatasIn = IntPtr.Zero;
            IntPtr p_DatasOut = IntPtr.Zero;

            datas.Insert(slaveAdd, (uint)0);
            datas.Insert(registerAddress, (uint)0);
            datas.Insert(registerCount, (uint)0); // number of registers to read
            datas.Insert(typeof(T) == typeof(UInt16), (uint)0);  // register addressing 1: 16bits 0: 8bits
            datas.SerializeToUnmanaged(out p_DatasIn);

            // On return, p_DatasOut points to the reply the native library serialized.
            ret = I2cBusWrapper.LibWrap.I2cBusReadRegister(p_Inst, m_BoardId, m_CpuId, m_BusInternalIndex, p_DatasIn, ref p_DatasOut);
            I2cBusWrapper.LibWrap.VariantListReleaseStream(p_DatasIn);
            p_DatasIn = IntPtr.Zero;

            if (ret == IonResult.OK)
            {
                datas = new VariantList();
                // The reply is copied into a managed VariantList before its unmanaged buffer is
                // released.
                datas.DeserializeFromUnmanaged(p_DatasOut);
                I2cBusWrapper.LibWrap.VariantListReleaseStream(p_DatasOut);
                p_DatasOut = IntPtr.Zero;

                // Exactly one element is expected, and its raw bytes become the result stream. Any
                // other count turns a native OK into ERROR and leaves registerData as the caller
                // passed it.
                if (datas.Count == 1)
                {
                    registerData = new MemoryStream(datas[0].Data);
                }
                else
                {
                    ret = IonResult.ERROR;
                }
            }

            return ret;
        }

        // A helper class used to wrap the required data to create an I2cBus Object
        public class I2cBusInfo
        {
            /// <summary>
            /// Stores the values as given; rsvSlaves is kept by reference and later shared with the
            /// I2cBus built from it.
            /// </summary>
            public I2cBusInfo(IntPtr p_Inst, byte busIdx, BoardInfoBoard boardId, BoardInfoCpu cpuId, List<byte> rsvSlaves, uint freq)
            {
                p_Unmanaged = p_Inst;
                BusInternalIndex = busIdx;
                BoardId = boardId;
                CpuId = cpuId;
                ReservedSlaves = rsvSlaves;
                BusFrequency = freq;
            }

            public IntPtr p_Unmanaged { get; }
            public byte BusInternalIndex { get; }
            public BoardInfoBoard BoardId { get; }
            public BoardInfoCpu CpuId { get; }
            public List<byte> ReservedSlaves { get; }
            public uint BusFrequency { get; }
        }
    }
}
