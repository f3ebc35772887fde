/*
 * Answers HTTP configuration requests (list, set, reload and save parameters) for extension
 * components by passing them to the service registered under the name "ExtensionManagerService".
 * Each of the four request handlers passes its action constant to Execute, which delegates to
 * ExecuteForExtension. That method picks out the request's components whose names start with
 * "extension", enlists them in one HttpTransaction, and hands the transaction, the action and the
 * manager service to ExecuteTransactionalConfigurationAction. The manager reference is looked up
 * once in the constructor and is shared by request handling and event registration. Events from
 * the manager can be subscribed and unsubscribed, but they are not acted on here.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Web.Core;
using Ion.Services.Web;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Ion.Services.Extensions
{
    //================================================================================
    /// <summary>
    /// This class handles HTTP request to list/get/set extension properties
    /// </summary>
    //================================================================================
    [DisplayName("Http Extension Service")]
    [Description("Http Extension Service")]
    [ServiceIdentifier("extension")]
    public class HttpExtensionService : HttpService
    {
        //================================================================================
        /// <summary>
        /// Constructor
        /// </summary>
        //================================================================================
        public HttpExtensionService() : base()
        {
            // Looked up by name once at construction and kept for the object's lifetime.
            // ProcessEventRegistration guards against it being null, and ServiceProvider adds
            // ExtensionManagerService only when both the "extensions" and "branozo" features are
            // supported.
            m_ExtensionService = ServiceManager.GetInstance().GetService("ExtensionManagerService");
        }

        //================================================================================
        /// <summary>
        /// 
        /// </summary>
        /// <param name="context"></param>
        /// <param name="args"></param>
        //================================================================================
        public override string ParamList(HttpContext context, HttpRequestArgs args)
        {
            // The four handlers differ only in the action constant they pass. The returned string
            // is whatever the transactional action produces, or empty when the request holds no
            // extension component.
            return Execute(context, args, HttpConfigurationTargetConstants.ParamList);
        }

        //================================================================================
        /// <summary>
        /// 
        /// </summary>
        /// <param name="context"></param>
        /// <param name="args"></param>
        //================================================================================
        public override string SetParams(HttpContext context, HttpRequestArgs args)
        {
            // Set requests follow the same filtering and transaction path as listing; only the
            // action name changes.
            return Execute(context, args, HttpConfigurationTargetConstants.SetParams);
        }

        //================================================================================
        /// <summary>
        /// 
        /// </summary>
        /// <param name="context"></param>
        /// <param name="args"></param>
        //================================================================================
        public override string ReloadParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.ReloadParams);
        }

        //================================================================================
        /// <summary>
        /// 
        /// </summary>
        /// <param name="context"></param>
        /// <param name="args"></param>
        //================================================================================
        public override string SaveParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.SaveParams);
        }

        //================================================================================
        /// <summary>
        /// 
        /// </summary>
        /// <param name="register"></param>
        //================================================================================
        public override void ProcessEventRegistration(bool register)
        {
            // With no manager service there is nothing to subscribe to, so the call does nothing
            // in either direction.
            if (m_ExtensionService != null)
            {
                if (register)
                {
                    // Subscribes the inherited generic handler. Calling with true twice adds it
                    // twice, because += on an event keeps duplicate delegates.
                    m_ExtensionService.OnEventFired += m_GenericEventHandler;
                }
                else
                {
                    m_ExtensionService.OnEventFired -= m_GenericEventHandler;
                }
            }
        }

        //================================================================================
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        //================================================================================
        public override void OnEventFired(string sender, string topicName, EventArgs e)
        {
        }

        //================================================================================
        /// <summary>
        /// Execute the action against a list of extension components
        /// </summary>
        /// <param name="context"></param>
        /// <param name="args"></param>
        /// <param name="action"></param>
        //================================================================================
        private string Execute(HttpContext context, HttpRequestArgs args, string action)
        {
            // There is only one append, so the output equals the string returned by
            // ExecuteForExtension.
            StringBuilder stringBuilder = new StringBuilder();

            // Execute extension specific action
            stringBuilder.Append(ExecuteForExtension(context, args, action));

            return stringBuilder.ToString();
        }

        //================================================================================
        /// <summary>
        /// Execute the action against a list of extension components
        /// </summary>
        /// <param name="context"></param>
        /// <param name="args"></param>
        /// <param name="action"></param>
        //================================================================================
        private string ExecuteForExtension(HttpContext context, HttpRequestArgs args, string action)
        {
            // Obtain a list of transactional components if any
            List<HttpComponent> httpComponents = args.HttpComponentList;
            // Created lazily, so a request with no matching component never opens a transaction
            // and the method returns an empty string.
            HttpTransaction transaction = null;

            // The match is a case-insensitive prefix test using the invariant culture:
            // "Extension.Foo" and "extensionX" match, but "myExtension" does not. A component
            // whose Name is null throws NullReferenceException here.
            foreach (HttpComponent httpComp in httpComponents.Cast<HttpComponent>().Where(httpComp => httpComp.Name.StartsWith("extension", true, CultureInfo.InvariantCulture)))
            {
                // Validation runs once for each matching component, before it is enlisted, so it
                // runs only when there is work for the manager.
                ValidateService(m_ExtensionService);

                if (transaction == null)
                {
                    transaction = new HttpTransaction(args);
                }

                // All matching components join the single transaction created on the first match,
                // so they are all executed by the one call below.
                transaction.Enlist(httpComp);
            }

            if (transaction != null)
            {
                // The action constant decides what the shared helper does with the enlisted
                // components. Its string result goes back to the HTTP handler unchanged.
                return ExecuteTransactionalConfigurationAction(transaction, action, m_ExtensionService);
            }

            return string.Empty;
        }

        //================================================================================
        // Private members
        //================================================================================
        private readonly IService m_ExtensionService = null;
        private readonly ILogger m_Logger = IonLogger.GetInstance();
    }
}
