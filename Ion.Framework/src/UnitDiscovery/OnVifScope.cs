/*
 * Holds one ONVIF scope URI with its fixed and generic flags and returns the URI path-encoded. The
 * name subclass ignores the stored URI. It rebuilds its value on every read from the current
 * device name property, so a renamed device shows up without recreating the scope.
 */
using System;
using System.Web;
using Ion.Framework.Core;
using Ion.Framework.Http;
using Ion.Framework.Service;

namespace Ion.Framework.UnitDiscovery
{
	public class OnVifScope
	{
		private string m_Uri;
		private bool m_IsFixed = true; 
		private bool m_IsGeneric = true;

		public OnVifScope(string uri, bool isFixed, bool isGeneric)
		{
			m_Uri = uri;
			m_IsFixed = isFixed;
			m_IsGeneric = isGeneric;
		}

		public bool IsFixed
		{
			get { return m_IsFixed; }
			set { m_IsFixed = value; }
		}

		public bool IsGeneric
		{
			get { return m_IsGeneric; }
			set { m_IsGeneric = value; }
		}

		public virtual string Uri
		{
			// The encoding happens at read time, so m_Uri keeps the raw form passed to the
			// constructor.
			get { return HttpUtility.UrlPathEncode(m_Uri);  }
		}
	}

	public class OnVifNameScope : OnVifScope
	{
		public OnVifNameScope(bool isFixed, bool isGeneric) :
			base(string.Empty, isFixed, isGeneric)
		{
		}

		public override string Uri
		{
			get 
			{
				PropertyDescription p = ServiceManager.GetInstance().GetPropertyDescription("system.devicename");
				return "onvif://www.onvif.org/name/" + HttpUtility.UrlPathEncode(Convert.ToString(p.Value)); 
			}
		}
	}
}
