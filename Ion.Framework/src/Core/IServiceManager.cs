/*
 * Declares the central service and configuration contract. It starts and stops the service set,
 * optionally web only, and registers and unregisters IService instances under a provider. It also
 * keeps a registry of component properties, described by PropertyDescription, that can be read,
 * set and saved, exported, or listed by instance name and board. Reset preparation exposes which
 * parts to reset through ResetSettingsFlags, and exposes a ResetFilePath.
 */
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Threading;

namespace Ion.Framework.Core
{
    public interface IServiceManager : IDisposable
    {
        event AlternatePropertyAttributesUpdated OnAlternatePropertyAttributesUpdated;
        event CleanUserData OnCleanUserData;

        void Start(bool startWebOnly);

        void Stop();

        void ExportConfiguration(StreamWriter writer, bool memory);

        void CommitAllConfiguration();

        void RegisterComponentAttributes(IApiComponent dataObject, List<PropertyRegInfo> properties);

        /// <summary>
        /// Register default property
        /// </summary>
        void RegisterComponentAttributes(IApiComponent dataObject);

        void UnregisterComponentAttributes(IApiComponent dataObject);

        /// <summary>
        /// Don't take a write lock, the caller must lock themself
        /// </summary>
        PropertyDescription GeneratePropertyDescription(string componentAttName);

        void SetAndSaveProperties(IEnumerable<PropertyDescription> properties);

        PropertyDescription GetPropertyDescription(string componentAttName);

        /// <summary>
        /// maskSensitiveValue is set to true, like a password, copy this line
        /// if(maskSensitiveValue) return "**********";
        /// </summary>
        object GetPropertyDescriptionValue(string componentAttributeName, bool maskSensitiveValue = false, bool maskPrivateValue = false);

        List<string> GetServicesManagingComponentFromBoard(int boardId);

        bool IsComponentValid(string componentName);

        /// <summary>
        /// Called with a prefix alone ("cellcarrier_"), it matches by prefix.
        /// </summary>
        List<string> GetPropertyInstanceNames(string componentName, bool useWildcard = true);

        /// <summary>
        /// Unlike the overload above, this one has no defaults, so callers must choose both the
        /// wildcard matching and the enabled-attribute check.
        /// </summary>
        List<string> GetPropertyInstanceNames(string componentName, bool useWildcard, bool validateEnabledAttribute);

        /// <summary>
        /// Only strict has a default, which is false; the other flags must be passed.
        /// </summary>
        List<string> GetPropertyInstanceNamesByBoard(int boardId, string componentName, bool useWildcard, bool validateEnabledAttribute, bool strict = false);

        List<string> GetPropertySubComponentNames(string componentName, string subComponent, bool useWildcard = true);

        Dictionary<string, List<PropertyDescription>> GetComponentPropertyDescription(string componentName, bool useWildcard);

        void GetFullParamListTxt(CancellationToken token, StreamWriter streamWriter, bool maskPrivateValue = false);

        void RemoveComponent(string componentName, bool permanently);

        void RemoveAttribute(string attributeName);

        /// <summary>
        /// Overload with an explicit permanently flag, in the same shape as RemoveComponent.
        /// </summary>
        void RemoveAttribute(string attributeName, bool permanently);

        bool IsRenderUselessActive();

        IService GetService(string identifier);

        /// <summary>
        /// T is constrained to reference types, so a service can be requested by an interface type.
        /// </summary>
        T GetService<T>() where T : class;

        List<IService> GetServices();

        List<T> GetServices<T>() where T : class;

        bool RestartService(string identifier);

        IService RegisterService(IService service, string provider);

        /// <summary>
        /// The two flags choose whether the service description and its state are unregistered
        /// along with the service.
        /// </summary>
        bool UnregisterService(string identifier, bool unregisterServiceDescription, bool unregisterState);

        void PrepareResetConfiguration(bool resetNetwork, bool eraseUserData);

        string ResetFilePath { get; }

        ResetSettingsFlags ResetSettingsFlags { get; }
    }

    /// <summary>
    /// The four base members are single bits, so values combine and can be tested with a bitwise
    /// AND or HasFlag; for example Config | Network is 3, the same value as Full.
    /// </summary>
    [Flags]
    public enum ResetSettingsFlags
    {
        None = 0,
        Config = 1,
        Network = 2,
        Data = 4,

        // Names the services test. Config is set on every reset, so All, AllSettings, Services and
        // RestoreFactoryDefault hold for any settings reset; Full also needs the network part.
        All = Config,
        CleanUserData = Data,
        AllSettings = Config,
        Dorbelia = Network,
        Services = Config,
        /// <summary>
        /// Full is the only named member that spans two bits, and Data appears in no alias except
        /// CleanUserData.
        /// </summary>
        Full = Config | Network,
        Cellular = Network,
        RestoreFactoryDefault = Config,
    }
}
