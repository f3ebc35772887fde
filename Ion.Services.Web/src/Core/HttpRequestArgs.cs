using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.Specialized;
using System.Security.Principal;
using System.IO;

using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Http;

namespace Ion.Services.Web.Core
{
    /// <summary>
    /// Contains all the information sent in a request
    /// </summary>
    public class HttpRequestArgs: IResettable
    {
        /// <summary>
        /// One instance is reused across requests through Reset, so every field set by Parse must
        /// be cleared there.
        /// </summary>
        private string m_Target;
        private int m_IonVersion;
        private int m_ErrorCode;
        private string m_Payload;
        // default request format
        private ResquestOutputFormat m_RequestOutputFormat = ResquestOutputFormat.xml;
        private NameValueCollection m_NameValue = new NameValueCollection();
        private List<HttpComponent> m_HttpComponentList = new List<HttpComponent>();
        private RequestType m_RequestType = RequestType.selection;
        // default response format
        private ResponseFormat m_ResponseFormat;
        private bool m_IncludePossibleValues;
        private bool m_IncludeExportable;
        private bool m_IncludeMeasuringUnits;
        private string m_StyleSheet;
        private IPrincipal m_UserPrincipal;
        /// <summary>
        /// Defaults to requiring authorization; the one-argument Parse also passes true.
        /// </summary>
        private bool m_IsAuthorizationRequired = true;
        private bool m_IsInternal = false;
        private bool m_IsGetAccess = false;
        private byte[] m_InMemoryFile = null;
        private string m_HeaderAction = null;
        private Stream m_MemoryStream = null;
        private string m_ChangeSetId;

        /// <summary>
        /// Default constructor
        /// </summary>
        public HttpRequestArgs()
        {
        }

        /// <summary>
        /// Parses HTTP request.
        /// </summary>
        public Boolean Parse(IHttpRequest request)
        {
            // Authorization is required unless a caller uses the overload that says otherwise.
            return Parse(request, true);
        }


