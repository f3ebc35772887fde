using System;
using System.Collections.Generic;
using System.Management;
using Ion.Framework.Logging;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Value type, so copies are independent. UserName may be DOMAIN\UserName or a bare name; with
    /// several backslashes only the first two segments are used when permissions are assigned.
    /// </summary>
    public struct Win32User
    {
        /// <summary>
        /// Has a DOMAIN\UserName format
        /// </summary>
        private string userName;

        private bool allowRead;
        private bool allowFullControl;

        /// <summary>
        /// User Name to be set on Share. Has a DOMAIN\UserName format
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// Indicates if this user has read rights
        /// </summary>
        public bool AllowRead
        {
            get { return allowRead; }
            set { allowRead = value; }
        }

        /// <summary>
        /// Indicates if this user has full control rights
        /// </summary>
        public bool AllowFullControl
        {
            get { return allowFullControl; }
            set { allowFullControl = value; }
        }
    }

    /// <summary>
    /// Copies of this struct share one UsersList instance, because the list is a reference.
    /// </summary>
    public struct Win32ShareInfo
    {
        public string ShareName { get; set; }
        public List<Win32User> UsersList { get; set; }
    }

    /// <summary>
    /// Static helpers over WMI Win32_Share, Win32_LogicalShareSecuritySetting and Win32_Account.
    /// Every query value is escaped before it is placed inside a quoted WQL literal.
    /// </summary>
    public class Win32Share
    {
        #region Private Fields

        // NTFS NT_ACE Mask permission definition. 
        private const uint NTFS_READ = 0x00120089;
        private const uint NTFS_CHANGE = 0x001301bf;
        private const uint NTFS_FULLCONTROL = 0x001f01ff;

        #endregion

        /// <summary>
        /// Create a user controlled share on windows
        /// </summary>
        /// <param name="sharePath">Path to Share</param>
        /// <param name="shareName">Share Name</param>
        /// <param name="shareDescription">Description for the Share</param>
        /// <param name="users">List of users to be set on this Share. If user list is empty then default permissions are set</param>
        /// <param name="shareUNCPath">Unified naming convention path.</param>
        /// <param name="warnings">Warning messages associated with the share creation. Example-Invalid permissions for users.</param>
        /// <returns></returns>
        public static bool CreateDirectoryShare(string sharePath, string shareName, string shareDescription, Win32User[] users, ref string shareUNCPath, ref string[] warnings)
        {
            // Validation failures escape as ArgumentException. Any other exception is swallowed
            // and the method returns false, leaving warnings and shareUNCPath as the caller passed
            // them.
            try
            {
                if (sharePath == null || sharePath == string.Empty)
                {
                    throw new ArgumentException("Share path cannot be empty");
                }

                if (!System.IO.Directory.Exists(sharePath))
                {
                    throw new ArgumentException("Share path has to be a valid folder");
                }

                if (shareName == null || shareName == string.Empty)
                {
                    throw new ArgumentException("Share name cannot be empty");
                }

                // A name already used by a share at any path is rejected before WMI is called.
                if (!IsShareNameAvailable(shareName))
                {
                    throw new ArgumentException("Share name is not available");
                }

                // A null list is rejected, but an empty array is allowed and leaves the share with
                // default permissions.
                if (users == null)
                {
                    throw new ArgumentException("User list cannot be null");
                }

                List<string> allWarnings = new List<string>();

                ManagementClass win32ManagementClass = new ManagementClass("Win32_Share");
                ManagementBaseObject inParams = win32ManagementClass.GetMethodParameters("Create");

                //Initialize Security descriptor
                ManagementClass winNTSecurityDescriptor = new ManagementClass("Win32_SecurityDescriptor");

                //For the following flags. See http://msdn.microsoft.com/en-us/library/windows/desktop/aa394402%28v=vs.85%29.aspx

                // SE_SERVER_SECURITY = 0x0008, specifies whether inheritable ACEs are present in the DACL. If this flag is not set, the Win32_DACL is not inherited by a child instance of the object.
                winNTSecurityDescriptor.Properties["ControlFlags"].Value = 0x0008;

                inParams["Path"] = sharePath;
                inParams["Name"] = shareName;
                inParams["Description"] = shareDescription;
                inParams["Type"] = 0x0; // Disk Drive.,
                inParams["Access"] = winNTSecurityDescriptor;

                ManagementBaseObject output = win32ManagementClass.InvokeMethod("Create", inParams, null);

                // A non-zero ReturnValue falls through to return false without setting warnings or
                // shareUNCPath.
                if (output != null && (uint)output.Properties["ReturnValue"].Value == 0)
                {
                    //Shared Path in UNC format i.e. \\MyComputerName\ShareName
                    shareUNCPath = string.Format(@"\\{0}\{1}", Environment.MachineName, shareName);

                    //share created successfully. Set permissions
                    if (users != null &&
                        users.Length > 0)
                    {
                        string[] permissionWarnings = null;
                        // The share already exists at this point. If assigning permissions returns
                        // false, the share is not removed, and the caller still gets false.
                        bool permissionStatus = AssignPermissionsToUsers(shareName, users, ref permissionWarnings);

                        if (permissionWarnings != null)
                        {
                            allWarnings.AddRange(permissionWarnings);
                        }

                        warnings = allWarnings.ToArray();
                        return permissionStatus;
                    }
                    else
                    {
                        string warning = "No valid usernames given. Default permissions set.";
                        allWarnings.Add(warning);
                        IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, warning);
                        warnings = allWarnings.ToArray();

                        //No user permissions to set. Default permissions set. Return
                        return true;
                    }
                }
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// Assign permissions to users on this Share. This rights set here are ACL rights on the folder the share points to
        /// </summary>
        /// <param name="shareName"></param>
        /// <param name="users"></param>
        /// <param name="warnings"></param>
        public static bool AssignPermissionsToUsers(string shareName, Win32User[] users, ref string[] warnings)
        {
            // Returns false when the share's security setting or descriptor cannot be read or written;
            // warnings is then left unchanged. Unknown users only add warnings, and the result
            // stays true.
            List<string> allwarnings = new List<string>();

            ManagementObject shareSecuritySetting = GetSharedFolderSecuritySettingObject(shareName);

            if (shareSecuritySetting == null)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, "The shared folder with given name ({0}) does not exist", shareName);
                return false;
            }

            ManagementBaseObject outParams = shareSecuritySetting.InvokeMethod("GetSecurityDescriptor", null, null);

            if (outParams == null)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, "Error extracting security descriptor of the shared path {0}.", shareName);
                return false;
            }

            int returnValue = Convert.ToInt32(outParams.Properties["ReturnValue"].Value);

            if (returnValue != 0)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, "Error extracting security descriptor of the shared path {0}. Error Code{1}.", shareName, returnValue.ToString());
                return false;
            }

            ManagementBaseObject descriptor = (System.Management.ManagementBaseObject)outParams.Properties["Descriptor"].Value;

            //acl - for "Access Control list. Holds a list of ACE process's which define the access to the particular resource
            List<ManagementObject> aclList = new List<ManagementObject>();

            for (int ctr = 0; ctr < users.Length; ctr++)
            {
                //Get Domain\UserName out of users array
                string domain = string.Empty;
                string userName = string.Empty;

                //Split domain\user
                SplitUserName(users[ctr].UserName, ref domain, ref userName);

                //===================Obtain user's sid=============
                ManagementObject userAccount = GetUserAccountObject(domain, userName);

                if (userAccount != null)
                {
                    //create a trustee object with "SystemName = 'security principal user' user's domain" AND "Name = 'security principal user' name" AND user's sid
                    ManagementObject userSid = new ManagementObject(string.Format("Win32_SID.SID='{0}'", (string)userAccount.Properties["SID"].Value));
                    // Loads the SID instance's properties, which CreateTrustee reads
                    // (BinaryRepresentation, SidLength, SID).
                    userSid.Get();

                    ManagementObject trusteeObj = CreateTrustee(domain, userName, userSid);

                    ManagementObject ace;

                    // Always an allow entry. Full control wins over read, and a user with neither
                    // flag gets an entry with access mask 0.
                    ace = CreateAccessControlEntry(trusteeObj, false, users[ctr].AllowRead, users[ctr].AllowFullControl);

                    aclList.Add(ace);
                }
                else
                {
                    string warningMessage = "The user with Domain-'" + domain + "' and Name-'" + userName +
                                            "' could not be found. No permissions set for the user";
                    allwarnings.Add(warningMessage);
                    IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, warningMessage);
                }
            }

            if (aclList.Count > 0)
            {
                // Replaces the whole DACL rather than appending to it, so entries for accounts not
                // in users are dropped from the share.
                descriptor.Properties["DACL"].Value = aclList.ToArray();
                
                //write back to the security descriptor
                ManagementBaseObject baseObjectForSetSecurityDescriptor = shareSecuritySetting.GetMethodParameters("SetSecurityDescriptor");
                baseObjectForSetSecurityDescriptor["Descriptor"] = descriptor;
                ManagementBaseObject setResult = shareSecuritySetting.InvokeMethod("SetSecurityDescriptor", baseObjectForSetSecurityDescriptor, null);

                if (setResult == null || Convert.ToInt32(setResult.Properties["ReturnValue"].Value) != 0)
                {
                    IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, "Error writing security descriptor of the shared path {0}.", shareName);
                    return false;
                }
            }
            else
            {
                //No user permissions to set. Default permissions set.
                string warningMessage = "No valid usernames given. Default permissions set.";
                allwarnings.Add(warningMessage);
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, warningMessage);
            }

            warnings = allwarnings.ToArray();

            return true; 
        }

        /// <summary>
        /// Throws on a null or empty name. Returns false when no share has that name or when Delete
        /// reports a non-zero ReturnValue.
        /// </summary>
        public static bool RemoveShare(string shareName)
        {
            if (shareName == null || shareName == string.Empty)
            {
                throw new ArgumentException("shareName cannot be empty");
            }

            ManagementObject sharedFolder = GetSharedFolderObject(shareName);

            if (sharedFolder != null)
            {
                ManagementBaseObject outParams = sharedFolder.InvokeMethod("Delete", null, null);

                if (outParams != null)
                {
                    uint returnValue = (uint)outParams.Properties["ReturnValue"].Value;

                    if (returnValue == 0)
                    {
                        return true;
                    }
                }
            }
            else
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, "Share with name '{0}' does not exist. Count not delete share", shareName);
            }
            return false;
        }

        public static bool IsShareNameAvailable(string shareName)
        {
            bool shareNameAvailable = true;

            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_Share where Name = '" + EscapeWqlValue(shareName) + "'");
            ManagementObjectCollection results = searcher.Get();

            //Share With same name found
            if (results.Count > 0)
            {
                shareNameAvailable = false;
            }

            return shareNameAvailable;
        }

        /// <summary>
        /// Returns true only when a share with this name already points at this path.
        /// </summary>
        public static bool IsShareNameAvailableAtPath(string shareName, string path)
        {
            bool shareNameAvailableAtPath = false;

            // to search share with Backslash needs to be replaced with double backslash: \ --> \\
            path = path.Replace(@"\", @"\\").Replace("'", @"\'");

            // The path was escaped just above in the same way EscapeWqlValue escapes, so it must
            // not be escaped again. For example, C:\Data is already C:\\Data here.
            string query = "Select * from Win32_Share where Name = '" + EscapeWqlValue(shareName) + "' and Path = '" + path + "'";
            IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Debug, "Verify share for : {0}", query);
            
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
            ManagementObjectCollection results = searcher.Get();

            IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Debug, "Number of share found : {0}", results.Count);

            //Share With same name found
            if (results.Count > 0)
            {
                shareNameAvailableAtPath = true;
            }

            return shareNameAvailableAtPath;
        }

        /// <summary>
        /// Get a list of share names associated with this path
        /// </summary>
        /// <returns>Win32ShareInfo array</returns>
        public static Win32ShareInfo[] GetAllShareNames(string path)
        {
            // Returns an empty array when no share points at the path. A null path throws
            // NullReferenceException at the Replace call.
            List<Win32ShareInfo> shareInfoList = new List<Win32ShareInfo>();

            // to search share with Backslash needs to be replaced with double backslash: \ --> \\
            path = path.Replace(@"\", @"\\").Replace("'", @"\'");

            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_Share where Path = '" + path + "'");
            ManagementObjectCollection results = searcher.Get();
            //Share with same name found
            if (results.Count > 0)
            {
                foreach (ManagementObject result in results)
                {
                    // Create a information about the shared folder
                    Win32ShareInfo shareInformation = new Win32ShareInfo();

                    // Obtain name and add it the structure
                    string shareName = result.Properties["Name"].Value.ToString();
                    shareInformation.ShareName = shareName;
                    shareInformation.UsersList = new List<Win32User>();

                    // The struct copy is added before its users are filled in. It shares the same
                    // UsersList instance, so users added below still appear in the result.
                    shareInfoList.Add(shareInformation);

                    //Obtain Information about shared folder
                    ManagementObject shareSecuritySetting = GetSharedFolderSecuritySettingObject(shareName);

                    // A share whose security cannot be read stays in the result with an empty user
                    // list.
                    if (shareSecuritySetting == null)
                    {
                        IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, "The shared folder with name '{0}' does not exist", shareName);
                        continue;
                    }

                    ManagementBaseObject outParams = shareSecuritySetting.InvokeMethod("GetSecurityDescriptor", null, null);

                    if (outParams == null)
                    {
                        IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, "Error extracting security descriptor of the shared path {0}.", shareName);
                        continue;
                    }

                    int returnValue = Convert.ToInt32(outParams.Properties["ReturnValue"].Value);

                    if (returnValue != 0)
                    {
                        IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, "Error extracting security descriptor of the shared path {0}. Error Code{1}.", shareName, returnValue.ToString());
                        continue;
                    }

                    ManagementBaseObject descriptor = (ManagementBaseObject)outParams.Properties["Descriptor"].Value;

                    // Get named instances of the codes for each paricipant in ACL set (CPACL) propertys
                    ManagementBaseObject[] cpACLparticipants = (ManagementBaseObject[])descriptor.Properties["DACL"].Value;

                    foreach (ManagementBaseObject cpACLparticipant in cpACLparticipants)
                    {
                        // Extracts the values for each participan ACL
                        uint intAccessMask = (uint)cpACLparticipant.Properties["AccessMask"].Value;
                        uint intACEType = (uint)cpACLparticipant.Properties["AceType"].Value;
                        ManagementBaseObject oTrustee = (ManagementBaseObject)cpACLparticipant.Properties["Trustee"].Value;

                        //Discard entries that are not access allowed entries (AceType != 0)
                        if (intACEType == 0)
                        {
                            // Only allow entries are reported; deny entries are skipped. A null
                            // Domain concatenates as empty, giving \Name.
                            Win32User userInfo = new Win32User();
                            userInfo.UserName = (string)oTrustee.Properties["Domain"].Value + "\\" + (string)oTrustee.Properties["Name"].Value;

                            // check if any of the desired flags are reflected in the access mask value
                            userInfo.AllowRead = ((intAccessMask & NTFS_READ) == NTFS_READ);
                            // NTFS_READ's bits are a subset of NTFS_FULLCONTROL's, so a
                            // full-control entry reports both flags true. A mask holding only some
                            // of the read bits reports neither.
                            userInfo.AllowFullControl = ((intAccessMask & NTFS_FULLCONTROL) == NTFS_FULLCONTROL);

                            shareInformation.UsersList.Add(userInfo);
                        }
                    }
                }
            }

            return shareInfoList.ToArray();
        }

        /// <summary>
        /// Check if user is present on given share for a given path.
        /// </summary>
        public static bool IsUserSetOnShare(string path, string shareName, string username)
        {
            bool isUserSetOnShare = false;

            // get all valid set of shares
            Win32ShareInfo[] existingWin32Share = GetAllShareNames(path);

            // user does not exist on any share, just return
            if (existingWin32Share.Length == 0)
            {
                return isUserSetOnShare;
            }

            foreach (Win32ShareInfo win32ShareInfo in existingWin32Share)
            {
                // Culture-sensitive, case-sensitive comparison of share names.
                if( string.Compare(win32ShareInfo.ShareName, shareName) == 0)
                {
                    foreach (var win32User in win32ShareInfo.UsersList)
                    {
                        IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Info, "User on share found : {0}", win32User.UserName);
                        // Case-sensitive match on the whole DOMAIN\UserName or on the name after
                        // the backslash.
                        if (string.Equals(win32User.UserName, username, StringComparison.Ordinal) ||
                            win32User.UserName.EndsWith("\\" + username, StringComparison.Ordinal))
                        {
                            isUserSetOnShare = true;
                            break;
                        }
                    }
                }

                // check if user found on one share, just return
                if (isUserSetOnShare)
                {
                    break;
                }
            }

            return isUserSetOnShare;
        }

        /// <summary>
        /// Get a list of unrecognized usernames, these users cannot be assigned permissions to files, because the usernames could not be found
        /// </summary>
        /// <param name="userNames">Usernames to search</param>
        /// <param name="invalidNames">Usernames which could not be found</param>
        /// <param name="userMap"> Map of username to fullname</param>
        /// <returns></returns>
        public static bool GetInvalidUsers(string[] userNames, ref string[] invalidNames, ref Dictionary<string,string> userMap)
        {
            // Only ManagementException is caught. A null userNames, or an exception from Add,
            // propagates to the caller.
            try
            {
                //Contains invalid usernames
                List<string> invalidUserList = new List<string>();
                // Always replaced with a new dictionary. If a ManagementException occurs, the
                // caller keeps this partly filled map and invalidNames is left unchanged.
                userMap= new Dictionary<string, string>();

                for (int counter = 0; counter < userNames.Length; counter++)
                {
                    //Get Domain\UserName out of users array
                    string domain = string.Empty;
                    string userName = string.Empty;

                    //Split User account
                    SplitUserName(userNames[counter], ref domain, ref userName);

                    //Query for an account registered by given domain and user name
                    ManagementObjectSearcher querySearch = new
                        ManagementObjectSearcher(string.Format("select * from Win32_Account where Name = '{0}' and Domain='{1}'", EscapeWqlValue(userName), EscapeWqlValue(domain)));

                    ManagementObjectCollection queryCollection = querySearch.Get();

                    if (queryCollection.Count > 0)
                    {
                        //Can be only one object / iterate on list to get the object
                        foreach (ManagementObject queryObject in queryCollection)
                        {
                            // A name repeated in userNames makes Add throw ArgumentException,
                            // which is not caught here.
                            userMap.Add(userNames[counter], queryObject.Properties["FullName"].Value.ToString());
                        }
                    }
                    else
                    {
                        //Add it to invalid User List 
                        invalidUserList.Add(userNames[counter]);
                    }
                }

                //Return all user names which could not be matched
                invalidNames = invalidUserList.ToArray();
                return true;
            }
            catch (ManagementException exception)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, "Error occurred while searching for names : " + exception.ToString());
                return false;
            }
        }

        #region Private Methods

        /// <summary>
        /// Get the account from windows
        /// </summary>
        /// <param name="domain">Domain to search for the user. Empty if local machine</param>
        /// <param name="alias">Alias to get</param>
        /// <returns></returns>
        public static ManagementObject GetUserAccountObject(string domain, string alias)
        {
            ManagementObject userAccount = null;
            ManagementObjectSearcher querySearch = null;

            // With no domain, the first account of that name in any domain is returned.
            if (string.IsNullOrEmpty(domain))
            {
                querySearch = new ManagementObjectSearcher(string.Format("select * from Win32_Account where Name = '{0}'", EscapeWqlValue(alias)));
            }
            else
            {
                querySearch = new ManagementObjectSearcher(string.Format("select * from Win32_Account where Name = '{0}' and Domain='{1}'", EscapeWqlValue(alias), EscapeWqlValue(domain)));
            }

            ManagementObjectCollection queryCollection = querySearch.Get();

            if (queryCollection.Count > 0)
            {
                //Can be only one object / iterate on list to get the object
                foreach (ManagementObject queryObject in queryCollection)
                {
                    userAccount = queryObject;
                    break;
                }
            }
            return userAccount;
        }

        /// <summary>
        /// Gets the Shared folder WMI management object
        /// </summary>
        /// <param name="sharedFolderName">Shared folder name</param>
        /// <returns></returns>
        private static ManagementObject GetSharedFolderObject(string sharedFolderName)
        {
            ManagementObject sahredFolderObj = null;

            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_Share where Name = '" + EscapeWqlValue(sharedFolderName) + "'");

            ManagementObjectCollection results = searcher.Get();

            if (results.Count > 0)
            {
                //There should only ever be one object. Loop to get the single object
                foreach (ManagementObject result in results)
                {
                    sahredFolderObj = result;
                    break;
                }
            }
            return sahredFolderObj;
        }

        private static ManagementObject GetSharedFolderSecuritySettingObject(string sharedFolderName)
        {
            ManagementObject shareSecuritySetting = null;

            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_LogicalShareSecuritySetting where Name = '" + EscapeWqlValue(sharedFolderName) + "'");

            ManagementObjectCollection results = searcher.Get();

            if (results.Count > 0)
            {
                //There should only ever be one object. Loop to get the single object
                foreach (ManagementObject result in results)
                {
                    shareSecuritySetting = result;
                    break;
                }
            }

            return shareSecuritySetting;
        }
   
        private static ManagementObject GetAccountSecurityIdentifier(ManagementBaseObject userAccountObject)
        {
            ManagementObject securityID = new ManagementObject(string.Format("Win32_SID.SID='{0}'", (string)userAccountObject.Properties["SID"].Value));
            securityID.Get();
            return securityID;
        }

        /// <summary>
        /// Create a trustee object. Set the user's domain, username and sid value.
        /// </summary>
        /// <param name="userName">User name</param>
        /// <param name="domain">Domain</param>
        /// <param name="securityIdentifierOfUser">Sid value of the user</param>
        /// <returns></returns>
        private static ManagementObject CreateTrustee(string domain, string userName, ManagementObject securityIdentifierOfUser)
        {
            // The SID property takes the binary form and SIDString takes the text form; both come
            // from the same Win32_SID instance.
            ManagementObject trusteeObj = new ManagementClass("Win32_Trustee").CreateInstance();

            trusteeObj.Properties["Domain"].Value = domain;
            trusteeObj.Properties["Name"].Value = userName;

            trusteeObj.Properties["SID"].Value = securityIdentifierOfUser.Properties["BinaryRepresentation"].Value;
            trusteeObj.Properties["SidLength"].Value = securityIdentifierOfUser.Properties["SidLength"].Value;

            trusteeObj.Properties["SIDString"].Value = securityIdentifierOfUser.Properties["SID"].Value;
            return trusteeObj;
        }

        /// <summary>
        /// Split "Domain\UserName" into seperate domain and username
        /// </summary>
        /// <param name="fullName">Full name</param>
        /// <param name="domainName">The domain split</param>
        /// <param name="userName">The user split</param>
        private static void SplitUserName(string fullName, ref string domainName, ref string userName)
        {
            domainName = string.Empty;
            userName = string.Empty;

            // domain might be noted together with the user-name, split into an single entities
            if (fullName.Contains(@"\"))
            {
                string[] dataArray = fullName.Split('\\');

                //Contains atleast domain and username
                if (dataArray.Length >= 2)
                {
                    domainName = dataArray[0].Trim();
                    userName = dataArray[1].Trim();
                }
                else
                {
                    userName = fullName;
                }
            }
            else
            {
                userName = fullName;
            }
        }

        /// <summary>
        /// Create an access control entry. This will either be a deny access control or allow rights.
        /// </summary>
        /// <param name="trustee"></param>
        /// <param name="deny"></param>
        /// <param name="allowRead"></param>
        /// <param name="allowFullControl"></param>
        /// <returns></returns>
        private static ManagementObject CreateAccessControlEntry(ManagementObject trustee, bool deny, bool allowRead, bool allowFullControl)
        {
            ManagementObject newAccessControlEntry = new ManagementClass("Win32_ACE").CreateInstance();
            uint accessMask = 0;//Do not assign any permission by default

            if (allowFullControl)
            {
                accessMask = NTFS_FULLCONTROL;
            }
            else if (allowRead)
            {
                accessMask = NTFS_READ;
            }

            newAccessControlEntry.Properties["AccessMask"].Value = accessMask;
            // 0 sets no inheritance flags, so the entry applies only to the share itself.
            newAccessControlEntry.Properties["AceFlags"].Value = 0u;
            newAccessControlEntry.Properties["AceType"].Value = (uint)(deny ? 1 : 0);

            newAccessControlEntry.Properties["Trustee"].Value = trustee;

            return newAccessControlEntry;
        }

        /// <summary>
        /// Escape a value for use inside a quoted WQL string literal
        /// </summary>
        /// <param name="value">Value to escape</param>
        /// <returns>Escaped value</returns>
        private static string EscapeWqlValue(string value)
        {
            if (value == null)
            {
                return null;
            }

            // Backslashes must be doubled before quotes are escaped; otherwise the backslash added
            // for a quote would itself be doubled. Example: O'Brien becomes O\'Brien, and A\B
            // becomes A\\B.
            return value.Replace(@"\", @"\\").Replace("'", @"\'");
        }

        #endregion
    }
}
