/*
 * Exposes cloud-related services over HTTP under the identifier "cloud". The constructor looks up
 * six services by name from the ServiceManager singleton and maps five command names to handler
 * methods. Command handlers check that the service they need was found, forward the call and
 * return an empty string on success. Configuration requests (ParamList, SetParams, ReloadParams,
 * SaveParams) go through Execute: each per-service helper picks the request components addressed
 * to its service, enlists them in one transaction and runs the action against that service, and
 * the results are concatenated. Events from the found services are forwarded as HTTP events once
 * ProcessEventRegistration(true) has subscribed to them.
 */
#region Using Directives

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;

using Ion.Services.Cloud.Common;
using Ion.Services.Media.Common;
using Ion.Services.Web.Core;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
#endregion

namespace Ion.Services.Web
{
    /// <summary>
    /// This class implements the HTTP Cloud Service
    /// </summary>
    [Description("Http Cloud Service")]
    [DisplayName("Http Cloud Service")]
    [ServiceIdentifier("cloud")]

    public class HttpCloudService : HttpService
    {
        #region Constructor
        public HttpCloudService()
        {
            // Lookups run once, here. A field stays null when the lookup yields nothing or an
            // object that does not implement the requested interface, so every use below first
            // checks for null or calls ValidateService.
            m_CloudManager = ServiceManager.GetInstance().GetService("CloudManagerService") as ICloudManager;
            m_CloudMediaGatewayManager = ServiceManager.GetInstance().GetService("CloudMediaGatewayManagerService") as ICloudMediaGatewayManager;
            m_AlriTraCloudService = ServiceManager.GetInstance().GetService("AlriTraService") as ICloudSyncClient;
            // These three are kept as plain IService, so null is the only sign that the lookup
            // failed.
            m_TalraNexService = ServiceManager.GetInstance().GetService("TalraNexService");
            m_OmnicloudService = ServiceManager.GetInstance().GetService("OmniCloudService");
            m_BranoZoService = ServiceManager.GetInstance().GetService("BranoZoService");

            // Each key is a command name that requests dispatch on. Each maps to a public method
            // below with the same (HttpContext, HttpRequestArgs) signature returning a string.
            VTable.Add("forceresyncwithcloud", ForceResyncWithCloud);
            VTable.Add("testconnection", TestConnection);
            VTable.Add("startstreaming", StartStreaming);
            VTable.Add("stopstreaming", StopStreaming);
            VTable.Add("refreshdatasourcedetails", RefreshDataSourceDetails);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Depends on the AlriTra sync client rather than the cloud manager. Every missing-service
        /// error in this class carries "CloudService" as its argument, whichever field was checked.
        /// </summary>
        public string ForceResyncWithCloud(HttpContext context, HttpRequestArgs args)
        {
            try
            {
                if (null == m_AlriTraCloudService)
                {
                    // cloud service required for this command
                    throw new IonException("E_SERVICE_NOT_FOUND", 300, new object[] { "CloudService" });
                }
                m_AlriTraCloudService.ForceResync();
            }
            catch
            {
                throw;
            }
            // An empty string is the success reply. Failures reach the caller only as exceptions,
            // rethrown unchanged by the catch.
            return String.Empty;
        }

        public string TestConnection(HttpContext context, HttpRequestArgs args)
        {            
            try
            {
                if (null == m_CloudManager)
                {
                    // cloud service required for this command
                    throw new IonException("E_SERVICE_NOT_FOUND", 300, new object[] { "CloudService" });
                }

                // A false result becomes E_COMMUNICATION_ERROR, so the caller gets an exception
                // rather than a false value.
                if (!m_CloudManager.TestConnection())
                {
                    throw new IonException("E_COMMUNICATION_ERROR", 300, new object[] { "CloudService" });
                }
            }
            catch
            {
                throw;
            }
            return String.Empty;
        }

        public string StartStreaming(HttpContext context, HttpRequestArgs args)
        {
            try
            {
                if (null == m_CloudManager)
                {
                    // cloud service required for this command
                    throw new IonException("E_SERVICE_NOT_FOUND", 300, new object[] { "CloudService" });
                }

                // No streaming state is kept here, so each start or stop request is passed
                // straight to the cloud manager.
                m_CloudManager.StartStreaming();
            }
            catch
            {
                throw;
            }

            return String.Empty;
        }

        public string RefreshDataSourceDetails(HttpContext context, HttpRequestArgs args)
        {
            try
            {
                // Casting a null reference to IService leaves it null, so a missing gateway
                // manager reaches ValidateService instead of failing on the cast. The service is
                // checked first, then the "source" token, and only after both is args["source"]
                // read.
                ValidateService((IService)m_CloudMediaGatewayManager);
                ValidateToken("source", args);
                m_CloudMediaGatewayManager.RefreshDataSourceDetails(args["source"]);
            }
            catch
            {
                throw;
            }

            return String.Empty;
        }

        public string StopStreaming(HttpContext context, HttpRequestArgs args)
        {
            try
            {
                if (null == m_CloudManager)
                {
                    // cloud service required for this command
                    throw new IonException("E_SERVICE_NOT_FOUND", 300, new object[] { "CloudService" });
                }

                m_CloudManager.StopStreaming();
            }
            catch
            {
                throw;
            }

            return String.Empty;
        }
        #endregion

        #region Public Overridden Methods

        /// <summary>
        /// Returns false only when a recognised component name has no backing service. Any other
        /// name, including unknown ones, is reported as supported. All comparisons ignore case, so
        /// "CLOUD" and "cloud" behave alike.
        /// </summary>
        public override bool IsConfigurationComponentSupported(string name)
        {
            if (0 == String.Compare("cloud", name, true))
            {
                if (null == m_CloudManager)
                {
                    return false;
                }
            }
            // Dev note:
            // CloudMediaGatewayManager handling is not imperative here. Even if the streaming service
            // is not ready it might still be able to handle config actions (ParamList, GetParam, SetParam,
            // etc.).
            // Validation will happen separately, after the request has been evaluated.
            else if (0 == String.Compare("CloudAlriTra", name, true))
            {
                if (null == m_AlriTraCloudService)
                {
                    return false;
                }
            }
            else if (0 == String.Compare("TalraNex", name, true))
            {
                if (null == m_TalraNexService)
                {
                    return false;
                }
            }
            else if(0 == String.Compare("OmniCloud", name, true))
            {
                if (null == m_OmnicloudService)
                {
                    return false;
                }
            }
            else if(0 == String.Compare("BranoZo", name, true))
            {
                if (null == m_BranoZoService)
                {
                    return false;
                }
            }
            // This check stands apart from the chain above. "datasource" matches none of that
            // chain's names, so only this branch applies to it.
            if (0 == String.Compare("datasource", name, true))
            {
                // The flag is a bool?. With true or null (unknown) the data source is supported
                // even without a gateway manager. Only an explicit false combined with a null
                // gateway manager gives false.
                bool? isSupported = ProductManager.GetInstance().IsFeatureSupported("video.decoder.x64");
                if ((isSupported == false) && (null == m_CloudMediaGatewayManager))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The four configuration overrides differ only in the action constant they pass to
        /// Execute.
        /// </summary>
        public override string ParamList(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.ParamList);
        }

        public override string SetParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.SetParams);
        }

