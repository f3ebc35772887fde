/*
 * Represents one stored cellular carrier, with its name, MCC and MNC exposed as registered,
 * validated attributes. A carrier is either wrapped around an existing
 * CellularCarrierConfiguration or created with a new configuration that is filled and persisted in
 * one transaction. The four-argument constructor packs its values into AddCellCarrierInfo and
 * forwards to the create path. CellApnInfo reads Mcc and Mnc through this object.
 */
using System.Transactions;
using Ion.Services.Core.Data;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Core.Common;

namespace Ion.Services.Core.Cellular
{
	/// <summary>
	/// Value holder used to pass carrier fields into the create constructor.
	/// </summary>
	internal class AddCellCarrierInfo : ICarrierInfo
	{
		public string Name { get; set; }

		public int Mcc { get; set; }

		public string Mnc { get; set; }
	}

	public class CellCarrierInfo : DataObject, ICarrierInfo
	{
		int m_Instance;

		// create existing
		public CellCarrierInfo(CellularCarrierConfiguration cfg)
			: base(string.Format("cellcarrier_{0}", System.Convert.ToInt32(cfg.UniqueId)), false)
		{
			m_Configuration = cfg;
			// UniqueId is also the carrier id in the data object name, e.g. "5" gives
			// "cellcarrier_5".
			m_Instance = System.Convert.ToInt32(cfg.UniqueId);
			RegisterDataObject();
		}

		// create new
		public CellCarrierInfo(int carrierId, ICarrierInfo carrier)
			: base(string.Format("cellcarrier_{0}", carrierId), false)
		{
			m_Instance = carrierId;
			// Creation, the field writes and Persist form one transaction; an exception before
			// Complete rolls the new configuration back.
			using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
			{
				m_Configuration = Configuration.CreateNew(carrierId.ToString(), "CellularCarrier", typeof(CellularCarrierConfiguration));
				m_Configuration["Name"] = carrier.Name;
				m_Configuration["Mcc"] = carrier.Mcc;
				// The MNC is kept as a string under the key Mnc_str, so a value such as "01" keeps
				// its leading zero.
				m_Configuration["Mnc_str"] = carrier.Mnc;
				m_Configuration.Persist();
				scope.Complete();
			}
			// Registration comes after the configuration exists and has been persisted.
			RegisterDataObject();
		}

		public CellCarrierInfo(int carrierId, string name, int mcc, string mnc)
			: this(carrierId, new AddCellCarrierInfo() { Name = name, Mcc = mcc, Mnc = mnc })
		{
		}

		void RegisterDataObject()
		{
			AddPropertyRegInfo("Name");
			AddPropertyRegInfo("Mcc");
			AddPropertyRegInfo("Mnc");

			ServiceManager.GetInstance().RegisterComponentAttributes(this);
		}

		public int Instance
		{
			get
			{
				return m_Instance;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.name", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = true)]
		public string Name
		{
			get
			{
				return (string)m_Configuration["Name"];
			}
			set
			{
				AttributeValidation.Validate(this, ToString() + ".name", value);
				m_Configuration["Name"] = value;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.mcc", MinValue = 0, MaxValue = 999, ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = true)]
		public int Mcc
		{
			get
			{
				return System.Convert.ToInt32(m_Configuration["Mcc"]);
			}
			set
			{
				// MCC is validated against the 0..999 range before it is stored; like the other
				// setters this does not call Persist.
				AttributeValidation.Validate(this, ToString() + ".mcc", value);
				m_Configuration["Mcc"] = value;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.mnc", ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = true)]
		public string Mnc
		{
			get
			{
				return (string)m_Configuration["Mnc_str"];
			}
			set
			{
				AttributeValidation.Validate(this, ToString() + ".mnc", value);
				m_Configuration["Mnc_str"] = value;
			}
		}
	}
}
