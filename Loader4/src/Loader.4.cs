/*
 * Starts a console process that hosts the Ion agent. Main registers a Windows console control
 * handler and an unhandled-exception logger, names the thread, then passes the arguments and a
 * LoaderApplication to IonAgent.Launch. Later console events reach the agent as Stop or Kill
 * calls.
 */
using Ion.Agent;
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Loader_4
{
    class LoaderApplication : ILoader
    {
        /// <summary>
        /// Keeps the delegate handed to native code reachable, so the garbage collector cannot
        /// reclaim it while Windows still holds the callback.
        /// </summary>
        static ConsoleEventHandlerDelegate s_ConsoleHandler;
        [DllImport("kernel32.dll")]
        static extern bool SetConsoleCtrlHandler(ConsoleEventHandlerDelegate handlerProc, bool add);


        [MTAThread]
        static void Main(string[] args)
        {
            s_ConsoleHandler = ConsoleEventHandler;
            SetConsoleCtrlHandler(s_ConsoleHandler, true);
            Console.WriteLine("Start the Loader : " + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"));
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            Thread.CurrentThread.Name = "Main";
            // Both handlers are registered before launch, so console events and crashes during the
            // agent's run are handled.
            IonAgent.Launch(args, new LoaderApplication(), false);
        }

        private static bool ConsoleEventHandler(ConsoleHandlerEventCode eventCode)
        {
            // Returning true marks the event handled; false passes it to the next handler, ending
            // with the default one that exits the process.
            switch (eventCode)
            {
                case ConsoleHandlerEventCode.CTRL_C_EVENT:
                case ConsoleHandlerEventCode.CTRL_BREAK_EVENT:
                    IonAgent.Stop();
                    return true;
                case ConsoleHandlerEventCode.CTRL_CLOSE_EVENT:
                    IonAgent.Kill();
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only logs the exception and one inner level; it does not stop termination when
        /// IsTerminating is true.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception exception = (Exception)e.ExceptionObject;
            Console.WriteLine("Handling exception type {0}", exception.GetType().Name);
            Console.WriteLine("Message is {0}", exception.Message);
            Console.WriteLine("Stack is {0}", exception.StackTrace);
            Console.WriteLine("IsTerminating is set to {0}", e.IsTerminating);
            if (exception.InnerException != null)
            {
                Exception innerException = exception.InnerException;
                Console.WriteLine("InnerException - Handling exception type {0}", innerException.GetType().Name);
                Console.WriteLine("InnerException - Message is {0}", innerException.Message);
                Console.WriteLine("InnerException - Stack is {0}", innerException.StackTrace);
                Console.WriteLine("InnerException - IsTerminating is set to {0}", e.IsTerminating);
            }
        }

        public void Shutdown()
        {

        }
    }

    delegate bool ConsoleEventHandlerDelegate(ConsoleHandlerEventCode eventCode);

    enum ConsoleHandlerEventCode : uint
    {
        /// <summary>
        /// Values mirror the Win32 control codes: 3 and 4 are skipped, so CTRL_SHUTDOWN_EVENT is 6.
        /// </summary>
        CTRL_C_EVENT = 0,
        CTRL_BREAK_EVENT,
        CTRL_CLOSE_EVENT,
        CTRL_LOGOFF_EVENT = 5,
        CTRL_SHUTDOWN_EVENT
    }
}
