/*
 * Contract for the central ONVIF service: discovery scopes, ONVIF type lookup by name and
 * namespace, the topic set and topic translation, and event subscribers keyed by an int id with
 * renewal timeouts. It also covers request validation, cached action-to-URI mappings and named
 * cached responses.
 */
using HttpServer;
using Ion.Services.Web.Core;

namespace Ion.Services.Web
{
    /// <summary>
    /// Declared order gives preauth the value 0 and actuate the value 6.
    /// </summary>
    public enum OnVifAccess { preauth, readsystem, readsystemsecret, writesystem, unrecoverable, readmedia, actuate }

    public interface IOnVifService
    {
        void AddScope(string scope);
        void RemoveScope(string scope);
        void ResetScopes();

        System.Type GetOnVifType(string typeName, string namespaceName);

        System.Xml.XmlElement[] TopicSet { get; }
        string[] Topics { get; }

        string TranslateTopic(string onvifTopic);
        bool IsTopicDialectSupported(string value);
        /// <summary>
        /// Besides the yes/no answer, it passes back a topic string through out.
        /// </summary>
        bool IsTopicSupported(string value, out string topic);

        bool IsSubscriberRegistered(int id);
        void RegisterEventSubscriber(int id, HttpEventManagerEntry entry);
        void UnRegisterEventSubscriber(int id);
        void RenewEventSubscriber(int id, int timeout);

        HttpEventManagerEntry GetEventManagerEntry(int id);
        void SetEventSynchronizationPoint();

        bool ValidateRequestArgs(HttpRequestArgs args);

        System.Uri IonApiMapping(string action);
        void CacheIonApiMappingUri(string action, System.Uri uri);

        bool IsCachedResponseExist(string name);
        string GetCachedOnVifResponse(string name);
        void SetCachedOnVifResponse(string name, string response);
        void ResetCachedOnVifResponse(string name);
        /// <summary>
        /// Returns a string, not a bool, despite the Is prefix.
        /// </summary>
        string IsWireless80211Supported();
        bool EnableUnauthenticatedSnapshot { get; }
    }
}
