/*
 * Removes each requested scope through OnVifHelper, then resets the GetScopes response, forces a
 * discovery announcement and echoes the requested scopes back.
 */
using System;
using System.Xml.Serialization;
using Ion.Framework.UnitDiscovery;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device
{
    /// <summary>
    /// Removes configurable scopes; a fixed or unknown scope gets the fault RemoveScope throws.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class RemoveScopes : OnVifBase
    {
        [XmlElement("ScopeItem")]
        public string[] ScopeItem { get; set; }

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.writesystem; }
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            // A request without ScopeItem removes nothing but still resets and announces.
            foreach (string scope in ScopeItem ?? new string[0])
            {
                OnVifHelper.GetInstance().RemoveScope(scope);
            }
            // Reached only when every removal succeeded; a fault part way leaves the earlier
            // scopes removed and skips the reset and announcement.
            OnVifHelper.GetInstance().ResetCachedOnVifResponse(OnVifCommands.GetScopes);
            DiscoveryHelper.GetInstance().ForceAnnoncement();
            // Echoes the request array itself, so a null ScopeItem writes no ScopeItem elements.
            return SerializeXmlResponse(new RemoveScopesResponse { ScopeItem = ScopeItem });
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class RemoveScopesResponse
    {
        [XmlElement("ScopeItem")]
        public string[] ScopeItem { get; set; }
    }
}
