/*
 * Carries the settings for one SOAP call as public fields: namespaces, actions, request and
 * response types, endpoint, credentials and flags. It also holds the IHttpCallContext that records
 * the exchange.
 */
using System;
using System.Xml;

namespace Ion.Soap.Common
{
    public class SoapCallHelper
    {
        private readonly IHttpCallContext m_CallContext;

        public string RequestNamespace;
        public string ResponseNamespace;
        public string Action;
        public string ReplyAction;
        public Type RequestType;
        public Type ResponseType;
        public string Host;
        public int Port;
        public int Timeout = 5000;
        public string Username;
        public string Password;
        public object RequestObject;
        public string OnVifService;
        public bool KeepAlive;
        public bool Secured;
        /// <summary>
        /// The time is taken when the helper is constructed, not when a call is made, so a reused
        /// instance keeps its first timestamp unless this field is reassigned.
        /// </summary>
        public DateTime WSSecurityDateTime = DateTime.UtcNow;
        public bool UseDigestAuthentication = true;
        /// <summary>
        /// An element sent as it is in the SOAP header, such as the reference parameter of a
        /// subscription; null sends none.
        /// </summary>
        public XmlElement AdditionalHeader;

        public SoapCallHelper()
        {
            m_CallContext = new HttpCallContext();
        }

        /// <summary>
        /// Reset clears anything the given context already held. A null context throws
        /// NullReferenceException at the Reset call.
        /// </summary>
        public SoapCallHelper(IHttpCallContext callContext)
        {
            m_CallContext = callContext;
            m_CallContext.Reset();
        }

        public IHttpCallContext CallContext
        {
            get { return m_CallContext; }
        }
    }
}
