/*
 * Clears the OnVif service's scopes and adds each given one, then resets the GetScopes entry and
 * forces a discovery announcement. No mapping attribute or TranslateRequest override appears in
 * this class, so the steps shown all run in SerializeFromActionRequest.
 */
using System;
using System.Xml.Serialization;
using Ion.Framework.UnitDiscovery;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device
{
    /// <summary>
    /// Replaces the configurable scopes by the ones given.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class SetScopes : OnVifBase
    {
        [XmlElement("Scopes")]
        public string[] Scopes { get; set; }

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.writesystem; }
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            IOnVifService onvif = OnVifHelper.GetInstance();
            // Clearing comes first, so a null or empty Scopes array leaves no configurable scope
            // at all. Duplicates in the array are passed to AddScope as they come.
            onvif.ResetScopes();
            foreach (string scope in Scopes ?? new string[0])
            {
                onvif.AddScope(scope);
            }
            onvif.ResetCachedOnVifResponse(OnVifCommands.GetScopes);
            // This call runs last, after the scope list and the GetScopes entry have both been
            // reset.
            DiscoveryHelper.GetInstance().ForceAnnoncement();
            return SerializeXmlResponse(new SetScopesResponse());
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class SetScopesResponse
    {
    }
}
