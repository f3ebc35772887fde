using Lextm.SharpSnmpLib;
using Lextm.SharpSnmpLib.Pipeline;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Data.Interface;


namespace Ion.Services.Core
{
	/// <summary>
	/// Base class for all object access
	/// contains functionality for get/set of the attribute
	/// </summary>
	public class SnmpScalarObject : ScalarObject
	{
		public override bool IsWritable()
		{
			// Every scalar is reported writable, so SNMP set requests are accepted for processing.
			return true;
		}

		// Note: this does not have to be a ReadWrite property - seemingly only one  
		// 'accessor type' is used/needed - although only tested ReadWrite so far.
		public override ISnmpData Data
		{
			// A null ISnmpData reaches the SharpSnmpLib pipeline as the object's value.
			get { return null; }
			set { }
		}

		private PropertyDescription GetPropertyDescription(IService service, string name, string alternateName)
		{
			// No description is found for any name or alternate name.
			PropertyDescription p = null;
			return p;
		}

		#region Private Members

		private bool IsValidInput(string s)
		{
			// Every input string passes, null and empty included.
			return true;
		}

		private bool IsValidValue(string s)
		{
			return true;
		}

		/// <summary>
		/// Service references are shared by every scalar object and start out null.
		/// </summary>
		static private SnmpAgentService ms_SnmpAgentService = null;

		static private SystemService ms_SystemService = null;
		static private VideoInputManagerService ms_VideoInputManagerService = null;
		static private VideoOutputManagerService ms_VideoOutputManagerService = null;
		static private PtzMgrService ms_PtzMgrService = null;
		static private InputPinManagerService ms_InputPinManagerService = null;
		static private OutputPinManagerService ms_OutputPinManagerService = null;
		static private DisplayOutputManagerService ms_DisplayOutputManagerService = null;

		/// <summary>
		/// Resolved once, when the type is first initialised.
		/// </summary>
		static private ServiceManager ms_ServiceManager = ServiceManager.GetInstance();
		/// <summary>
		/// Public and mutable, shared by every instance with no locking.
		/// </summary>
		public static int ms_SetId = 0;
		/// <summary>
		/// Covers every board and CPU, sized by BoardMax and CpuMax.
		/// </summary>
		public static BoardInfoBoardCpuInfo ms_AllCpus = new BoardInfoBoardCpuInfo(BoardInfoBoard.BoardMax, BoardInfoCpu.CpuMax);
		public static ObjectIdentifier c_ObjectId = new ObjectIdentifier("1.3.4.19.16.25.1");
		/// <summary>
		/// One shared SNMP Null instance for every use.
		/// </summary>
		public static Null ms_Null = new Null();

		#endregion
	}
}
