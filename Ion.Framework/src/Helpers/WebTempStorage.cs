using System;
using System.Threading;
using System.IO;
using System.Collections.Generic;

namespace Ion.Framework.Helpers
{
	public class WebTempStorage
    {
        private struct WebTempStorageInfo
        {
            public string WebPath;
            public string FilePath;
            public DateTime Expiration;
            public UInt32 UseCount;
        }

		/// <summary>
		/// Each key is a relative web path, and adding the same path again replaces its entry.
		/// </summary>
		private static Dictionary<string, WebTempStorageInfo> ms_Storage = new Dictionary<string, WebTempStorageInfo>();
        private static Mutex ms_StorageLock = new Mutex();

        private static int ms_CleanupThread = -1;

		public static void AddFile(string relWebPath, string filePath)
		{
            WebTempStorageInfo info = new WebTempStorageInfo();
            info.WebPath = relWebPath;
            info.FilePath = filePath;
            info.Expiration = DateTime.MaxValue;
            // UInt32.MaxValue marks an unlimited use count, and DateTime.MaxValue marks no expiry.
            info.UseCount = UInt32.MaxValue;

            lock (ms_StorageLock)
            {
                ms_Storage[relWebPath] = info;
            }

            // start cleanup thread if its not already started
            StartWebTempStorage();
		}

        public static void AddFile(string relWebPath, string filePath, DateTime expiration)
        {
            WebTempStorageInfo info = new WebTempStorageInfo();
            info.WebPath = relWebPath;
            info.FilePath = filePath;
            info.Expiration = expiration;
            info.UseCount = UInt32.MaxValue;

            lock (ms_StorageLock)
            {
                ms_Storage[relWebPath] = info;
            }

            // start cleanup thread if its not already started
            StartWebTempStorage();
        }

        public static void AddFile(string relWebPath, string filePath, UInt32 useCount)
        {
            WebTempStorageInfo info = new WebTempStorageInfo();
            info.WebPath = relWebPath;
            info.FilePath = filePath;
            info.Expiration = DateTime.MaxValue;
            info.UseCount = useCount;

            lock (ms_StorageLock)
            {
                ms_Storage[relWebPath] = info;
            }

            // start cleanup thread if its not already started
            StartWebTempStorage();
        }

        public static void AddFile(string relWebPath, string filePath, DateTime expiration, UInt32 useCount)
        {
            WebTempStorageInfo info = new WebTempStorageInfo();
            info.WebPath = relWebPath;
            info.FilePath = filePath;
            info.Expiration = expiration;
            info.UseCount = useCount;

            lock (ms_StorageLock)
            {
                ms_Storage[relWebPath] = info;
            }

            // start cleanup thread if its not already started
            StartWebTempStorage();
        }

		public static void RemoveFile(string relWebPath, bool deleteFile)
		{
            lock (ms_StorageLock)
            {
                if (ms_Storage.ContainsKey(relWebPath))
                {
                    if (deleteFile)
                    {
                        WebTempStorageInfo info = ms_Storage[relWebPath];
                        File.Delete(info.FilePath);
                    }

                    ms_Storage.Remove(relWebPath);
                }
            }
		}

		/// <summary>
		/// This returns an empty string when the path is not registered. Each lookup uses up one
		/// limited use.
		/// </summary>
		public static string GetFile(string relWebPath)
		{
            string path = string.Empty;

            lock (ms_StorageLock)
            {
                if (ms_Storage.ContainsKey(relWebPath))
                {
                    WebTempStorageInfo info = ms_Storage[relWebPath];

                    // if a use count is set, use it
                    if (info.UseCount != UInt32.MaxValue)
                    {
                        // decrement by 1
                        info.UseCount = info.UseCount - 1;

                        // schedule file for deletion 5 seconds from now
                        if (info.UseCount == 0)
                            info.Expiration = DateTime.Now + new TimeSpan(0, 0, 5);

                        // The info struct is a copy, so it has to be written back for the change
                        // to stay.
                        ms_Storage[relWebPath] = info;
                    }

                    path = info.FilePath;
                }
            }

            return path;
		}

        // starts the web temp storage (cleanup) thread to delete old temporary files
        public static void StartWebTempStorage()
        {
            // The -1 check happens without holding the lock.
            if (ms_CleanupThread == -1)
            {
                // start cleanup thread
                ms_CleanupThread = ThreadManager.GetInstance().CreateThread("WebTempStorage", WebTempStorageThread, true);
            }
        }

        public static void StopWebTempStorage()
        {
            if (ms_CleanupThread != -1)
            {
                lock (ms_StorageLock)
                {
                    ThreadManager.GetInstance().StopThread(ms_CleanupThread, 1);
                    ms_CleanupThread = -1;
                }
            }
        }
        
        // on a separate thread, periodically check expired files
		public static void WebTempStorageThread()
		{
            // Expired entries are collected first, because the dictionary cannot be changed while
            // it is being enumerated.
            List<WebTempStorageInfo> outdatedFiles = new List<WebTempStorageInfo>();

            while (true)
            {
                // this is not the high precision
                Thread.Sleep(1000 * 5);
                lock (ms_StorageLock)
                {
                    foreach (WebTempStorageInfo info in ms_Storage.Values)
                    {
                        // if expired, get all outdated files
                        if (DateTime.Now > info.Expiration)
                        {
                            outdatedFiles.Add(info);
                        }
                    }

                    // if there were any outdated files
                    foreach (WebTempStorageInfo info in outdatedFiles)
                    {
                        // remove external relative web path to both temporary file and information
                        try
                        {
                            RemoveFile(info.WebPath, true);
                        }
                        catch (IOException)
                        {
                            // file still in use; the entry stays and is tried again on the next pass
                        }
                        catch (UnauthorizedAccessException)
                        {
                            // file not deletable now; the entry stays and is tried again on the next pass
                        }
                    }

                    outdatedFiles.Clear();
                }
            }
		}
    }
}
