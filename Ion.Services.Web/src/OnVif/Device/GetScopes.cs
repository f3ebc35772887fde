/*
 * Reads and extends the device's WS-Discovery scopes. GetScopes flattens the discovery helper's
 * scope text into one Scope per URI and asks the helper whether each one is configurable.
 * AddScopes stores each requested URI through OnVifHelper. It then calls ResetCachedOnVifResponse
 * for GetScopes and forces a discovery announcement.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Ion.Framework.UnitDiscovery;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device
{
    /// <summary>
    /// Returns the scopes WS-Discovery announces, each marked fixed or configurable.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetScopes : OnVifBase
    {
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readsystem; }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            IDiscoveryHelper discovery = DiscoveryHelper.GetInstance();
            List<Scope> scopes = new List<Scope>();
            // If either level is null, the response holds an empty Scopes array rather than a
            // fault.
            if (discovery.Scopes != null && discovery.Scopes.Text != null)
            {
                foreach (string uris in discovery.Scopes.Text)
                {
                    // Each text entry may hold several URIs separated by any whitespace: "a b\nc"
                    // yields three scopes, and blank entries yield none.
                    foreach (string uri in uris.Split(new char[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        scopes.Add(new Scope
                        {
                            ScopeItem = uri,
                            ScopeDef = discovery.IsScopeConfigurable(uri) ? ScopeDefinition.Configurable : ScopeDefinition.Fixed
                        });
                    }
                }
            }
            return OnVifService.Serialize(new GetScopesResponse { Scopes = scopes.ToArray() });
        }
    }

    /// <summary>
    /// Adds configurable scopes; the OnVif service stores them and hands them to WS-Discovery.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class AddScopes : OnVifBase
    {
        [XmlElement("ScopeItem", DataType = "anyURI")]
        public string[] ScopeItem { get; set; }

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.writesystem; }
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            // A request without ScopeItem adds nothing but still resets and announces.
            foreach (string scope in ScopeItem ?? new string[0])
            {
                OnVifHelper.GetInstance().AddScope(scope);
            }
            // Runs once, after every scope is added. If AddScope throws part way, the scopes added
            // before it stay, and neither the reset nor the announcement happens.
            OnVifHelper.GetInstance().ResetCachedOnVifResponse(OnVifCommands.GetScopes);
            DiscoveryHelper.GetInstance().ForceAnnoncement();
            return SerializeXmlResponse(new AddScopesResponse());
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class AddScopesResponse
    {
    }
}
