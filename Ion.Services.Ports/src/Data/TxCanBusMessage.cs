/*
 * Defines a transmit CAN message whose serialized form puts a queue id entry before the base
 * message's two entries. Parse reads the queue id, then hands off to the base, so a successful
 * parse advances Offset by three. Serialize writes in the same order, so both sides agree on the
 * layout.
 */
namespace Ion.Services.Ports.Data
{
    using Ion.Framework.Helpers;
    using Ion.Services.Ports.Common;
    using System;

    [CLSCompliant(false)]
    public class TxCanBusMessage : CanBusMessage, ICanBusTxMessage, ICanBusMessage
    {
        public TxCanBusMessage(int DataSize) : base(DataSize)
        {
        }

        public int QueueId { get; set; }

        public override bool Parse(VariantList SerializeData, ref int Offset)
        {
            bool parsed = true;
            try
            {
                Variant variant = SerializeData[Offset];
                this.QueueId = variant.Int32;
                Offset++;
                parsed = base.Parse(SerializeData, ref Offset);
            }
            catch
            {
                // Unlike the base Parse, this catch logs nothing and just reports failure.
                parsed = false;
            }
            return parsed;
        }

        public override void Serialize(ref VariantList DataOut)
        {
            // The queue id entry's identifier is written as 0; Parse never reads it.
            DataOut.Insert(this.QueueId, 0u);
            base.Serialize(ref DataOut);
        }
    }
}
