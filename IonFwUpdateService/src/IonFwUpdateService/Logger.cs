/*
 * Appends one timestamped line per message to a log file under a fixed data folder and creates the
 * subfolders on demand. Messages are dropped silently when the root data folder is missing.
 */
using System;
using System.IO;
using System.Threading;
namespace IonFwUpdateService
{
    public class Logger: IDisposable
    {
        #region Private Data Members
        readonly object m_LockObject = new object();
        StreamWriter m_SWLogger = null;
        /// <summary>
        /// Size in bytes above which the file is deleted and recreated empty before the next
        /// append.
        /// </summary>
        const int c_LogGroomingSize = 500000; 
        const string c_IonData = @"C:\IonDevice\iondata";
        const string c_ApplicationData = "applicationdata";
        const string c_FwPrivateStore = "FD5F48BE-D7B4-4f8e-BE72-460B70154363";
        const string c_FwUpdateLogsFile = "FwUpdateLogs.txt";
        #endregion Private methods


        #region Public methods
        public void Log(string message)
        {
            // The path and folders are recomputed and checked on every call.
            string sFile = GetLogFilePath();
            if (string.IsNullOrEmpty(sFile))
            {
                // A null path means the root folder is missing or applicationdata could not be
                // created, so the message is lost.
                return;
            }
            // grooming
            if (File.Exists(sFile))
            {
                FileInfo fileInfo = new FileInfo(sFile);
                // A file over the limit is reset before this message is written, so the new
                // message starts the fresh file.
                if (fileInfo.Length > c_LogGroomingSize)
                {
                    // remove existing file
                    File.Delete(sFile);
                    // recreate an empty text file
                    File.CreateText(sFile).Dispose();
                }
            }
            // Only the append is under the lock; the size check and reset above run outside it.
            lock (m_LockObject)
            {
                // The line format is a UTC timestamp with milliseconds and a Z suffix, then the
                // managed thread id, then the message, separated by double tabs.
                File.AppendAllText(sFile, string.Format("time={0}\t\tthread.id={1}\t\t{2}{3}",
                    DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
                    Thread.CurrentThread.ManagedThreadId.ToString(),
                    message, Environment.NewLine));
            }
        }
        
        /// <summary>
        /// Builds root\applicationdata\&lt;store folder&gt;\FwUpdateLogs.txt and returns null while
        /// the root folder is absent.
        /// </summary>
        private static string GetLogFilePath()
        {
            string sFile = null;

            if (Directory.Exists(c_IonData))
            {
                var ApplicationPath = Path.Combine(c_IonData, c_ApplicationData);
                if (!Directory.Exists(ApplicationPath))
                {
                    try
                    {
                        Directory.CreateDirectory(ApplicationPath);
                    }
                    catch
                    {
                        return null;
                    }
                }

                if (Directory.Exists(ApplicationPath))
                {
                    ApplicationPath = Path.Combine(ApplicationPath, c_FwPrivateStore);
                    if (!Directory.Exists(ApplicationPath))
                    {
                        // Unlike the applicationdata step, a failure here is not caught and
                        // escapes Log.
                        Directory.CreateDirectory(ApplicationPath);
                    }

                    sFile = Path.Combine(ApplicationPath, c_FwUpdateLogsFile);
                }

                else
                {
                    return null;
                }

            }

            return sFile;
        }
        #endregion Public methods

        #region Dispose
        /// <summary>
        /// Closes and clears the writer only when disposing and when a writer is held.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && this.m_SWLogger != null)
            {
                this.m_SWLogger.Close();
                this.m_SWLogger.Dispose();
                this.m_SWLogger = null;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion Dispose
    }
}
