using Ion.Framework;
using Ion.Services.Ports.Data;

namespace Ion.Services.Ports.Pwm
{
	public partial class PwmOutput : DataObject, IDatabase
	{




		/// <summary>
		/// Invoked when an instance is created that has existence on the data base, like the case when it is loaded.
		/// </summary>
		public PwmOutput(int id)
		{

		}

		/// <summary>
		/// Invoked when a new instance is created from a configuration table.
		/// </summary>
		public PwmOutput(PwmOutputConfiguration pwmConfiguration)
		{

		}


		/// <summary>
		/// Invoked when an instance is created from a registry configuration.
		/// </summary>
		public PwmOutput(int internalId, int boardInput, PwmOutputConfiguration defaultPwm)
		{


		}

		/// <summary>
		/// Read-only auto properties can only be assigned in a constructor, so all three
		/// constructors are the only places these values can be set.
		/// </summary>
		public string BoardInput { get; }
		public int CpuId { get; }
		public int InternalId { get; }

		#region Public Properties

		#region Settable

		/// <summary>
		///     If the component is enabled or disabled
		/// </summary>
		[Property(ComponentAttributeName = "#.enabled", ServiceName = "PwmManager", HttpServiceName = "io", ReadAccess = AccessLevel.Operator, IsPublic = true, IsCodeDefined = true)]
		public override bool Enabled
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
		/// Frequency is published with a range of 1 to 100000 Hz, so zero is outside the advertised
		/// range and cannot express "off"; use Enabled for that.
		/// </summary>
		[Property(ComponentAttributeName = "#.frequency", ServiceName = "PwmManager", HttpServiceName = "io", ReadAccess = AccessLevel.Operator, IsPublic = true, IsCodeDefined = true, MinValue = 1, MaxValue = 100000, MeasuringUnit = "Hz")]
		public uint Frequency
		{
get
			{
				return 0;
			}
set
			{
}
		}

		/// <summary>
		/// Duty is in parts per ten thousand (‱), from 0 to 10000. For example, 2500 is a 25% duty
		/// cycle and 10000 is fully on.
		/// </summary>
		[Property(ComponentAttributeName = "#.duty", ServiceName = "PwmManager", HttpServiceName = "io", ReadAccess = AccessLevel.Operator, IsPublic = true, IsCodeDefined = true, MinValue = 0, MaxValue = 10000, MeasuringUnit = "‱")]
		public uint Duty
		{
get
			{
				return 0;
			}
set
			{
}
		}

		#endregion Settable
		#endregion Public Properties

		#region Public Static Methods

		/// <summary>
		/// Static, so the value it adjusts is shared by every PwmOutput rather than held per
		/// instance.
		/// </summary>
		public static void UpdateMaxUniqueId(int NewMaxUniqId)
		{

		}
		#endregion Public Static Methods

		#region Public Methods
		/// <summary>
		/// Overridden from object, so anything that formats a PwmOutput as text goes through this.
		/// </summary>
		public override string ToString()
		{
return null;
		}
		#endregion Public Methods

		#region Private/Helper Methods

		private void RegisterDataObject()
		{

		}
		#endregion Private/Helper Methods

		#region Fields
		/// <summary>
		/// The static constructor runs once, before the first PwmOutput is created or any static
		/// member is used, so s_Id starts at 1 for every instance.
		/// </summary>
		static PwmOutput()
		{
			s_Id = 1;
		}
		#endregion Fields

		
	}
}
