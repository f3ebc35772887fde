using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Ion.Framework.Helpers;

namespace Ion.Framework
{
	/// <summary>
	/// Static helpers that resolve the application's folders relative to the install root and guard
	/// access to private data stores.
	/// </summary>
	public sealed class EnvironmentInfo
	{
		private const string AltetixKey = "Altetix";
		private const string UserKey = "Username";
		private const string PasswordKey = "Password";
		private const string AuthorityKey = "Authority";
		private const string ConfigurationKey = "Configuration";
		private const string AppBaseKey = "AppBase";
		private const string XPathSite = "agent/site/directory/endpoint";
		private const string XPathAgent = "agent";
		private const string DestinationAttribute = "destination";
		private const string EndpointAttribute = "endpoint";

		private EnvironmentInfo() {}

		#region Platform Selection

		/// <summary>
		/// Returns true if the OS Platform is Windows
		/// </summary>
		/// <returns></returns>
		public static bool IsWindowsPlatform()
		{
			switch (System.Environment.OSVersion.Platform)
			{
				case PlatformID.Win32S:
				case PlatformID.Win32Windows:
				case PlatformID.Win32NT:
				case PlatformID.WinCE:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Returns true if the OS Platform is Unix
		/// </summary>
		/// <returns></returns>
		public static bool IsUnixPlatform()
		{
			if (PlatformID.Unix == System.Environment.OSVersion.Platform)
			{
				return true;
			}
			return false;
		}

		#endregion

		/// <summary>
		/// Returns an Array with the Logical System drive letters names
		/// </summary>
		/// <returns></returns>
		public static string[] GetSystemDrives()
		{
			return System.Environment.GetLogicalDrives();
		}

		/// <summary>
		/// Returns a list of IonDriveInfo with the Logical System drives with information
		/// </summary>
		/// <returns></returns>
		public static List<IonDriveInfo> GetSystemDrivesInfo()
		{
			return IonDriveInfo.GetDrives();
		}

		/// <summary>
		/// Returns an IonDriveInfo object with the information about the system drive,
		/// specified with driveLogicalPath parameter. If the drive is not found, it will
		/// return null.
		/// </summary>
		/// <param name="driveLogicalPath"></param>
		/// <returns></returns>
		public static IonDriveInfo GetSystemDrivesInfo(string driveLogicalPath)
		{
			if (!(string.IsNullOrEmpty(driveLogicalPath)))
			{
				List<IonDriveInfo> drivesInfo = IonDriveInfo.GetDrives();
				foreach (IonDriveInfo driveinfo in drivesInfo)
				{
					if (driveinfo.Name == driveLogicalPath)
					{
						return driveinfo;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the direcotry where the SDK Kit (passport upgrade file) is unzipped.
		/// </summary>
		/// <returns></returns>
		public static DirectoryInfo GetAVCardSharedDirectory()
		{
			// Fixed absolute path, not derived from the install root.
			return new DirectoryInfo(@"C:\tftproot\ionapp_4");
		}

		/// <summary>
		/// Returns the name of the direcotry where the SDK Kit (passport upgrade file) is unzipped.
		/// </summary>
		/// <returns></returns>
		public static string GetAVCardSharedDirectoryName()
		{
			return "ionapp_4";
		}

		/// <summary>
		/// Return the Root Directory where we are running the application.
		/// Null if the path calculation throws an exception.
		/// </summary>
		/// <returns></returns>
		public static DirectoryInfo GetRootDirectory()
		{
			DirectoryInfo rootDir = null;
			try
			{
				rootDir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Parent;
			}
			catch
			{
			}

			return rootDir;
		}

        /// <summary>
        /// Returns the ionappDirectory
        /// </summary>
        /// <returns></returns>
        public static DirectoryInfo GetIonAppDirectory()
        {
            // Like most getters here, this throws NullReferenceException if GetRootDirectory
            // returned null.
            return new DirectoryInfo(System.IO.Path.Combine(GetRootDirectory().FullName, Constants.IonAppDir));
        }

		/// <summary>
		/// Returns the ionDataDirectory
		/// </summary>
		/// <returns></returns>
		public static DirectoryInfo GetIonDataDirectory()
		{
			return new DirectoryInfo(System.IO.Path.Combine(GetRootDirectory().FullName, Constants.IonDataDir));
        }
        /// <summary>
		/// Returns the ScriptsDirectory for the Scritping System
		/// </summary>
        /// <returns></returns>
        public static DirectoryInfo GetScriptsDirectory()
        {
            // Created on first use; any failure to create it goes to the caller.
            DirectoryInfo scriptsDirectory = new DirectoryInfo(System.IO.Path.Combine(GetIonDataDirectory().FullName, Constants.ScriptsDir));
            try
            {
                if (scriptsDirectory != null && !scriptsDirectory.Exists)
                {
                    scriptsDirectory.Create();
                }
            }
            catch (Exception)
            {
                throw;
            }

            return scriptsDirectory;
        }

        /// <summary>
        /// Return the FW Update directory 
        /// </summary>
        /// <returns></returns>
        public static DirectoryInfo GetIonFwUpdDirectory()
        {
            return new DirectoryInfo(System.IO.Path.Combine(GetRootDirectory().FullName, Constants.IonFwUpdDir));
        }

        /// <summary>
        /// Returns the folder of the tools shipped beside the agent (bin/tools).
        /// </summary>
        public static DirectoryInfo GetBinToolsDirectory()
        {
            return new DirectoryInfo(System.IO.Path.Combine(GetRootDirectory().FullName, Constants.BinToolsDir));
        }

        /// <summary>
        /// Returns the path of the support file of the production folder, which lists the
        /// manufacturer's packages (packages/MP version="...").
        /// </summary>
        public static string GetSupportFilePath()
        {
            return System.IO.Path.Combine(GetIonProdDirectory().FullName, Constants.SupportFile);
        }

        /// <summary>
        /// Return the production directory 
        /// </summary>
        /// <returns></returns>
        public static DirectoryInfo GetIonProdDirectory()
        {
            return new DirectoryInfo(System.IO.Path.Combine(GetRootDirectory().FullName, Constants.IonProdDir));
        }

        /// <summary>
        /// Return the production server directory 
        /// </summary>
        /// <returns></returns>
        public static DirectoryInfo GetIonProdServerDirectory()
        {
            return new DirectoryInfo(System.IO.Path.Combine(GetIonProdDirectory().FullName, Constants.IonProdServerDir));
        }

        /// <summary>
        /// Returns the Bin Directory 
        /// </summary>
        /// <returns></returns>
        public static DirectoryInfo GetBaseDirectory()
		{
			return new DirectoryInfo(System.IO.Path.Combine(GetRootDirectory().FullName, Constants.BinDir));
		}

		/// <summary>
		/// Returns the directory of the plugin assemblies (discovery protocols), which are built
		/// beside the agent's own assemblies.
		/// </summary>
		public static DirectoryInfo GetPluginsDirectory()
		{
			return GetBaseDirectory();
		}

		/// <summary>
		/// Returns the  thirdapart Directory 
		/// </summary>
		/// <returns></returns>
		public static DirectoryInfo GetThirdPartiesDirectory()
		{
			return new DirectoryInfo(System.IO.Path.Combine(GetRootDirectory().FullName, Constants.ThirdPartiesDir));
		}

		/// <summary>
		/// Returns the ConfigurationDirectory
		/// </summary>
		/// <returns></returns>
		public static DirectoryInfo GetConfigurationDirectory()
		{
			DirectoryInfo currentDir = EnvironmentInfo.GetRootDirectory();
			if (null != currentDir)
			{
				return new DirectoryInfo(System.IO.Path.Combine(GetRootDirectory().FullName, Constants.ConfigurationDir));
			}
			return null;
		}

		/// <summary>
		/// Returns the path to the given sub-directory within the ConfigurationDirectory
		/// </summary>
		/// <param name="subDirectory"></param>
		/// <returns></returns>
		public static DirectoryInfo GetConfigurationDirectory(string subDirectory)
		{
			DirectoryInfo dir = GetConfigurationDirectory();
			try
			{
				if (null != dir)
				{
					dir = new DirectoryInfo(System.IO.Path.Combine(dir.FullName, subDirectory));
					if (!dir.Exists)
					{
						dir.Create();
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
			return dir;
		}

        /// <summary>
        /// Returns the wwwroot
        /// </summary>
        /// <returns></returns>
        public static DirectoryInfo GetWebDirectory()
        {
            return new DirectoryInfo(System.IO.Path.Combine(GetRootDirectory().FullName, Constants.WwwDir));
        }

        /// <summary>
        /// Name of the folder of the video archive under each archive base path.
        /// </summary>
        public static readonly string IonVideoArchive = "IonVideoArchive";

        /// <summary>
        /// OEM files of this device that replace the product's own (iondata/oem).
        /// </summary>
        public static DirectoryInfo GetOemOverrideDirectory()
        {
            return new DirectoryInfo(System.IO.Path.Combine(GetIonDataDirectory().FullName, Constants.OemDir));
        }

        /// <summary>
        /// OEM web pages that replace the product's own (www/oem).
        /// </summary>
        public static DirectoryInfo GetAppOemOverrideDirectory()
        {
            return new DirectoryInfo(System.IO.Path.Combine(GetWebDirectory().FullName, Constants.OemDir));
        }

        /// <summary>
        /// The certificate store of the device's users (iondata/certificates), one folder per role.
        /// </summary>
        public static DirectoryInfo GetUserCertificateDirectory()
        {
            return new DirectoryInfo(System.IO.Path.Combine(GetIonDataDirectory().FullName, Constants.UserCertificatesDir));
        }

        /// <summary>
        /// The first data partition (iondata0), where the platform keeps its environment files.
        /// </summary>
        public static DirectoryInfo GetIonData0Directory()
        {
            return new DirectoryInfo(System.IO.Path.Combine(GetRootDirectory().FullName, Constants.IonData0Dir));
        }

        /// <summary>
        /// Returns the DataBase working directory
        /// </summary>
        /// <returns></returns>
        public static DirectoryInfo GetDatabaseDirectory()
        {
            // Creates the folder if missing, so a failure to create surfaces as an exception from
            // this getter.
            DirectoryInfo databaseStoragePath = new DirectoryInfo(System.IO.Path.Combine(GetRootDirectory().FullName, Constants.IonDatabaseDir));
            if (!databaseStoragePath.Exists)
            {
                databaseStoragePath.Create();
            }

            return databaseStoragePath;
        }

        /// <summary>
        /// Returns the Media Store
        /// </summary>
        /// <returns></returns>
        public static DirectoryInfo GetMediaStoreDirectory()
		{
			DirectoryInfo currentDir;
			// Passes false for forceStorage; a null store folder leaves this method returning
			// null.
			currentDir = GetPrivateDataStoreDirectory(new Guid(Constants.CommonStoreId), /*bForceStorage*/false);
			if (null != currentDir)
			{
				currentDir = new DirectoryInfo(System.IO.Path.Combine(currentDir.FullName, Constants.MediaStoreDir));
				if (!System.IO.Directory.Exists(currentDir.FullName))
				{
					System.IO.Directory.CreateDirectory(currentDir.FullName);
				}
			}

			return currentDir;
		}

		/// <summary>
		/// Deprecated, do not use
		/// </summary>
		/// <param name="resourceName"></param>
		/// <returns></returns>
		public static DirectoryInfo GetResourceDirectory(string resourceName)
		{
			return new DirectoryInfo(System.IO.Path.Combine(GetBaseDirectory().FullName, resourceName));
		}

		/// <summary>
		/// Returns the info about the internal storage on the board
		/// </summary>
		/// <param name="forceStorage"></param>
		/// <returns></returns>
		private static DirectoryInfo GetInternalStoragePath(Boolean forceStorage)
		{
			DirectoryInfo di = null;
			BoardInfoString storage = new BoardInfoString();
			BoardInfoBoardCpuInfo localCpu = new BoardInfoBoardCpuInfo(BoardInfoBoard.BOARDINFO_BOARD_LOCAL, BoardInfoCpu.BOARDINFO_CPU_LOCAL);

			{
                uint storageCount = BoardInfoWrapper.GetStorageDeviceCount(localCpu);
                for (uint i = 0; i < storageCount; i++)
                {
                    if (BoardInfoStorageDeviceType.BOARDINFO_STORAGE_INTERNAL_CARD == BoardInfoWrapper.GetStorageDeviceType(localCpu, i) ||
                        BoardInfoStorageDeviceType.BOARDINFO_STORAGE_INFERRED == BoardInfoWrapper.GetStorageDeviceType(localCpu, i))
                    {
                        // Get Storage Path and store if don't found any other path
                        if (BoardInfoWrapper.GetStorageDevicePath(localCpu, i, ref storage))
                        {
                            // The value "auto" means the storage path is derived from the install
                            // root.
                            if (storage.value == "auto")
                            {
                                try
                                {
                                    di = GetRootDirectory();
                                    storage.value = di.FullName;
                                    while (storage.value.Contains(Constants.IonDeviceDir))
                                    {
                                        di = di.Parent;
                                        storage.value = di.FullName;
                                    }
                                    if (BoardInfoWrapper.IsStorageDevicePathPresent(ref storage))
                                    {
                                        di = new DirectoryInfo((string)storage);
                                    }
                                }
                                catch
                                {
                                    di = null;
                                }
                            }
                            else if (BoardInfoWrapper.IsStorageDevicePathPresent(ref storage))
                            {
                                di = new DirectoryInfo((string)storage);
                            }
                        }
                    }
                }
            }

			// Falls back to the data folder only when the caller forces a storage location.
			if (null == di)
			{
				if (forceStorage)
				{
					di = GetIonDataDirectory();
				}
			}

			return di;
		}

		// Semaphore to ensure that operations on the private data store are atomic
        private static Semaphore ms_PrivateDataStoreLock = new Semaphore(1, 1);

		/// <summary>
		/// Managed thread ID of the current lock owner, or -1; lets a thread that already holds the
		/// lock call GetPrivateDataStoreDirectory without blocking on itself.
		/// </summary>
		private static int		 ms_PrivateDataStoreLockThreadId = -1;

		/// <summary>
		/// Wait for access of the private data store.
		/// </summary>
		/// <returns></returns>
		public static bool GetPrivateDataStoreLock()
		{
			// Blocks with no timeout. The semaphore has no thread affinity, so a second call from
			// the same thread deadlocks.
			bool isGettingLock = ms_PrivateDataStoreLock.WaitOne();

			if (isGettingLock)
			{
				// Set the managed thread ID that owns the semaphore.
				ms_PrivateDataStoreLockThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
			}

			return isGettingLock;
		}

		/// <summary>
		/// Release control over the private data store.
		/// </summary>
		public static void ReleasePrivateDataStoreLock()
		{
			// Reset the thread ID that gives control
			ms_PrivateDataStoreLockThreadId = -1;

			// Must pair with one successful GetPrivateDataStoreLock; an extra Release exceeds the
			// maximum count of 1 and throws.
			ms_PrivateDataStoreLock.Release();
		}

		/// <summary>
		/// Returns the private data store directory according with the given GUID.
		/// </summary>
		/// <param name="storeId"></param>
		/// <param name="forceStorage"></param>
		/// <returns></returns>
		public static DirectoryInfo GetPrivateDataStoreDirectory(Guid storeId, Boolean forceStorage)
		{
			DirectoryInfo playlistsStoragePath = null;

			// Check to see if we've already owned the lock:
			bool doneGettingLock = (ms_PrivateDataStoreLockThreadId == Thread.CurrentThread.ManagedThreadId);

			// By default assume we got the lock, if we didn't get it then
			// we don't want to release it later or else we'll cause problems.
			bool acquiredLock = true;

			// If we haven't previously gotten the lock, then we have to get it first.
			if ( ! doneGettingLock )
			{
				acquiredLock = ms_PrivateDataStoreLock.WaitOne();
			}

			// Only do operations if we have the lock - othewise we will be overwriting the
			// GUID's and causing problems.
			if (acquiredLock)
			{
				bool useStorageDir = true;
                DirectoryInfo storeRootDir = EnvironmentInfo.GetIonDataDirectory();
                
                if ( null == storeRootDir )
				{
					useStorageDir = false;
				}

				if (useStorageDir && (Guid.Empty == storeId))
				{
					useStorageDir = false;
					playlistsStoragePath = storeRootDir;
				}

				if (useStorageDir)
				{
					playlistsStoragePath = new DirectoryInfo( Path.Combine(storeRootDir.FullName, Constants.ApplicationDataDir) );
					// Create a unique GUID directory
					playlistsStoragePath = new DirectoryInfo( Path.Combine(playlistsStoragePath.FullName, storeId.ToString()) );

					// If we fail to create, we don't really care.
					if (!playlistsStoragePath.Exists)
					{
						try
						{
							// A failure to create is ignored; the returned DirectoryInfo may point
							// to a missing folder.
							Directory.CreateDirectory(playlistsStoragePath.FullName);
						}
						catch
						{
						}
					}
				}

				// Release the semaphore, only if we acquierd the lock
				if (!doneGettingLock)
				{
					ms_PrivateDataStoreLock.Release();
				}
			}

			return playlistsStoragePath;
		}

		/// <summary>
		/// Returns the private data store directory of the given GUID, on the internal storage when
		/// there is one.
		/// </summary>
		public static DirectoryInfo GetPrivateDataStoreDirectory(Guid storeId)
		{
			return GetPrivateDataStoreDirectory(storeId, false);
		}

		/// <summary>
		/// Returns the volatile store of the given GUID: a folder under the system's temporary folder
		/// that needs no data storage and does not outlive the machine's session. Created if missing.
		/// </summary>
		public static DirectoryInfo GetPrivateTmpDataStoreDirectory(Guid storeId)
		{
			DirectoryInfo tmpStore = new DirectoryInfo(Path.Combine(Path.GetTempPath(), Constants.TmpDataStoreDir, storeId.ToString()));
			if (!tmpStore.Exists)
			{
				tmpStore.Create();
			}

			return tmpStore;
		}

		/// <summary>
		/// Deletes the files of the private data store and of the volatile store of the given GUID.
		/// Their folders stay: the services make them at their start (media store, sysinfo, export)
		/// and keep their own content there.
		/// </summary>
		public static void CleanupStore(Guid storeId)
		{
			DirectoryInfo[] stores = new DirectoryInfo[]
			{
				GetPrivateDataStoreDirectory(storeId, false),
				new DirectoryInfo(Path.Combine(Path.GetTempPath(), Constants.TmpDataStoreDir, storeId.ToString()))
			};
			foreach (DirectoryInfo store in stores)
			{
				if (store == null || !store.Exists)
				{
					continue;
				}

				foreach (FileInfo file in store.GetFiles())
				{
					file.Delete();
				}
			}
		}

		/// <summary>
		/// Returns the version of the .NET Framework the agent runs on: the installed version read from
		/// the registry on Windows, elsewhere the framework version the runtime implements for the
		/// agent (the target framework of the started program).
		/// </summary>
		public static IonVersion GetNetFrameworkVersionInstalled()
		{
			string version = null;
			if (IsWindowsPlatform())
			{
				using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full"))
				{
					version = key?.GetValue("Version") as string;
				}
			}
			else
			{
				System.Reflection.Assembly entry = System.Reflection.Assembly.GetEntryAssembly() ?? typeof(EnvironmentInfo).Assembly;
				object[] attributes = entry.GetCustomAttributes(typeof(System.Runtime.Versioning.TargetFrameworkAttribute), false);
				if (attributes.Length > 0)
				{
					// ".NETFramework,Version=v4.8"
					string name = ((System.Runtime.Versioning.TargetFrameworkAttribute)attributes[0]).FrameworkName;
					int index = name.IndexOf("Version=v", StringComparison.Ordinal);
					if (index >= 0)
					{
						version = name.Substring(index + "Version=v".Length);
					}
				}
			}

			Version parsed;
			if (version == null || !Version.TryParse(version, out parsed))
			{
				parsed = Environment.Version;
			}

			return new IonVersion(parsed.Major, parsed.Minor, Math.Max(0, Math.Min(parsed.Build, 255)), 0);
		}

		/// <summary>
		/// Returns the private data store direcotry according with its type.
		/// </summary>
		/// <param name="objType"></param>
		/// <param name="forceStorage"></param>
		public static DirectoryInfo GetPrivateDataStoreDirectory(Type objType, Boolean forceStorage)
		{
			if (null == objType)
			{
				throw new ArgumentNullException("objType");
			}


			// Search the base type hierarchy until we get a Guid.

			// Find a GUID for this type and look at any ancestors.
			object[] attributes;
			System.Runtime.InteropServices.GuidAttribute guidAttrib;
			Type objBaseType;
			do
			{
				attributes = objType.GetCustomAttributes(typeof(System.Runtime.InteropServices.GuidAttribute), /*inherit*/false);
				if (attributes.Length > 0)
				{
					guidAttrib = (System.Runtime.InteropServices.GuidAttribute) attributes[0];
					return EnvironmentInfo.GetPrivateDataStoreDirectory(new System.Guid(guidAttrib.Value), forceStorage);
				}

				// Look at base class, if any
				objBaseType = objType.BaseType;
				
				objType = objBaseType;
				
				
			} while (null != objBaseType);
			

			// With no GUID anywhere in the hierarchy, a new random GUID is used, so each call maps
			// to a different folder.
			return EnvironmentInfo.GetPrivateDataStoreDirectory(System.Guid.NewGuid(), forceStorage);
		}

		/// <summary>
		/// Returns the file path for the Configuration File of the Version Info
		/// </summary>
		/// <returns></returns>
		public static string GetConfigurationFilePath()
		{
			DirectoryInfo configDirectory = EnvironmentInfo.GetConfigurationDirectory();
			if (null != configDirectory)
			{
				FileInfo fi = new FileInfo(System.IO.Path.Combine(EnvironmentInfo.GetConfigurationDirectory().FullName, Constants.ConfigurationFile));
				return fi.FullName;
			}

			return null;
		}

		/// <summary>
		/// Sees if the local storage is present
		/// </summary>
		/// <returns></returns>
		public static bool IsLocalStoragePresent()
		{
			BoardInfoBoardCpuInfo localBoardCpuInfo = BoardInfoWrapper.GetLocalCpuId();

			return BoardInfoWrapper.IsStorageDevicePresent(localBoardCpuInfo, 0);
		}
    }
}
