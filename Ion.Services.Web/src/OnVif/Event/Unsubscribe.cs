/*
 * Ends an event subscription by id. SerializeFromActionRequest reads the id from Data and faults
 * with ResourceUnknownFault when no such subscriber is registered. Otherwise it unregisters the
 * subscriber and returns an empty reply. The SOAP action on args is set to the fault action or the
 * unsubscribe-response action to match the outcome.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.Core;
using Ion.Soap.Common;

namespace Ion.Services.Web.OnVif.Event
{
    /// <summary>
    /// Ends the subscription the request is addressed to (/onvif/subs_mgr/{id}).
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class Unsubscribe : OnVifBase
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.actuate; }
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            // Null Data leaves the id at -1, while text that int.TryParse rejects sets it to 0.
            // Either id then goes through the registration check like any other.
            int subscriberId = -1;
            if (Data != null)
            {
                int.TryParse(Convert.ToString(Data), out subscriberId);
            }
            if (!OnVifHelper.GetInstance().IsSubscriberRegistered(subscriberId))
            {
                // The action is set before throwing, since the throw leaves no later point in this
                // method to choose it.
                args.SoapHeaderAction = "http://www.w3.org/2005/08/addressing/soap/fault";
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.ResourceUnknownFault, SoapFaultDetail.ResourceUnknownFault);
            }
            OnVifHelper.GetInstance().UnRegisterEventSubscriber(subscriberId);
            args.SoapHeaderAction = "http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/UnsubscribeResponse";
            return OnVifService.Serialize(new UnsubscribeResponse());
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class UnsubscribeResponse
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
