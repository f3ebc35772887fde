/*
 * Starts the agent process: on Unix it defaults the time zone to UTC and starts a background
 * thread that waits for SIGINT or SIGTERM, then launches the agent with this object as its loader.
 * A received signal becomes a console event code, and ConsoleEventHandler stops the agent for it.
 */
using System;
using System.Threading;
using Ion.Agent;
using Ion.Framework;
using Mono.Unix;
using Mono.Unix.Native;

namespace Loader
{    
    internal class LoaderApplication : ILoader
    {
        [MTAThread]
        static void Main(string[] args)
        {
            // TZ is set only when absent, so a value already in the environment is kept.
            if (Ion.Framework.EnvironmentInfo.IsUnixPlatform() &&
                    Environment.GetEnvironmentVariable("TZ") == null)
            {
                Environment.SetEnvironmentVariable("TZ", "UTC");
            }

            Console.WriteLine("Start the Loader : " + DateTime.Now.ToString("yyyy-MM-ddTHH.mm.ss.fff"));
            // Registered before the signal thread and the launch, so unhandled exceptions from
            // either are logged.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            Thread.CurrentThread.Name = "Main";
            if (Ion.Framework.EnvironmentInfo.IsUnixPlatform())
            {
                // No console control handler here: Ctrl-C (SIGINT) and SIGTERM reach ConsoleEventHandler.
                UnixSignal[] signals = { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) };
                // WaitAny returns the index of the signal that fired, so 0 (SIGINT) maps to
                // CTRL_C_EVENT and 1 (SIGTERM) to CTRL_CLOSE_EVENT. The thread handles one signal
                // and ends, and as a background thread it does not keep the process alive.
                new Thread(() => ConsoleEventHandler(UnixSignal.WaitAny(signals) == 0 ? ConsoleHandlerEventCode.CTRL_C_EVENT : ConsoleHandlerEventCode.CTRL_CLOSE_EVENT)) { IsBackground = true, Name = "Signals" }.Start();
            }
            IonAgent.Launch(args, new LoaderApplication(), false);
        }

        private static bool ConsoleEventHandler(ConsoleHandlerEventCode eventCode)
        {
            // Returns true once the agent is asked to stop; the logoff and shutdown codes fall to
            // default and return false.
            switch (eventCode)
            {
                case ConsoleHandlerEventCode.CTRL_C_EVENT:
                case ConsoleHandlerEventCode.CTRL_BREAK_EVENT:
                case ConsoleHandlerEventCode.CTRL_CLOSE_EVENT:
                    IonAgent.Stop();
                    return true;
                default:
                    return false;
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = (Exception)e.ExceptionObject;
            Console.WriteLine("Handling exception type {0}", ex.GetType().Name);
            Console.WriteLine("Message is {0}", ex.Message);
            Console.WriteLine("Stack is {0}", ex.StackTrace);
            Console.WriteLine("IsTerminating is set to {0}", e.IsTerminating);
            // Prints only one level of inner exception.
            if(ex.InnerException != null)
            {
                Console.WriteLine("InnerException - Handling exception type {0}", ex.InnerException.GetType().Name);
                Console.WriteLine("InnerException - Message is {0}", ex.InnerException.Message);
                Console.WriteLine("InnerException - Stack is {0}", ex.InnerException.StackTrace);
                Console.WriteLine("InnerException - IsTerminating is set to {0}", e.IsTerminating);
            }
        }
#region ILoader Interface Implementation
        public void Shutdown()
        {
        }
#endregion
    }
}
