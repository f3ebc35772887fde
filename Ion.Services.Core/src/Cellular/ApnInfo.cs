/*
 * Represents one stored cellular APN entry that belongs to a carrier, and exposes its fields as
 * registered, validated attributes. An entry is either wrapped around an existing
 * CellularApnConfiguration or created from an IApnInfo value such as AddApnInfo. On the create
 * path those values are written into a fresh configuration inside a transaction. Both constructors
 * set the configuration and carrier before registering attributes with the service manager. Mcc
 * and Mnc are read through the owning CellCarrierInfo rather than stored per APN.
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
	/// Plain value holder implementing IApnInfo, used to hand a set of APN fields to the create and
	/// update paths without a backing configuration.
	/// </summary>
	internal class AddApnInfo : IApnInfo
	{
		public string Apn { get; set; }

		public string Name { get; set; }

		public string Password { get; set; }

		public ushort Port { get; set; }

		public string Proxy { get; set; }

		public string Username { get; set; }

		public int Mcc { get; set; }

		public string Mnc { get; set; }
	}

	public class CellApnInfo : DataObject, IApnInfo
	{
		/// <summary>
		/// Numeric APN id and the second number in the data object name, e.g. carrier 3 with id 7
		/// gives "cellcarrier_3.apn_7".
		/// </summary>
		int m_Instance;
		/// <summary>
		/// Owning carrier; supplies Mcc, Mnc and, for new entries, the CarrierId written into the
		/// configuration.
		/// </summary>
		CellCarrierInfo m_Carrier;

		// create existing
		public CellApnInfo(CellularApnConfiguration cfg, CellCarrierInfo carrier)
			: base(string.Format("cellcarrier_{0}.apn_{1}", System.Convert.ToInt32(cfg["CarrierId"]), System.Convert.ToInt32(cfg.UniqueId)), false)
		{
			m_Configuration = cfg;
			m_Carrier = carrier;
			// UniqueId must be an integer string; int.Parse throws on anything else, so a
			// malformed stored id fails construction.
			m_Instance = System.Convert.ToInt32(int.Parse(cfg.UniqueId));
			RegisterDataObject();
		}

		// create new
		public CellApnInfo(int apnId, CellCarrierInfo carrier, IApnInfo addInfo)
			: base(string.Format("cellcarrier_{0}.apn_{1}", carrier.Instance, apnId), false)
		{
			m_Carrier = carrier;
			m_Instance = apnId;

			// create new apn config
			m_Configuration = Configuration.CreateNew(apnId.ToString(), "CellularApn", typeof(CellularApnConfiguration));
			// The configuration must exist before UpdateConfig writes to it, and isNew=true also
			// stores Name and CarrierId.
			UpdateConfig(addInfo, true);
			RegisterDataObject();
		}

		/// <summary>
		/// Registers the six editable fields as attributes; Mcc, Mnc and CarrierId are not
		/// registered here.
		/// </summary>
		void RegisterDataObject()
		{
			AddPropertyRegInfo("Name");
			AddPropertyRegInfo("Apn");
			AddPropertyRegInfo("Username");
			AddPropertyRegInfo("Password");
			AddPropertyRegInfo("Proxy");
			AddPropertyRegInfo("Port");

			ServiceManager.GetInstance().RegisterComponentAttributes(this);
		}

		public int Instance
		{
			get
			{
				return m_Instance;
			}
		}

		/// <summary>
		/// Update path: rewrites Apn, credentials, proxy and port but keeps the existing Name and
		/// CarrierId.
		/// </summary>
		internal void Update(IApnInfo addInfo)
		{
			UpdateConfig(addInfo, false);
		}

		private void UpdateConfig(IApnInfo addInfo, bool isNew)
		{
			// All writes and the Persist call share one ambient transaction; if anything throws
			// before Complete, disposing the scope rolls it back.
			using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
			{
				m_Configuration["Apn"] = addInfo.Apn;
				// Null Username, Password and Proxy are stored as empty strings, while Apn and
				// Name are stored exactly as given.
				m_Configuration["Username"] = addInfo.Username ?? string.Empty;

				m_Configuration["Password"] = addInfo.Password ?? string.Empty;
				// The password field is flagged for encryption only once; later updates find it
				// already flagged and skip this step.
				if (!m_Configuration.IsEncrypted("Password"))
				{
					m_Configuration.SetEncrypted("Password");
				}

				m_Configuration["Proxy"] = addInfo.Proxy ?? string.Empty;
				m_Configuration["Port"] = addInfo.Port;

				if (isNew)
				{
					m_Configuration["Name"] = addInfo.Name;
					m_Configuration["CarrierId"] = m_Carrier.Instance;
				}

				m_Configuration.Persist();

				scope.Complete();
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.name", MaxSize = 64, ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = true)]
		public string Name
		{
			get
			{
				return (string)m_Configuration["Name"];
			}
			set
			{
				// The value is validated against this attribute's rules before it is stored;
				// setters only change the configuration object and do not call Persist, unlike
				// UpdateConfig.
				AttributeValidation.Validate(this, ToString() + ".name", value);
				m_Configuration["Name"] = value;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.apn", MaxSize = 64, ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = true)]
		public string Apn
		{
			get
			{
				return (string)m_Configuration["Apn"];
			}
			set
			{
				AttributeValidation.Validate(this, ToString() + ".apn", value);
				m_Configuration["Apn"] = value;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.username", MaxSize = 64, ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = true)]
		public string Username
		{
			get
			{
				return (string)m_Configuration["Username"];
			}
			set
			{
				AttributeValidation.Validate(this, ToString() + ".username", value);
				m_Configuration["Username"] = value;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.password", MaxSize = 512, IsPassword = true, ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = true)]
		public string Password
		{
			get
			{
				return (string)m_Configuration["Password"];
			}
			set
			{
				AttributeValidation.Validate(this, ToString() + ".password", value);
				m_Configuration["Password"] = value;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.proxy", MaxSize = 128, ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = true)]
		public string Proxy
		{
			get
			{
				return (string)m_Configuration["Proxy"];
			}
			set
			{
				AttributeValidation.Validate(this, ToString() + ".proxy", value);
				m_Configuration["Proxy"] = value;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.port", MinValue = 0, MaxValue = 65535, ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = true)]
		public ushort Port
		{
			get
			{
				// Convert.ToUInt16 throws OverflowException if the stored value lies outside
				// 0..65535, the same range the attribute declares.
				return System.Convert.ToUInt16(m_Configuration["Port"]);
			}
			set
			{
				AttributeValidation.Validate(this, ToString() + ".port", value);
				m_Configuration["Port"] = value;
			}
		}

		public int Mcc
		{
			get
			{
				// Carrier values are read live, so a change to the carrier's Mcc or Mnc shows up
				// in all of its APNs.
				return m_Carrier.Mcc;
			}
		}

		public string Mnc
		{
			get
			{
				return m_Carrier.Mnc;
			}
		}

		public int CarrierId
		{
			get
			{
				// Read from the stored configuration rather than from m_Carrier.
				return System.Convert.ToInt32(m_Configuration["CarrierId"]);
			}
		}
	}
}
