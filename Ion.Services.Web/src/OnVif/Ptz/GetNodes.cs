/*
 * Answers the PTZ GetNodes and GetNode requests by deriving nodes from the PTZ configurations, not
 * from a separate node list. GetNodes walks the configurations, keeps the first occurrence of each
 * non-empty node token and builds a node for it. GetNode first checks that its token belongs to
 * some configuration, then builds the same kind of node. Both go through CreateNode, which reads
 * the preset id bounds from the service manager's properties, so the two answers are built the
 * same way for a given token. Both need only readmedia access.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Ion.Framework.Core;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Soap.Common;

namespace Ion.Services.Web.OnVif.Ptz
{
    /// <summary>
    /// Lists the PTZ nodes: one for each node the PTZ configurations of the OnVif service name.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/ptz/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetNodes : OnVifBase
    {
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            // Nodes are built in the order their tokens are first met among the configurations.
            List<PTZNode> nodes = new List<PTZNode>();
            // Node tokens already emitted, so that configurations sharing a node yield one node.
            List<string> tokens = new List<string>();
            foreach (PTZConfiguration configuration in OnVifHelper.GetPtzInstance().GetPtzConfigurations)
            {
                // A configuration without a node token is skipped, and so is a token seen before.
                // For example, two configurations on node "N1" and one on "N2" give two nodes, N1
                // then N2.
                if (!string.IsNullOrEmpty(configuration.NodeToken) && !tokens.Contains(configuration.NodeToken))
                {
                    tokens.Add(configuration.NodeToken);
                    nodes.Add(CreateNode(configuration.NodeToken));
                }
            }
            // With no usable configurations the response has no PTZNode elements.
            return OnVifService.Serialize(new GetNodesResponse { PTZNode = nodes.ToArray() });
        }

        /// <summary>
        /// Builds the node of a PTZ: the spaces the service supports and the presets its preset ids allow.
        /// </summary>
        internal static PTZNode CreateNode(string nodeToken)
        {
            IServiceManager sm = ServiceManager.GetInstance();
            // A missing lower bound counts as 0 and a missing upper bound as -1, so a node with
            // neither property reports 0 presets.
            int lower = Convert.ToInt32(sm.GetPropertyDescription(nodeToken + ".lowerpresetid")?.Value ?? 0);
            int higher = Convert.ToInt32(sm.GetPropertyDescription(nodeToken + ".higherpresetid")?.Value ?? -1);
            // The preset count is the inclusive id range, clamped at zero. Bounds 1 and 20 give 20
            // presets, and bounds 10 and 5 give 0 instead of -4. Name repeats the token, and home
            // is reported as unsupported.
            return new PTZNode
            {
                token = nodeToken,
                Name = nodeToken,
                SupportedPTZSpaces = OnVifService.SupportedPtzSpaces,
                MaximumNumberOfPresets = Math.Max(0, higher - lower + 1),
                HomeSupported = false
            };
        }
    }

    /// <summary>
    /// Returns one PTZ node.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/ptz/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetNode : OnVifBase
    {
        /// <summary>
        /// Token read from the request; it must name the node of some PTZ configuration.
        /// </summary>
        public string NodeToken { get; set; }

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            // An empty token, or one that no configuration uses, fails with a
            // Sender/InvalidArgVal/NoEntity SOAP fault before any node is built.
            if (string.IsNullOrEmpty(NodeToken) || OnVifHelper.GetPtzInstance().GetPtzConfigurationFromNodeToken(NodeToken) == null)
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoEntity, SoapFaultDetail.NoEntity);
            }
            return OnVifService.Serialize(new GetNodeResponse { PTZNode = GetNodes.CreateNode(NodeToken) });
        }
    }
}
