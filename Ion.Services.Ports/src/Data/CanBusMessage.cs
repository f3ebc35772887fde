/*
 * Defines a CAN message that round-trips through a VariantList as two consecutive entries. The
 * first holds the 32-bit id with the extended flag in its Identifier; the second holds the payload
 * with the RTR flag in its Identifier. Parse reads them at Offset and advances Offset by two.
 * Serialize appends them in the same order.
 */
namespace Ion.Services.Ports.Data
{
    using Ion.Framework.Helpers;
    using Ion.Services.Ports.Common;
    using System;
    using System.Collections.Generic;

    [CLSCompliant(false)]
    public abstract class CanBusMessage : ICanBusMessage
    {
        private byte[] m_Data;

        public CanBusMessage(int DataSize)
        {
            // The buffer's length is fixed here, and a payload longer than it makes CopyTo throw,
            // so Parse returns false.
            this.m_Data = new byte[DataSize];
            this.MessageId = new CanMessageId();
        }

        public byte[] Data
        {
            get
            {
                return this.m_Data;
            }
        }

        public int DataSize { get; set; }

        public virtual bool Parse(VariantList SerializeData, ref int Offset)
        {
            bool parsed = true;
            try
            {
                Variant variant = SerializeData[Offset];
                this.MessageId.Id = variant.UInt32;
                // Any nonzero Identifier counts as extended, not only 1.
                this.MessageId.IsExtended = variant.Identifier != 0;
                Offset++;
                variant = SerializeData[Offset];
                this.DataSize = variant.Data.Length;
                variant.Data.CopyTo(this.Data, 0);
                this.Rtr = variant.Identifier != 0;
                Offset++;
            }
            catch (Exception exception)
            {
                // Offset is not rewound, so a failure on the payload entry leaves it one past the
                // id entry.
                Console.WriteLine(exception.ToString());
                parsed = false;
            }
            return parsed;
        }

        public virtual void Serialize(ref VariantList DataOut)
        {
            // Flags are written as 1 or 0, which Parse reads back as nonzero-is-true.
            DataOut.Insert(this.MessageId.Id, (uint) ((this.MessageId.IsExtended) ? 1 : 0));
            DataOut.Insert(this.Data, (uint) this.DataSize, (uint) ((this.Rtr) ? 1 : 0));
        }

        public CanMessageId MessageId { get; private set; }

        public bool Rtr { get; set; }
    }
}
