/*
 * OnVifScope holds a scope URI with fixed and generic flags; OnVifNameScope ignores the stored URI
 * and builds one on each read from the system service's device name.
 */
using System;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Http;

namespace Ion.Services.Core.WSDiscovery
{
    public class OnVifScope
    {
        #region members
        string m_Uri;
        bool m_IsFixed = true;
        bool m_IsGeneric = true;
        #endregion

        #region constructors
        public OnVifScope(string uri, bool isFixed, bool isGeneric)
        {
            this.m_Uri = uri;
            this.m_IsFixed = isFixed;
            this.m_IsGeneric = isGeneric;
        }
        #endregion

        #region properties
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
            get { return m_Uri; }
        }
        #endregion
    }

    public class OnVifNameScope : OnVifScope
    {
        #region constructors
        /// <summary>
        /// Passes an empty URI because the overriding Uri getter never reads the stored one.
        /// </summary>
        public OnVifNameScope(bool isFixed, bool isGeneric)
            : base(String.Empty, isFixed, isGeneric)
        { }
        #endregion

        #region members
        ISystemService m_SystemService;
        #endregion

        #region methods
        public override string Uri
        {
            get
            {
                // The service is looked up on first read and then cached; if the lookup yields
                // null or an object that is not ISystemService, it is tried again on the next
                // read.
                if (m_SystemService == null)
                    m_SystemService = ServiceManager.GetInstance().GetService("SystemService") as ISystemService;

                // The device name is read on every access, so a renamed device shows up without
                // rebuilding the scope.
                return "onvif://www.onvif.org/name/" + HttpUtility.UrlPathEncode(m_SystemService.DeviceName);
            }
        }
        #endregion
    }
}