        public override string ReloadParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.ReloadParams);
        }

        public override string SaveParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.SaveParams);
        }

        /// <summary>
        /// Attaches or detaches the same inherited m_GenericEventHandler on each service that was
        /// found. C# events keep duplicate handlers, so two calls with true subscribe twice and
        /// need two calls with false to detach fully.
        /// </summary>
        public override void ProcessEventRegistration(bool register)
        {
            if (null != m_CloudManager)
            {
                if (register)
                {
                    ((IService)m_CloudManager).OnEventFired += m_GenericEventHandler;
                }
                else
                {
                    ((IService)m_CloudManager).OnEventFired -= m_GenericEventHandler;
                }
            }

            if (null != m_CloudMediaGatewayManager)
            {
                if (register)
                {
                    ((IService)m_CloudMediaGatewayManager).OnEventFired += m_GenericEventHandler;
                }
                else
                {
                    ((IService)m_CloudMediaGatewayManager).OnEventFired -= m_GenericEventHandler;
                }
            }

            if (null != m_AlriTraCloudService)
            {
                if (register)
                {
                    ((IService)m_AlriTraCloudService).OnEventFired += m_GenericEventHandler;
                }
                else
                {
                    ((IService)m_AlriTraCloudService).OnEventFired -= m_GenericEventHandler;
                }
            }

            // These fields are already typed IService, so no cast is needed to reach the event.
            if (null != m_TalraNexService)
            {
                if (register)
                {
                    m_TalraNexService.OnEventFired += m_GenericEventHandler;
                }
                else
                {
                    m_TalraNexService.OnEventFired -= m_GenericEventHandler;
                }
            }

            if (null != m_OmnicloudService)
            {
                if (register)
                {
                    m_OmnicloudService.OnEventFired += m_GenericEventHandler;
                }
                else
                {
                    m_OmnicloudService.OnEventFired -= m_GenericEventHandler;
                }
            }

            if (null != m_BranoZoService)
            {
                if (register)
                {
                    m_BranoZoService.OnEventFired += m_GenericEventHandler;
                }
                else
                {
                    m_BranoZoService.OnEventFired -= m_GenericEventHandler;
                }
            }
        }

        public override void OnEventFired(string sender, string topic, EventArgs e)
        {
            // The cast requires e to be an EventManagerArgs. Any other type throws
            // InvalidCastException before the topic is checked.
            EventManagerArgs eventArgs = (EventManagerArgs)e;
            if (0 == String.Compare(topic, "CloudMediaGateway/StateChanged", true))
            {
                string type = Convert.ToString(eventArgs[EventArgsNames.Type]);
                string state = Convert.ToString(eventArgs[EventArgsNames.State]);

                StringBuilder sb = new StringBuilder();
                // For type "a" and state "b" the payload is <cloudstate type='a'>b</cloudstate>.
                // It is sent with the original topic under the event name cloudstatechanged.
                sb.Append("<cloudstate type='" + type + "'>" + state + "</cloudstate>");

                HttpEventManager.GetInstance().SendEvent(topic, "cloudstatechanged", sb.ToString(), e);
            }

            // This is not chained with else, but the two topics differ, so at most one branch
            // sends and other topics are ignored. The connection state is read through
            // eventArgs.Args and forwarded as plain text, without wrapping.
            if (0 == String.Compare(topic, "Cloud/ConnectionStateChanged", true))
            {
                HttpEventManager.GetInstance().SendEvent(topic, "cloudconnectionstatechanged", Convert.ToString(eventArgs.Args[EventArgsNames.ConnectionState]), e);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Helpers run in a fixed order: cloud, media gateway, AlriTra, TalraNex, OmniCloud,
        /// BranoZo. The reply is their outputs joined with no separator, and a helper with no
        /// matching components adds an empty string. An exception from a later helper stops the
        /// sequence, and actions already run by earlier helpers are not undone here.
        /// </summary>
        private string Execute(HttpContext context, HttpRequestArgs args, string action)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(ExecuteForCloud(context, args, action));
            sb.Append(ExecuteForCloudMediaGateway(context, args, action));
            sb.Append(ExecuteForCloudAlriTra(context, args, action));
            sb.Append(ExecuteForCloudTalraNex(context, args, action));
            sb.Append(ExecuteForCloudOmniCloud(context, args, action));
            sb.Append(ExecuteForBranoZo(context, args, action));
            return sb.ToString();
        }

        /// <summary>
        /// All the helpers follow the same pattern. They scan every request component, call
        /// ValidateService at each match, and create the transaction on the first match so that all
        /// matches share it. The action then runs once against the service. With no match, t stays
        /// null and no action runs.
        /// </summary>
        private string ExecuteForCloud(HttpContext context, HttpRequestArgs args, string action)
        {
            List<HttpComponent> components = args.HttpComponentList;

            HttpTransaction t = null;
            foreach (HttpComponent component in components)
            {
                // Both comparisons ignore case, the second under the invariant culture, and a name
                // must pass both to be enlisted.
                if (0 == String.Compare("cloud", component.Name, true) &&
                    0 == String.Compare("cloud", component.Name, true, System.Globalization.CultureInfo.InvariantCulture))
                {
                    // Validate service
                    ValidateService((IService)m_CloudManager);

                    if (null == t)
                    {
                        t = new HttpTransaction(args);
                    }

                    t.Enlist(component);
                }
            }

            if (null != t)
            {
                return ExecuteTransactionalConfigurationAction(t, action, (IService)m_CloudManager);
            }

            return String.Empty;
        }

        /// <summary>
        /// Follows the ExecuteForCloud pattern for components named "CloudAlriTra", compared
        /// ignoring case under the invariant culture.
        /// </summary>
        private string ExecuteForCloudAlriTra(HttpContext context, HttpRequestArgs args, string action)
        {
            List<HttpComponent> components = args.HttpComponentList;

            HttpTransaction t = null;
            foreach (HttpComponent component in components)
            {
                if (0 == String.Compare("CloudAlriTra", component.Name, true,
                    System.Globalization.CultureInfo.InvariantCulture))
                {
                    // Validate service
                    ValidateService((IService)m_AlriTraCloudService);

                    if (null == t)
                    {
                        t = new HttpTransaction(args);
                    }

                    t.Enlist(component);
                }
            }

            if (null != t)
            {
                return ExecuteTransactionalConfigurationAction(t, action, (IService)m_AlriTraCloudService);
            }

            return String.Empty;
        }

        /// <summary>
        /// Unlike the other helpers, this one enlists components under several names and depends on
        /// a product feature flag.
        /// </summary>
        private string ExecuteForCloudMediaGateway(HttpContext context, HttpRequestArgs args, string action)
        {
            List<HttpComponent> components = args.HttpComponentList;

            HttpTransaction t = null;
            foreach (HttpComponent component in components)
            {
                // Gateway names are always enlisted. Names starting with "DataSource_" (prefix
                // matched ignoring case) are enlisted only when the decoder feature is explicitly
                // unsupported, and every other name is skipped. Example: "DataSource_1" with the
                // feature reported true or null reaches continue and is not enlisted here.
                if ((0 == String.Compare("CloudMediaGatewayManager", component.Name, true)) ||
                    (0 == String.Compare("CloudMediaGateway", component.Name, true)))
                {
                    // Streaming related but not a DataSource
                }
                else if (component.Name.StartsWith("DataSource_", true, System.Globalization.CultureInfo.InvariantCulture))
                {
                    // The feature is queried again for every DataSource_ component rather than
                    // once per request.
                    bool? isSupported = ProductManager.GetInstance().IsFeatureSupported("video.decoder.x64");
                    // Unless 'video.decoder.x64' is known to be unsupported, transcoding is done
                    // out of process, so cloud should know nothing about DataSources
                    if (isSupported != false)
                    {
                        continue;
                    }
                }
                else
                {
                    continue;
                }

                // Validate service
                ValidateService((IService)m_CloudMediaGatewayManager);

                if (null == t)
                {
                    t = new HttpTransaction(args);
                }

                t.Enlist(component);
            }

            if (null != t)
            {
                return ExecuteTransactionalConfigurationAction(t, action, (IService)m_CloudMediaGatewayManager);
            }

            return String.Empty;
        }

        /// <summary>
        /// The TalraNex, OmniCloud and BranoZo helpers follow the same pattern, matching their
        /// exact name ignoring case. They pass the IService field directly, with no cast.
        /// </summary>
        private string ExecuteForCloudTalraNex(HttpContext context, HttpRequestArgs args, string action)
        {
            List<HttpComponent> components = args.HttpComponentList;

            HttpTransaction t = null;
            foreach (HttpComponent component in components)
            {
                if (0 == String.Compare("TalraNex", component.Name, true))
                {
                    // Validate service
                    ValidateService(m_TalraNexService);

                    if (null == t)
                    {
                        t = new HttpTransaction(args);
                    }

                    t.Enlist(component);
                }
            }

            if (null != t)
            {
                return ExecuteTransactionalConfigurationAction(t, action, m_TalraNexService);
            }

            return String.Empty;
        }

        private string ExecuteForCloudOmniCloud(HttpContext context, HttpRequestArgs args, string action)
        {
            List<HttpComponent> components = args.HttpComponentList;

            HttpTransaction t = null;
            foreach (HttpComponent component in components)
            {
                if (0 == String.Compare("OmniCloud", component.Name, true))
                {
                    // Validate service
                    ValidateService(m_OmnicloudService);

                    if (null == t)
                    {
                        t = new HttpTransaction(args);
                    }

                    t.Enlist(component);
                }
            }

            if (null != t)
            {
                return ExecuteTransactionalConfigurationAction(t, action, m_OmnicloudService);
            }

            return String.Empty;
        }

        private string ExecuteForBranoZo(HttpContext context, HttpRequestArgs args, string action)
        {
            List<HttpComponent> components = args.HttpComponentList;

            HttpTransaction t = null;
            foreach (HttpComponent component in components)
            {
                if (0 == String.Compare("BranoZo", component.Name, true))
                {
                    // Validate service
                    ValidateService(m_BranoZoService);

                    if (null == t)
                    {
                        t = new HttpTransaction(args);
                    }

                    t.Enlist(component);
                }
            }

            if (null != t)
            {
                return ExecuteTransactionalConfigurationAction(t, action, m_BranoZoService);
            }

            return String.Empty;
        }
        #endregion

        #region Private Members      
        /// <summary>
        /// Each field is set only in the constructor and may be null. Every use in this class
        /// follows a null check or a ValidateService call.
        /// </summary>
        private ICloudManager m_CloudManager;
        private ICloudMediaGatewayManager m_CloudMediaGatewayManager;
        private ICloudSyncClient m_AlriTraCloudService;
        /// <summary>
        /// Held as IService because only event subscription and generic configuration actions are
        /// used on these three.
        /// </summary>
        private IService m_TalraNexService;
        private IService m_OmnicloudService;
        private IService m_BranoZoService;        
        private ILogger m_Logger = IonLogger.GetInstance();
        #endregion

    }
}
