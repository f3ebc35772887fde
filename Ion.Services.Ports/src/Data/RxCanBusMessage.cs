/*
 * CAN message as received: a queue id and a filter id held in one VariantList entry, read before
 * the base CanBusMessage fields.
 */
namespace Ion.Services.Ports.Data{
	using System;
	using Ion.Framework.Helpers;
	using Ion.Services.Ports.Common;
	
	public class RxCanBusMessage:CanBusMessage, ICanBusRxMessage{

		public RxCanBusMessage(int DataSize):base(DataSize){
			
		}

		#region Public Properties
		public int FilterId{
			get;
			set;
		}

		public int QueueId{
			get;
			set;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// QueueId comes from the entry's Int32 and FilterId from its Identifier; any exception is
		/// printed and returns false, with Offset possibly already advanced.
		/// </summary>
		public override bool Parse(VariantList SerializeData, ref int Offset){
			bool rtrn = true;
			try{
				Variant id = SerializeData[Offset];
				this.QueueId = id.Int32;
				this.FilterId = (int)id.Identifier;
				Offset++;
				rtrn = base.Parse(SerializeData, ref Offset);
			}catch(Exception e){
				Console.WriteLine(e.ToString());
				rtrn = false;
			}
			return rtrn;
		}

		public override void Serialize(ref VariantList DataOut){
			// FilterId is cast to uint, so a negative id wraps.
			DataOut.Insert(this.QueueId, (uint)this.FilterId);
			base.Serialize(ref DataOut);
		}
		#endregion
	}
}