        /// <summary>
        /// Parses HTTP request.
        /// </summary>
        public Boolean Parse(IHttpRequest request, Boolean isAuthorizationRequired)
        {
            // Security and Ion exceptions reach the caller; any other failure, such as a bad body
            // read or a null Value, ends in a false result instead.
            try
            {
                m_IsAuthorizationRequired = isAuthorizationRequired;
                m_UserPrincipal = request.Principal;
                Boolean foundParams = false;
                // Keys are handled in query order, so a later "sel" or "action" replaces the
                // target and type set by an earlier one.
                foreach (string key in request.QueryString.AllKeys)
                {
                    // selection
                    if (string.Compare(key, "sel", true) == 0)
                    {
                        // The target is lower-cased here, yet later comparisons still ignore case.
                        m_Target = request.QueryString["sel"].Value.ToLower();
                        m_RequestType = RequestType.selection;
                       
                        if (string.Compare(m_Target, HttpConfigurationTargetConstants.ParamList, true) == 0)
                        {
                            m_IsGetAccess = true;
                        }
                    }
                    // action
                    else if (string.Compare(key, "action", true) == 0)
                    {
                        m_Target = request.QueryString["action"].Value.ToLower();
                        m_RequestType = RequestType.action;

                        // Only plain request bodies are read; multipart/form-data is left for
                        // other handling. A body of another content type leaves any "params"
                        // payload as it is.
                        if (request.ContentLength > 0 && StringUtility.StringStartsWithIgnoreCase(request.ContentType, "multipart/form-data") == false) // if not grsync
                        {
                            if (request.Body.CanRead && request.ContentType != null && 
                                StringUtility.StringStartsWithIgnoreCase(request.ContentType, "text/xml") == true)
                            {
                                using (StreamReader sr = new StreamReader(request.Body, Encoding.UTF8))
                                {
                                    // A body read here is replaced if a "params" key comes later
                                    // in the query, and replaces one that came earlier.
                                    m_Payload = sr.ReadToEnd();
                                }
                            }
                            else if (request.Body.CanRead && request.ContentType != null && 
                                StringUtility.StringStartsWithIgnoreCase(request.ContentType, "text/plain") == true)
                            {
                                // text/plain bodies are decoded as ASCII, so bytes above 127
                                // become replacement characters.
                                using (StreamReader sr = new StreamReader(request.Body, Encoding.ASCII))
                                {
                                    m_Payload = sr.ReadToEnd();
                                }
                            }
                        }
                    }
                    // possiblevalues
                    else if (string.Compare(key, "possiblevalues", true) == 0)
                    {
                        // TryParse sets the field to false before it reports failure, but the
                        // exception is thrown anyway, so that value is never used.
                        if (!bool.TryParse(request.QueryString["possiblevalues"].Value, out m_IncludePossibleValues))
                        {
                            throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                        }
                    }
                    // exportable
                    else if (string.Compare(key, "exportable", true) == 0)
                    {
                        if (!bool.TryParse(request.QueryString["exportable"].Value, out m_IncludeExportable))
                        {
                            throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                        }
                    }
                    // measuringunits
                    else if (string.Compare(key, "measuringunits", true) == 0)
                    {
                        if (!bool.TryParse(request.QueryString["measuringunits"].Value, out m_IncludeMeasuringUnits))
                        {
                            throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                        }
                    }
                    // ionapiversion, overwritten by header, if present. (Probably not needed.)
                    else if (string.Compare(key, "ionapiversion", true) == 0)
                    {
                        // Because a query value is non-zero, the header check below is skipped; a
                        // query value of 0 lets the header win.
                        if (!int.TryParse(request.QueryString["ionapiversion"].Value, out m_IonVersion))
                        {
                            throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                        }
                    }
                    // unused, for IE optimization.
                    else if (string.Compare(key, "unused", true) == 0 || string.Compare(key, "_", true) == 0)
                    { 
                        /* Used for Internet Explorer optimization.
                         * A dummy query variable is added by clients so that
                         * Internet Explorer does not cache the responses.
                         */
                    }
                    // internal
                    else if (string.Compare(key, "internal", true) == 0)
                    {
                        if (!bool.TryParse(request.QueryString["internal"].Value, out m_IsInternal))
                        {
                            throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                        }
                    }
                    // format
                    else if (string.Compare(key, "format", true) == 0)
                    {
                        try
                        {
                            // Enum.Parse ignores case here and also accepts numeric strings; every
                            // parse error becomes E_FORMAT_INVALID.
                            m_RequestOutputFormat = (ResquestOutputFormat)Enum.Parse(typeof(ResquestOutputFormat), request.QueryString["format"].Value, true);
                        }
                        catch
                        {
                            throw new IonException("E_FORMAT_INVALID", 101);
                        }
                    }
                    // params
                    else if (string.Compare(key, "params", true) == 0)
                    {
                        // Replaces any body payload read earlier in the loop; the last source in
                        // query order wins.
                        m_Payload = request.QueryString["params"].Value;
                    }
                    // applytonetwork
                    else if (string.Compare(key, "applytonetwork", true) == 0)
                    {
                        bool applyToNetwork;
                        if (!bool.TryParse(request.QueryString["applytonetwork"].Value, out applyToNetwork))
                        {
                            throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                        }
                        // The raw value is kept, so a later reader of the collection still has to
                        // parse the bool; this only checks it is valid.
                        m_NameValue.Add(key, request.QueryString[key].Value);
                    }
                    // eraserecordings
                    else if (string.Compare(key, "eraserecordings", true) == 0)
                    {
                        bool eraseRecordings;
                        if (!bool.TryParse(request.QueryString["eraserecordings"].Value, out eraseRecordings))
                        {
                            throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                        }
                        // Validated like applytonetwork and kept as the original text.
                        m_NameValue.Add(key, request.QueryString[key].Value);
                    }
                    // stylesheet
                    else if (string.Compare(key, "stylesheet", true) == 0)
                    {
                        m_StyleSheet = request.QueryString["stylesheet"].Value;
                    }
                    // changesetid
                    else if (string.Compare(key, "changesetid", true) == 0)
                    {
                        m_ChangeSetId = request.QueryString["changesetid"].Value;
                    }
                    else
                    {
                        // Any unrecognised key is treated as a parameter; these are what make
                        // save, reload, reset and configuration requests be rejected below.
                        m_NameValue.Add(key, request.QueryString[key].Value);
                        foundParams = true;
                    }
                }

                // default version if not set in header or query
                if (m_IonVersion == 0)
                {
                    // note: version in query will be overwritten by version from header.
                    if (request.Headers["x-ionapiversion"] != null)
                    {
                        // A header that is present but not an integer is rejected with the same
                        // query-string error.
                        if (!int.TryParse(request.Headers["x-ionapiversion"], out m_IonVersion))
                        {
                            throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                        }
                    }
                    else
                    {
                        // 100 is the version used when neither the query nor the header supplies
                        // one.
                        m_IonVersion = 100;
                    }
                }

                // SaveParams, ReloadParams, and ResetParams ignores any query string besides "sel" and "action" - save, reload, and reset whole doc.
                if (string.Compare(m_Target, HttpConfigurationTargetConstants.SaveParams, true) == 0
                    || string.Compare(m_Target, HttpConfigurationTargetConstants.ReloadParams, true) == 0
                    || string.Compare(m_Target, HttpConfigurationTargetConstants.ResetParams, true) == 0)
                {
                    // These whole-document operations accept no extra keys; "*" then selects every
                    // parameter.
                    if (foundParams )
                    {
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }
                    m_Payload = "*";
                }

                // paramlist uses the payload param as selective paramters to return
                if (string.Compare(m_Target, HttpConfigurationTargetConstants.ParamList, true) == 0)
                {
                    // keepalive will end up here.
                    if (m_Payload == null || m_Payload == String.Empty)
                    {
                        if (!m_IsInternal)
                        {
                            throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                        }
                    }
                }

                // convenient to use query string as reference to determine request type
                if (string.Compare(m_Target, HttpConfigurationTargetConstants.SetParams, true) == 0
                    || string.Compare(m_Target, HttpConfigurationTargetConstants.SaveParams, true) == 0 
                    || string.Compare(m_Target, HttpConfigurationTargetConstants.ReloadParams, true) == 0 
                    || string.Compare(m_Target, HttpConfigurationTargetConstants.ParamList, true) == 0)
                {
                    // This overrides the selection or action type set in the loop; the comparisons
                    // here also ignore case.
                    m_RequestType = RequestType.configuration;
                }
                
                // Don't parse for keepalive
                if ( m_RequestType == RequestType.configuration && !m_IsInternal )
                {
                    if (foundParams)
                    {
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }
                    // Runs last, once target, payload and flags are final, since it is handed this
                    // whole object.
                    m_HttpComponentList = HttpComponent.Parse(this);
                }
            }
            catch ( System.Security.SecurityException )
            {
                // Rethrown bare so the original stack is kept, and so the catch-all below does not
                // turn it into false.
                throw;
            }
            catch ( IonException )
            {
                throw;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns whether the request requires authorization.
        /// </summary>
        public bool IsAuthorizationRequired
        {
            get
            {
                return m_IsAuthorizationRequired;
            }
        }
        
        /// <summary>
        /// Returns parameter names
        /// </summary>
        public String[] ParameterNames
        {
            get
            {
                return m_NameValue.AllKeys;
            }
        }

        public Int32 Count
        {
            get
            {
                return m_NameValue.Count;
            }
        }

        /// <summary>
        /// Returns value at a given index
        /// </summary>
        public String this[Int32 index]
        {
            get
            {
                // NameValueCollection joins repeated keys with commas, so a repeated parameter
                // reads back as "a,b".
                return m_NameValue[index];
            }
        }

        /// <summary>
        /// Returns value of a parameter with a given name
        /// </summary>
        public String this[String name]
        {
            get
            {
                return m_NameValue[name];
            }
        }

        /// <summary>
        /// Returns Ion version.
        /// </summary>
        public Int32 IonVersion
        {
            get
            { 
                return m_IonVersion; 
            }
        }

        /// <summary>
        /// Returns Request Output Format.
        /// </summary>
        public ResquestOutputFormat RequestOutputFormat
        {
            get
            { 
                return m_RequestOutputFormat; 
            }
        }

        /// <summary>
        /// Get the configuration target
        /// </summary>
        public string Target
        {
            get { return m_Target; }
        }

        /// <summary>
        /// Returns http components list
        /// </summary>
        public List<HttpComponent> HttpComponentList
        {
            get
            {
                // Keeps callers from getting null even if the component parser returned null.
                if (m_HttpComponentList == null) 
                {
                    m_HttpComponentList = new List<HttpComponent>();
                }

                return m_HttpComponentList; 
            }
        }

        /// <summary>
        /// Returns request type.
        /// </summary>
        public RequestType RequestType
        {
            get { return m_RequestType; }
        }

        /// <summary>
        /// Get the query string Params
        /// </summary>
        public string Payload
        {
            get { return m_Payload; }
        }

        /// <summary>
        /// Returns Response Format.
        /// </summary>
        public ResponseFormat ResponseFormat
        {
            get
            {
                return m_ResponseFormat;
            }
            set
            {
                m_ResponseFormat = value;
            }
        }

        /// <summary>
        /// Determines whether corresponding valuessettings should be included in response or not.
        /// </summary>
        public bool IncludePossibleValues
        {
            get
            {
                return m_IncludePossibleValues;
            }
        }

        /// <summary>
        /// Determines whether CtrlExportable flag should be included in output.
        /// </summary>
        public bool IncludeExportable
        {
            get
            {
                return m_IncludeExportable;
            }
        }

        /// <summary>
        /// Determines whether CtrlMeasuringUnits flag should be included in output.
        /// </summary>
        public bool IncludeMeasuringUnits
        {
            get
            {
                return m_IncludeMeasuringUnits;
            }
        }

        /// <summary>
        /// Returns username and rolename payload.
        /// </summary>
        public IPrincipal User
        {
            get
            { 
                return m_UserPrincipal; 
            }
        }

        /// <summary>
        /// Returns true if requesting selection:paramlist with no payload, getall, getalladv, paramlist
        /// Note: this should not be used to determine selection:paramlist or action:paramlist.
        /// </summary>
        public bool IsGetAccess
        {
            get
            {
                return m_IsGetAccess;
            }
        }

        /// <summary>
        /// Returns true if requesting action:set, action:save, action:load
        /// </summary>
        public bool IsSetAccess
        {
            get
            {
                // Only SetParams counts here, even though the summary lists save and load as well.
                if (string.Compare(m_Target, HttpConfigurationTargetConstants.SetParams, true) == 0)
                {
                    return true;
                }

                return false;
            }
        }

        public byte[] InMemoryFile
        {
            get
            {
                return m_InMemoryFile;
            }
            set
            {
                m_InMemoryFile = value;
            }
        }

        /// <summary>
        /// A memory stream used for downloading filesystem items
        /// </summary>
        public Stream InMemoryStream
        {
            get
            {
                return m_MemoryStream;
            }
            set
            {
                m_MemoryStream = value;
            }
        }

        /// <summary>
        /// Returns Error Code
        /// </summary>
        public int ErrorCode
        {
            get { return m_ErrorCode; }
            set { m_ErrorCode = value; }
        }

        /// <summary>
        /// Style sheet that should be used to format output (if requested).
        /// </summary>
        public string StyleSheet
        {
            get
            {
                return m_StyleSheet;
            }
        }

        /// <summary>
        /// Soap Version Action
        /// </summary>
        public string SoapHeaderAction
        {
            get { return m_HeaderAction; }
            set { m_HeaderAction = value; }
        }

        /// <summary>
        /// ChangeSetId for ChangeSetInfo.
        /// </summary>
        public string ChangeSetId
        {
            get { return m_ChangeSetId; }
        }

        /// <summary>
        /// Method locates certain http component.
        /// </summary>
        /// <param name="name"></param>
        /// <returns>Returns HttpComponent object for a requested component or NULL reference if component is not found.</returns>
        public HttpComponent GetHttpComponent(string name)
        {
            // Linear scan; with duplicate names the first match is returned.
            foreach (HttpComponent httpComponent in m_HttpComponentList)
            {
                if (httpComponent.Name == name)
                {
                    return httpComponent;
                }
            }
            
            return null;
        }

        /* IResettable Methods & Properties*************************************************************/
        public void Reset()
        {
            // Every field set by Parse or a setter is returned to its default here so a reused
            // instance starts clean.
            m_Target = null;
            m_IonVersion = 0;
            m_ErrorCode = 0;
            m_Payload = null;
            m_RequestOutputFormat = ResquestOutputFormat.xml;
            
            if (m_NameValue != null)
            {
                m_NameValue.Clear();
            }

            if (m_HttpComponentList != null)
            {
                foreach (HttpComponent httpComponent in m_HttpComponentList)
                {
                    // Components go back to the shared pool before the list is cleared, so no one
                    // may hold them after Reset.
                    WebServerService.HttpComponentPool.Checkin(httpComponent);
                }
                m_HttpComponentList.Clear();
            }
            m_RequestType = RequestType.selection;

            // Reset uses textxml, whereas a newly constructed instance starts with the enum's
            // default value.
            m_ResponseFormat = ResponseFormat.textxml;
            m_IncludePossibleValues = false;
            m_IncludeExportable = false;
            m_IncludeMeasuringUnits = false;
            m_StyleSheet = null;
            m_UserPrincipal = null;
            m_IsAuthorizationRequired = true;
            m_IsInternal = false;
            m_IsGetAccess = false;
            m_InMemoryFile = null;
            m_HeaderAction = null;
            m_ChangeSetId = null;
            if(m_MemoryStream != null)
            {
                // The stream is disposed here, so whoever set InMemoryStream gives up ownership of
                // it.
                m_MemoryStream.Dispose();
                m_MemoryStream = null;
            }
        }
    }
}
