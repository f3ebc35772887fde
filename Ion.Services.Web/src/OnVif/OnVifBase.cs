using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using Ion.Framework;
using Ion.Soap.Common;
using Ion.Services.Cloud.Common;
using Ion.Services.Core.Common;
using Ion.Services.Web.Core;

namespace Ion.Services.Web.OnVif
{
    /// <summary>
    /// Base for the OnVif service classes. The XmlIgnore fields and properties keep this state out
    /// of the XML that XmlSerializer writes for a service.
    /// </summary>
    public class OnVifBase
    {
        [XmlIgnore] protected bool m_NeedToExecuteIonApiRequest;
        [XmlIgnore] protected bool m_MustSave;
        [XmlIgnore] protected bool m_NeedToReplacePayload;
        [XmlIgnore] protected object m_Data;
        [XmlIgnore] protected HttpContext m_HttpContext;
        
        // properties
        /// <summary>
        /// Level of access required to call this service
        /// </summary>
        [XmlIgnore]
        public virtual OnVifAccess GetAccessLevel
        {
            // Services override this when they need more than preauth access.
            get { return OnVifAccess.preauth; }
        }
        /// <summary>
        /// Whether the Api request must be executed before the response is built
        /// </summary>
        [XmlIgnore]
        public virtual bool NeedToExecuteIonApiRequest
        {
            get { return m_NeedToExecuteIonApiRequest; }
            set { m_NeedToExecuteIonApiRequest = value; }
        }
        /// <summary>
        /// The payload received from IonControlAPI must be replaced
        /// </summary>
        [XmlIgnore]
        public virtual bool NeedToReplacePayload
        {
            get { return this.m_NeedToReplacePayload; }
            set { this.m_NeedToReplacePayload = value; }
        }
        /// <summary>
        /// The configuration must be saved;
        /// </summary>
        [XmlIgnore]
        public virtual bool MustSave
        {
            // There is no setter. Derived services change m_MustSave directly.
            get { return m_MustSave; }
        }
        /// <summary>
        /// The data object provided externally
        /// </summary>
        [XmlIgnore]
        public virtual object Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }
        /// <summary>
        /// Gets or sets the HttpContext
        /// </summary>
        [XmlIgnore]
        public virtual HttpContext Context
        {
            get { return m_HttpContext; }
            set { m_HttpContext = value; }
        }
        
