using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Ports.Common;

namespace Ion.Services.Ports.Interpreter
{
    /// <summary>
    /// Derived classes supply ProcessReceivedMessage and feed m_MessagesToProcess; this class owns
    /// the single worker that drains that queue.
    /// </summary>
    public abstract class BaseInterpreter : IDisposable
    {
        #region Members
        /// <summary>
        /// The source of data this interpreter will interpret for; this is just used for debugging
        /// purposes, and to make the logging easier to work out
        /// </summary>
        private readonly string m_Source = string.Empty;

        /// <summary>
        /// Tracks the thread id the interpreter thread was created with; this allows us to control 
        /// the creation and termination of the thread
        /// </summary>
        private int m_InterpreterThreadId = -1;

        /// <summary>
        /// Controls the processing loop for the interpreter thread; by setting this to false the 
        /// thread will exit
        /// </summary>
        private bool m_InterpreterLoop = true;

        /// <summary>
        /// Handler for when the iterpreter thread is shut down
        /// </summary>
        private ThreadManagerStopHandler m_InterpreterThreadStopHandler;

        /// <summary>
        /// Stores messages that need to be processed by the interpreter
        /// </summary>
        protected SampleBlockingQueue<IInterpreterMessage> m_MessagesToProcess = new SampleBlockingQueue<IInterpreterMessage>();

        /// <summary>
        /// If true then all sent and received messages will be logged
        /// </summary>
        protected bool m_LogActive = false;

        /// <summary>
        /// Place holder for the source of data for this interpreter
        /// </summary>
        protected SerialPortInterpreterSource m_DataSource;

        #endregion

        #region Abstract Methods
        /// <summary>
        /// Process a received message 
        /// </summary>
        /// <returns>Can return zero or more responses</returns>
        protected abstract List<IInterpreterResponseMessage> ProcessReceivedMessage(IInterpreterMessage Message);

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public BaseInterpreter(string Source)
        {
            // The source must be set before StartInterpreter, since the thread tag is built from
            // it.
            m_Source = Source;

            // Start the interpreter thread up
            StartInterpreter();
        }

        public void Dispose()
        {
            // Dispose only stops the worker; messages still queued stay unprocessed, and calling
            // it again does nothing because the thread id is then -1.
            this.StopInterpreter();
        }

        #region Events

        public event NewInterpreterMessageEvent NewInterpreterMessage;

        public event InterpreterDataToSend DataToSend;

        // Event Handlers
        protected void SendData(byte[] Data)
        {
            if (this.DataToSend != null)
            {
                // The length is passed as uint alongside the array so listeners need not read it
                // themselves.
                this.DataToSend(Data, (uint)Data.Length);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// This is used to control logging inside the interpreter
        /// </summary>
        public bool LogActive
        {
            get { return m_LogActive; }
            set { m_LogActive = value; }
        }

        /// <summary>
        /// Get the type of this interpreter
        /// </summary>
        public SerialPortInterpreterType InterpreterType
        {
            get
            {
                // Always GENERIC here; the property is not virtual, so a derived class cannot
                // change what callers see through this base type.
                return SerialPortInterpreterType.GENERIC;
            }
        }

        public SerialPortInterpreterSource DataSource
        {
            get
            {
                return m_DataSource;
            }
            set
            {
                m_DataSource = value;
            }
        }

        #endregion

        #region Thread Definitions

        /// <summary>
        /// Start up the interpreter thread; this thread processes messages and 
        /// publishes them to the messaging infrastructure
        /// </summary>
        private void StartInterpreter()
        {
            // Check if we have thread stop handler already, if we do then assume that we have a running
            // thread as well
            if (m_InterpreterThreadStopHandler == null)
            {
                // Setup a thread monitoring hander
                m_InterpreterThreadStopHandler = new ThreadManagerStopHandler(InterpreterThreadStop);
            }

            // If the thread Id is -1 then the thread needs to be created; when we close this port
            // the thread will be terminated, the thread Id will then be -1, if we then open the port
            // again the thread needs to be created again
            if (m_InterpreterThreadId == -1)
            {
                // Control this thread with a loop
                m_InterpreterLoop = true;

                // The tag only names the thread for the thread manager and logs; with an empty
                // source it is just "Inter_".
                string tag = String.Format("Inter_{0}", m_Source);

                // Start the thread off
                m_InterpreterThreadId = ThreadManager.GetInstance().CreateThread(tag, InterpreterThread,
                                                                                  true,
                                                                                  m_InterpreterThreadStopHandler);
            }
        }

        /// <summary>
        /// Stop the interpreter thread
        /// </summary>
        private void StopInterpreter()
        {
            // Only stop the thread if we have a valid thread Id
            if (m_InterpreterThreadId != -1)
            {
                // Force the thread loop to break
                m_InterpreterLoop = false;

                // Try and stop the thread, we'll give it 1/2 second, if it doesnt shutdown we will leave it to the thread
                // monitor to completely close it
                ThreadManager.GetInstance().StopThread(m_InterpreterThreadId, 500);

                // Indicate that we have no thread
                m_InterpreterThreadId = -1;
            }
        }

        /// <summary>
        /// Handle an interpreter thread stop; this is only ever called if we dont
        /// manage to gracefully stop the thread using the thread loop in this file
        /// if this happens we just want to exit; this only happens when the whole
        /// application is being closed
        /// </summary>
        /// <param name="threadId"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool InterpreterThreadStop(int threadId, Exception e)
        {
            // Returning true tells the thread manager the stop was requested through
            // StopInterpreter; false means the thread ended while the loop was still meant to run.
            if (m_InterpreterLoop == false)
            {
                // we have stopped gracefully, no problem then
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Interpreter Thread; processes messages in the message queue and sends the result to 
        /// the application messaging infrastructure
        /// </summary>
        private void InterpreterThread()
        {
            while (m_InterpreterLoop)
            {
                try
                {
                    // The 200 ms timeout bounds how long a stop request waits here; with no
                    // message the loop rechecks m_InterpreterLoop, so StopInterpreter's 500 ms
                    // wait is normally enough for the thread to exit.
                    IInterpreterMessage message = m_MessagesToProcess.DequeueBlock(200);

                    if (message != null)
                    {
                        List<IInterpreterResponseMessage> responseMessages = ProcessReceivedMessage(message);


                        // ProcessReceivedMessage may return an empty list; a null return throws on
                        // Count and is only logged by the catch below.
                        if (responseMessages.Count > 0)
                        {
                            if (this.NewInterpreterMessage != null)
                            {
                                // Only the first response is announced to listeners, and it is
                                // cast to IInterpreterPublicMsg; a response that does not
                                // implement it throws here and the rest of this message's
                                // responses are not sent.
                                this.NewInterpreterMessage(responseMessages[0]);
                            }
                        }

                        // Every response, including the announced first one, is serialized and
                        // sent in list order; with no DataToSend subscriber the responses are
                        // dropped, not kept.
                        foreach (IInterpreterResponseMessage  responseMessage in responseMessages)
                        {
                            if (this.DataToSend != null)
                            {
                                var data = responseMessage.Serialize();
                                this.DataToSend(data, (uint)data.Length);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // The catch sits inside the loop so one failing message is logged and the
                    // thread carries on with the next one rather than ending.
                    IonLogger.GetInstance().Log(TraceModule.FRAMEWORK, e);
                }
            }
        }

        #endregion
    }
}
