/*
 * Connects Microsoft.Extensions.Logging to the Ion trace logger. AddIonLogger registers an
 * IonLoggerProvider singleton for one TraceModule, and the provider hands out one
 * IonLoggerExtensions per category name. Each logger builds a text message from its state, its
 * scopes and any exception, then forwards it to the shared IonLogger instance with a mapped
 * TraceLevel. The builder's minimum level is Trace and IsEnabled returns true, so this code
 * filters out no level.
 */
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using System;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.DependencyInjection;

namespace Ion.Framework.Helpers
{
    public static class IonLoggerFactoryExtensions
    {
        public static ILoggingBuilder AddIonLogger(this ILoggingBuilder builder, TraceModule traceModule)
        {
            // TryAddEnumerable skips the registration when an IonLoggerProvider descriptor is
            // already present, so a second call keeps the first TraceModule.
            builder.Services.TryAddEnumerable(ServiceDescriptor.Singleton<ILoggerProvider, IonLoggerProvider>(provider =>
                new IonLoggerProvider(traceModule)));
            builder.SetMinimumLevel(LogLevel.Trace);
            return builder;
        }
    }

    internal class IonLoggerExtensions : Microsoft.Extensions.Logging.ILogger
    {
        /// <summary>
        /// Static, so every logger instance writes to the same IonLogger.
        /// </summary>
        private static Ion.Framework.Logging.ILogger m_Logger = IonLogger.GetInstance();
        /// <summary>
        /// Scope stack for this logger; BeginScope pushes state, and disposing the returned object
        /// pops it.
        /// </summary>
        private IExternalScopeProvider m_ScopeProvider = new LoggerExternalScopeProvider();

        public IonLoggerExtensions(TraceModule traceModule, string name)
        {
            TraceModule = traceModule;
            Name = name;
        }

        public string Name { get; }

        public TraceModule TraceModule { get; }

        public IDisposable BeginScope<TState>(TState state)
        {
            return m_ScopeProvider.Push(state);
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            return true;
        }

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            System.IO.StringWriter stringWriter = new System.IO.StringWriter();
            // The state's own text is used rather than the formatter; for example, name App, event
            // 5 and state hello give "App[5] : hello".
            stringWriter.Write($"{Name}[{eventId.Id}] : {state}");
            // Each active scope is appended on its own line after " => ".
            m_ScopeProvider.ForEachScope((scope, sw) => sw.Write($"{Environment.NewLine} => {scope}"), stringWriter);
            if (exception != null)
            {
                stringWriter.Write(Environment.NewLine + " => ");
                // Continuation lines of the exception text are indented by four spaces so they
                // stay under the arrow.
                stringWriter.Write(exception.ToString().Replace(Environment.NewLine, Environment.NewLine + "    "));
            }

            m_Logger.Log(TraceModule, GetLevel(logLevel), stringWriter.ToString());
        }

        /// <summary>
        /// LogLevel.None maps to Internal, and any value not listed falls back to Verbose.
        /// </summary>
        private TraceLevel GetLevel(LogLevel loglevel)
        {
            switch (loglevel)
            {
                case LogLevel.Debug:
                    return TraceLevel.Debug;
                case LogLevel.Warning:
                    return TraceLevel.Warn;
                case LogLevel.Trace:
                    return TraceLevel.Diagnostic;
                case LogLevel.Information:
                    return TraceLevel.Info;
                case LogLevel.Error:
                    return TraceLevel.Error;
                case LogLevel.Critical:
                    return TraceLevel.Critical;
                case LogLevel.None:
                    return TraceLevel.Internal;
                default:
                    return TraceLevel.Verbose;
            }
        }
    }

    internal class IonLoggerProvider : ILoggerProvider
    {
        private readonly System.Collections.Concurrent.ConcurrentDictionary<string, IonLoggerExtensions> m_Loggers =
            new System.Collections.Concurrent.ConcurrentDictionary<string, IonLoggerExtensions>();

        public IonLoggerProvider(TraceModule traceModule)
        {
            TraceModule = traceModule;
        }

        public TraceModule TraceModule { get; }

        public Microsoft.Extensions.Logging.ILogger CreateLogger(string name)
        {
            // The same category name always returns the cached logger stored by the first
            // GetOrAdd.
            return m_Loggers.GetOrAdd(name, new IonLoggerExtensions(TraceModule, name));
        }

        /// <summary>
        /// Nothing is held that needs releasing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
