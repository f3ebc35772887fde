/*
 * Wraps a CloudClientProvider in a public client: connection lifecycle, property access and event
 * sending are forwarded to the provider, while its connection-status and desired-property events
 * are relayed to this client's own events. Connect subscribes to the provider's events and Close
 * unsubscribes them, with an m_IsClosed flag so that only the first Close after a Connect does the
 * work. RegisterFuncs scans an object for methods marked with CloudFuncAttribute and turns each
 * into a typed delegate. A runtime-dispatched overload then wraps the delegate in a CloudFunc that
 * converts exceptions into status results before handing it to the provider. m_Funcs tracks
 * registered names, so reusing a name replaces the earlier registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Client.Capabilities.CommandEvent;
using Ion.Cloud.Client.Messages.Events;
using Microsoft.Extensions.Logging;

namespace Ion.Cloud.Client
{
    public class CloudClient : IDisposable
    {
        //
        // Public interface

        public event Action<CloudConnectionStatus> ConnectionStatusChanged;

        public event Action DesiredPropertiesChanged;

        /// <summary>
        /// Write-only: the handler is stored directly on the provider rather than kept by this
        /// client.
        /// </summary>
        internal Func<CommandEventMessage, CancellationToken, Task> OnCommandEventReceived
        {
            set => m_Provider.OnCommandEventReceived = value;
        }

        internal CloudClient(CloudClientProvider provider)
        {
            m_Provider = provider ?? throw new ArgumentNullException(nameof(provider));
            // Uses the process-wide LoggerProvider, which falls back to an unconfigured
            // LoggerFactory if none was set before this client was built.
            m_Logger = LoggerProvider.GetInstance().LoggerFactory.CreateLogger("CloudClient");
        }

        public async Task Connect(CancellationToken token = default(CancellationToken))
        {
            try
            {
                // Handlers are attached before awaiting the provider's Connect, so status changes
                // raised during the connect itself already reach ConnectionStatusChanged.
                m_Provider.ConnectionStatusChanged += OnConnectionStatusChanged;
                m_Provider.DesiredPropertiesChanged += OnDesiredPropertiesChanged;
                await m_Provider.Connect(token);
            }
            finally
            {
                // Cleared in finally, so even a failed connect marks the client open, and a later
                // Close still unsubscribes the handlers and closes the provider.
                m_IsClosed = false;
            }
        }

        public CloudConnectionStatus ConnectionStatus => m_Provider.ConnectionStatus;

        public async Task Close(CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                // Skipped when already closed, so a second Close, or a Close before any Connect,
                // only keeps the flag set.
                if (!m_IsClosed)
                {
                    m_Provider.ConnectionStatusChanged -= OnConnectionStatusChanged;
                    m_Provider.DesiredPropertiesChanged -= OnDesiredPropertiesChanged;
                    await (m_Provider?.Close(cancellationToken));
                }
            }
            finally
            {
                // Set in finally, so a provider Close that throws still leaves the client marked
                // closed.
                m_IsClosed = true;
            }
        }

        public void Dispose()
        {
            // Only disposes the provider; it neither runs Close nor unsubscribes the relayed
            // handlers.
            m_Provider?.Dispose();
        }

        public void RegisterFuncs(object obj) {
            if(obj == null)
                throw new ArgumentNullException(nameof(obj));
            
            var cloudFuncAttributeType = typeof(CloudFuncAttribute);

            // Only non-public instance methods are scanned, so a public method with the attribute
            // is ignored; inherit is false, so the attribute must sit on the method itself.
            var methods = obj.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(m => m.IsDefined(cloudFuncAttributeType, false));
            
            foreach (var method in methods)
            {
                var attribute = (CloudFuncAttribute) method.GetCustomAttribute(cloudFuncAttributeType);
                // Only the first parameter decides the delegate type.
                var paramater = method.GetParameters().FirstOrDefault();
                // An empty or null Name falls back to the method name, e.g. [CloudFunc(Name =
                // "reboot")] on Restart() registers "reboot", while a plain [CloudFunc] on
                // GetLevel() registers "GetLevel".
                var name = string.IsNullOrEmpty(attribute.Name) ? method.Name : attribute.Name;
                
                Type funcType;
                // Maps the signature to a delegate type, e.g. int GetLevel() gives Func<int>, void
                // Reset() gives Action, bool Apply(Config c) gives Func<Config, bool>, and void
                // Set(Config c) gives Action<Config>.
                if (paramater == null)
                {
                    if (method.ReturnType != typeof(void))   //Func
                        funcType = typeof(Func<>).MakeGenericType(method.ReturnType);
                    else   //Action
                        funcType = typeof(Action);
                }
                else
                {
                    if (method.ReturnType != typeof(void))   //Func<T>
                        funcType = typeof(Func<,>).MakeGenericType(paramater.ParameterType, method.ReturnType);
                    else   //Action<T>
                        funcType = typeof(Action<>).MakeGenericType(paramater.ParameterType);
                }

                // The delegate is bound to obj, so it keeps a reference to that instance.
                var del = method.CreateDelegate(funcType, obj);
                
                //dynamicly register the func
                if(m_Funcs.Contains(name)) //unregister if already registered
                    UnregisterFuncInternal(name);
                // The dynamic cast picks the RegisterFuncInternal overload at run time from del's
                // concrete type, e.g. a Func<Config, bool> goes to RegisterFuncInternal<Config,
                // bool>.
                RegisterFuncInternal(name, (dynamic)del);
            }
        }

        /// <summary>
        /// Resolves names exactly as RegisterFuncs does; names not in m_Funcs are skipped, so
        /// calling it twice is harmless. Removal goes by name only, so a func of the same name
        /// registered from another object is removed too.
        /// </summary>
        public void UnregisterFuncs(object obj) {
            if(obj == null)
                throw new ArgumentNullException(nameof(obj));
            
            var cloudFuncAttributeType = typeof(CloudFuncAttribute);

            var methods = obj.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(m => m.IsDefined(cloudFuncAttributeType, false));
            
            foreach (var method in methods)
            {
                var attribute = (CloudFuncAttribute) method.GetCustomAttribute(cloudFuncAttributeType);
                var parameter = method.GetParameters().FirstOrDefault();
                var name = string.IsNullOrEmpty(attribute.Name) ? method.Name : attribute.Name;
 
                //unregister the func if registered
                if(m_Funcs.Contains(name))
                    UnregisterFuncInternal(name);
            }
        }

        /// <summary>
        /// These members forward straight to the provider without checking m_IsClosed or the
        /// connection status.
        /// </summary>
        public async Task UpdateReportedProperty(JsonObject updates)
        {
            await m_Provider.UpdateProperties(updates);
        }
        
        public JsonObject GetDesiredProperties()
        {
            return m_Provider.GetDesiredProperties();
        }
        
        public JsonObject GetReportedProperties()
        {
            return m_Provider.GetReportedProperties();
        }

        internal async Task SendCommandEvent(CommandEventMessage message, CancellationToken token)
        {
            await m_Provider.SendCommandEvent(message, token);
        }

        internal async Task SendEvent(Ion.Cloud.Client.Messages.Events.Event msg, CancellationToken cancellationToken = default(CancellationToken))
        {
            await m_Provider.SendEvent(msg, cancellationToken);
        }
        
        //
        // Private interface
        
        private readonly ILogger m_Logger;
        /// <summary>
        /// Names currently registered through this client, consulted only to decide whether a name
        /// must be unregistered first.
        /// </summary>
        private readonly List<string> m_Funcs = new List<string>();
        private readonly CloudClientProvider m_Provider;
        private readonly object m_EventsLock = new object();
        /// <summary>
        /// Starts true, so Close before the first Connect neither unsubscribes nor closes the
        /// provider.
        /// </summary>
        private bool m_IsClosed = true;

        private void OnConnectionStatusChanged(CloudConnectionStatus status)
        {
            ConnectionStatusChanged?.Invoke(status);
        }

        private void OnDesiredPropertiesChanged()
        {
            DesiredPropertiesChanged?.Invoke();
        }

        
        //
        // Internal stuff
        
            
        private void RegisterFuncInternal<TResult>(string name, Func<TResult> callback)
        {
            // The incoming argument p is ignored; the return value becomes a success result with
            // status 200.
            var func = new CloudFunc((p) =>
            {
                var result = callback();
                return new CloudFuncResult(result);
            });
            RegisterFuncInternal(name, null, typeof(TResult), func);
        }

        private void RegisterFuncInternal(string name, Action callback)
        {
            // Returns an empty success result: status 200 and a null Result.
            var func = new CloudFunc((p) =>
            {
                callback();
                return new CloudFuncResult();
            });
            RegisterFuncInternal(name, null, null, func);
        }
        
        private void RegisterFuncInternal<TParam,TResult>(string name, Func<TParam, TResult> callback)
        {
            var func = new CloudFunc((p) =>
            {
                // The cast needs the provider to pass an object already of TParam; a mismatch
                // throws InvalidCastException, which the wrapper in RegisterFuncInternal turns
                // into status 500.
                var result = callback((TParam)p);
                return new CloudFuncResult(result);
            });
            RegisterFuncInternal(name, typeof(TParam), typeof(TResult), func);
        }

        private void RegisterFuncInternal<TParam>(string name, Action<TParam> callback)
        {
            var func = new CloudFunc((p) =>
            {
                callback((TParam)p);
                return new CloudFuncResult();
            });
            RegisterFuncInternal(name, typeof(TParam), null, func);
        }

        /// <summary>
        /// Every typed overload ends here. The given func is wrapped once more so that no exception
        /// from user code reaches the provider, and the name is recorded before the provider
        /// registration is made.
        /// </summary>
        private void RegisterFuncInternal(string name, Type paramType, Type resultType, CloudFunc cloudFunc)
        {
            m_Logger.LogInformation("RegisterFuncInternal : " + name);
            m_Funcs.Add(name);
            var func = new CloudFunc( (p) =>
            {
                try
                {
                    return cloudFunc(p);
                }
                catch (CloudFuncException e)
                {
                    // The CloudFuncException's own status, which is 500 unless set through its
                    // status constructor, and its message go back to the caller.
                    return new CloudFuncResult(e.Status, e.Message);
                }
                catch (Exception e)
                {
                    // Any other exception is logged with the func's name and returned as a bare
                    // 500 with no message or result.
                    m_Logger.LogError(e, "Func " + name + " : Unexpected Exception");
                    return new CloudFuncResult(500);
                }
            });
            
            m_Provider.RegisterFunc(name, paramType, resultType, func);
        }

        private void UnregisterFuncInternal(string name)
        {
            m_Logger.LogInformation("UnregisterFuncInternal : " + name);
            m_Funcs.Remove(name);
            m_Provider.UnregisterFunc(name);
        }
    }

    /// <summary>
    /// Base for the transport behind CloudClient: subclasses implement the abstract operations and
    /// raise events through the protected virtual methods below.
    /// </summary>
    abstract class CloudClientProvider : IDisposable
    {
        //
        // Public interface

        public abstract void Dispose();

        public event Action<CloudConnectionStatus> ConnectionStatusChanged;
        
        public event Action DesiredPropertiesChanged;
        
        internal Func<CommandEventMessage, CancellationToken, Task> OnCommandEventReceived { get; set; }

        /// <summary>
        /// Only code inside this assembly, such as a subclass, can update the status.
        /// </summary>
        public CloudConnectionStatus ConnectionStatus { get; internal set; }

        //
        // Interface for cloud client
        
        internal abstract Task Close(CancellationToken cancellationToken = default(CancellationToken));
        internal abstract Task Connect(CancellationToken cancellationToken = default(CancellationToken));
        internal abstract void RegisterFunc(string name, Type paramType, Type resultType, CloudFunc callback);
        internal abstract void UnregisterFunc(string name);
        internal abstract Task SendCommandEvent(CommandEventMessage commandEventMessage, CancellationToken token);
        internal abstract Task SendEvent(Ion.Cloud.Client.Messages.Events.Event msg, CancellationToken cancellationToken = default(CancellationToken));
        internal abstract Task UpdateProperties(JsonObject updates);
        internal abstract JsonObject GetDesiredProperties();
        internal abstract JsonObject GetReportedProperties();
        
        //
        // Internal stuff
        
        protected virtual void OnConnectionStatusChanged(CloudConnectionStatus status)
        {
            // Subclasses call these to raise events; CloudClient attaches its handlers in Connect
            // and detaches them in Close.
            ConnectionStatusChanged?.Invoke(status);
        }

        protected virtual void OnDesiredPropertiesChanged()
        {
            DesiredPropertiesChanged?.Invoke();
        }

    }
}