        // methods
        /// <summary>
        /// Get the Api request associated to this service as specified in the IonApiMapping attribute
        /// </summary>
        /// <param name="context">the http context in which the request has to be done</param>
        /// <returns></returns>
        public virtual Uri GetIonApiRequest(HttpContext context)
        {
            // see if uri is in the cache first
            Uri val = OnVifHelper.GetInstance().IonApiMapping(this.GetType().FullName);
            if (val != null)
            {
                return val;
            }
            
            // Not in the cache
            IonApiMappingRequestAttribute[] attributes = this.GetType().GetCustomAttributes(typeof(IonApiMappingRequestAttribute), true) as IonApiMappingRequestAttribute[];
            if (attributes != null && attributes.Length > 0)
            {
                UriBuilder builder = new UriBuilder();
                // Host and port come from request headers. A missing remote_port header converts
                // to 0.
                builder.Host = context.Request.Headers["remote_addr"];
                builder.Port = Convert.ToInt32(context.Request.Headers["remote_port"]);
                builder.Path = attributes[0].Path;
                builder.Query = attributes[0].Query;

                m_NeedToExecuteIonApiRequest = attributes[0].NeedToExecuteRequest;
                // Keep this check so that only mappings that need no execution are cached. A
                // cached Uri skips the assignment above.
                if (m_NeedToExecuteIonApiRequest == false)
                {   // do not cache commands that need processing (those returning header + payload)
                    OnVifHelper.GetInstance().CacheIonApiMappingUri(this.GetType().FullName, builder.Uri);
                }
                
                return (builder.Uri);
            }
            return (null);
        }
        /// <summary>
        /// Get from request a ion control api required by the GET request
        /// Services may override this method; the base implementation returns an empty string
        /// </summary>
        /// <param name="args">the current http request args</param>
        /// <returns></returns>
        public virtual string SerializeFromGetRequest(HttpRequestArgs args)
        {
            return (string.Empty);
        }
        /// <summary>
        /// Deserializes the payload from an action request
        /// </summary>
        /// <param name="ionApiPayload">the payload received from the IonControlApi</param>
        /// <param name="args">the current http context</param>
        /// <returns></returns>
        public virtual string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            return (string.Empty);
        }
        /// <summary>
        /// Translates the incoming soap request into an ion control api request
        /// </summary>
        /// <returns>the ioncontrolapi request</returns>
        public virtual string TranslateRequest()
        {
            return (string.Empty);
        }
        /// <summary>
        /// Translates the exception occurring into a soap exception
        /// </summary>
        /// <param name="ex">the exception occurring</param>
        /// <returns>the soap exception</returns>
        public virtual SoapException TranslateException(Exception ex)
        {
            // The same fault is returned whatever the exception. Services override this method to
            // map specific errors.
            return new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.TlsNegoFailure, SoapFaultReason.ActionFailed, SoapFaultDetail.ActionFailed);
        }

        
        /// <summary>
        /// For a TOfNine TimeString (PTxS), this method computes the number of seconds represented by this TimeString (x)
        /// </summary>
        /// <param name="timeString"></param>
        /// <returns></returns>
        public static int GetNumberOfSeconds(string timeString)
        {
            // Returns -1 when the string does not start with P or holds nothing after P and T.
            // Worked example: "PT1H2M3.5S" gives 3600 + 120 + 4 = 3724.
            int nbSeconds = 0;
            timeString = timeString.ToUpper().Trim();

            if (!timeString.StartsWith("P"))
            {
                return (-1);
            }
            // "PT5S" splits to ["5S"], so the single entry is used. "P1DT5S" splits to ["1D",
            // "5S"], and only the part after T is read, so days are not counted.
            string[] allPs = timeString.Split(new char[] { 'P', 'T' }, StringSplitOptions.RemoveEmptyEntries);
            if (allPs.Length > 1)
            {
                timeString = allPs[1];
            }
            else if (allPs.Length == 1)
            {
                timeString = allPs[0];
            }
            else
            {
                return (-1);
            }
            StringBuilder builder = new StringBuilder(timeString.Length);
            for (int count = 0; count < timeString.Length; count++)
            {
                // Digits collect in the builder until a unit letter. An empty builder, as in
                // "PTH", makes Convert.ToInt32 throw FormatException. Digits with no unit after
                // them are ignored.
                if (timeString[count] == 'H')
                {
                    nbSeconds += Convert.ToInt32(builder.ToString()) * 60 * 60;
                    builder.Remove(0, builder.Length);
                }
                else if (timeString[count] == 'M')
                {
                    nbSeconds += Convert.ToInt32(builder.ToString()) * 60;
                    builder.Remove(0, builder.Length);
                }
                else if (timeString[count] == 'S')
                {
                    // Fractional seconds go through a double, and Convert.ToInt32 rounds half to
                    // even, so 3.5 gives 4 and 2.5 gives 2.
                    nbSeconds += Convert.ToInt32(Convert.ToDouble(builder.ToString()));
                    builder.Remove(0, builder.Length);
                    // Anything after S is ignored.
                    break;
                }
                else
                {
                    builder.Append(timeString[count]);
                }
            }

            return (nbSeconds);
        }
        
        #region Protected Methods
        /// <summary>
        /// Generate a set param boundaries around the inner payload (even if empty) and return xml data
        /// </summary>
        /// <param name="innerPayload"></param>
        /// <returns></returns>
        protected string GenerateSetParamsPayload(string innerPayload)
        {
            return GenerateSetParamsPayload(innerPayload, false);
        }
        /// <summary>
        /// Generate a set param boundaries around the inner payload (even if empty) and return xml data
        /// </summary>
        /// <param name="innerPayload"></param>
        /// <param name="filterOnProductType"></param>
        /// <returns></returns>
        protected string GenerateSetParamsPayload(string innerPayload, bool filterOnProductType)
        {
            StringBuilder builder = new StringBuilder();

            // On TPJ7 boards the inner payload is dropped, but the empty setparams wrapper is
            // still produced.
            if (filterOnProductType)
            {
                BoardInfoBoardType nBoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.SlqsBoard);
                // TPJ7
                if (nBoardType == BoardInfoBoardType.TPJ7 ||
                    nBoardType == BoardInfoBoardType.TPJ7POE)
                {
                    innerPayload = string.Empty;
                }
            }

            StringWriter writer = new StringWriter(builder);
            writer.WriteLine("<configuration.ion>");
            writer.WriteLine("<setparams>");
            
            writer.WriteLine(innerPayload);

            writer.WriteLine("</setparams>");
            writer.WriteLine("</configuration.ion>");
            // Calling this method marks the payload for replacement, even when the inner payload
            // is empty.
            this.m_NeedToReplacePayload = true;

            return (builder.ToString());
        }
        /// <summary>
        /// Returns a string representation of the serializer providied
        /// </summary>
        /// <param name="serializer">the serializer concerned</param>
        /// <param name="bufferSize">an estimation of the size of the serializer 
        /// to initalize the string builder (best guess) to optimize the creation process</param>
        /// <returns>the string containing the serialixized serializer</returns>
        protected virtual string SerializeXmlResponse(IXmlSerializable serializer, int bufferSize)
        {
            // bufferSize is only the builder's starting capacity. Larger output still grows the
            // builder.
            StringBuilder builder = new StringBuilder(bufferSize);
            StringWriter writer = new StringWriter(builder);
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Encoding = Encoding.UTF8;
            // Fragment conformance with no declaration allows the output to be embedded in a
            // larger document and to have several top-level elements.
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            using (XmlWriter xmlwriter = XmlWriter.Create(writer, settings))
            {
                serializer.WriteXml(xmlwriter);
                // The XML writer must be closed before the builder is read, so that buffered
                // output reaches the StringWriter.
                xmlwriter.Close();
            }
            return builder.ToString();
        }
        /// <summary>
        /// Returns a string representation of the response provided (its own WriteXml or its serializer)
        /// </summary>
        /// <param name="response">the response to serialize</param>
        /// <param name="bufferSize">an estimation of the size of the response</param>
        /// <returns>the string containing the serialized response</returns>
        protected virtual string SerializeXmlResponse(object response, int bufferSize = 65536)
        {
            return OnVifService.Serialize(response, bufferSize);
        }
        #endregion
    }
}
