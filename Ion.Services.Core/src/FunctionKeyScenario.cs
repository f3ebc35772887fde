/*
 * Base class for function key scenarios. A scenario keeps its identifier, a description of key
 * groups and delay range, and a Docked flag that subclasses read through m_Docked in CanHandle. By
 * default CanHandle declines and Run does nothing. The service accessors resolve their singleton
 * or registered service on first use and cache it, retrying on later calls while a lookup returns
 * null.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Extension;
using Ion.Framework.Factory;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Haptics;

namespace Ion.Services.Core
{
    public class FunctionKeyScenario : IFunctionKeyScenario
	{
		public virtual bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
		{
			return false;
		}

		public string Identifier
		{
			get
			{
				return m_Identifier; 
			}
		}

		/// <summary>
		/// Subclasses pass their attribute Identifier here and set m_Description in their own
		/// constructor.
		/// </summary>
		public FunctionKeyScenario(String identifier)
		{
			m_Identifier = identifier;
		}

		public virtual void Run(IList<FunctionKeyState> fkStates)
		{
			
		}
		
		public bool Docked
		{
			get { return m_Docked; }
			set { m_Docked = value; }
		}
		
		/// <summary>
		/// The setter lets the description be replaced from outside. CanHandle in the subclasses
		/// applies its own delay limits and does not read it.
		/// </summary>
		public virtual IFKScenarioDescription GetFKScenarioDescription
		{
			get
			{
				return m_Description;
			}
			set
			{
				m_Description = value;
			}
		}

		public ISystemService System
		{
			get
			{
				if(m_SystemService == null)
				{
					// The as cast gives null if the registered service has a different type, and
					// the getter then tries again on the next access.
					m_SystemService = ServiceManager.GetInstance().GetService("SystemService") as ISystemService;
				}
				
				return m_SystemService;
			}
		}

		public IBodyCamService BodyCam
		{
			get
			{
				if (m_BodyCamService == null)
				{
					m_BodyCamService = ServiceManager.GetInstance().GetService("BodyCamService") as IBodyCamService;
				}

				return m_BodyCamService;
			}
		}
		
		public IQrCodeConfiguration QrCodeConfigHelper {
			get
			{
				if(m_QrCodeHelper == null)
				{
					m_QrCodeHelper = QrCodeHelper.GetInstance();
				}
				
				return m_QrCodeHelper;
			}
		}

		public LedManager Led
		{
			get
			{
				if (m_LedManager == null)
				{
					m_LedManager = LedManager.GetInstance();
				}

				return m_LedManager;
			}
		}

		public HapticsManager Haptics
		{
			get
			{
				if (m_HapticsMgr == null)
				{
					m_HapticsMgr = HapticsManager.GetInstance();
				}

				return m_HapticsMgr;
			}
		}

		public BodyCamDisplayScreens Display
		{
			get
			{
				if (m_Display == null)
				{
					m_Display = BodyCamDisplayScreens.GetInstance();
				}

				return m_Display;
			}
		}

		public ServiceManager Service
		{
			get
			{
				if (m_ServiceManager == null)
				{
					m_ServiceManager = ServiceManager.GetInstance();
				}

				return m_ServiceManager;
			}
		}

		private ISystemService m_SystemService;

		private IBodyCamService m_BodyCamService;

		private QrCodeHelper m_QrCodeHelper;

		private LedManager m_LedManager;

		private HapticsManager m_HapticsMgr;

		private BodyCamDisplayScreens m_Display;

		private ServiceManager m_ServiceManager;

		private String m_Identifier;
		
		protected bool m_Docked;

		protected IFKScenarioDescription m_Description;
	}
	
	public class FKGroup
	{
		public List<int> KeyIds { get; }

		/// <summary>
		/// The list is stored by reference, not copied.
		/// </summary>
		public FKGroup(List<int> ids)
		{
			KeyIds = ids;
		}
	}
	
	public class FKScenarioDescription : IFKScenarioDescription
	{
		public List<FKGroup> KeyGroupIds { get; set; }
		public double MinDelay { get; set; }
		/// <summary>
		/// The minimum and maximum are stored as given; each subclass compares delays in
		/// milliseconds against its own limits.
		/// </summary>
		public double MaxDelay { get; set; }
	}
}
