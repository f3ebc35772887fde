/*
 * Declares the general analytics contracts: a manager that holds engines, each engine exposing its
 * modules and rules, plus the kinds of engine. A caller gets an engine from the manager by its
 * unique id, then reads or updates that engine's modules and rules. Modules and rules share one
 * configuration shape: updates take a list of string dictionaries, and their state is reported as
 * XML strings.
 */
using System.Collections.Generic;

namespace Ion.Services.Analytics.Common
{
    public class Interfaces {}

    public enum AnalyticEngineType
    {
        Video,
        Audio,
        NascentAnalyticPlugin
    };

    public interface IAnalyticEngine
    {
        AnalyticEngineType AnalyticEngineType { get; }
        string Name { get; }
        string UniqueId { get; }
        /// <summary>
        /// Source and enabled state can be changed, while type, name and id are read-only.
        /// </summary>
        string SourceId { get; set; }
        bool Enabled { get; set; }
        IEnumerable<IAnalyticModule> AnalyticModules { get; }
        IEnumerable<IAnalyticRule> AnalyticRules { get; }
        bool Start();
        bool Stop();
    }

    public interface IAnalyticManager
    {
        IEnumerable<IAnalyticEngine> AnalyticEngines { get; }
        IAnalyticEngine GetAnalyticEngine(string uniqueId);
        bool AddPackage(string uniqueId);
        bool RemovePackage(string path, string packgeId);
        /// <summary>
        /// Capability flags a caller can check before working with rules or modules.
        /// </summary>
        bool IsAnalyticRulesSupported { get; }
        bool IsAnalyticModulesSupported { get; }
    }

    public interface IAnalyticModule
    {
        string Name { get; }
        string Type { get; }
        bool IsActive { get; set; }
        string UniqueId { get; }
        void UpdateModule(List<Dictionary<string, string>> configs);
        string ConfigurationToXml();
        string DescriptionToXml();
        /// <summary>
        /// Returns XML and also passes back the event topic and HTTP event name through out
        /// parameters.
        /// </summary>
        string EventTopicDescriptionToXml(out string topic, out string httpEvent);
    }

    public interface IAnalyticRule
    {
        string Name { get; }
        string Type { get; }
        bool IsActive { get; set; }
        void UpdateRule(List<Dictionary<string, string>> configs);
        string ConfigurationToXml();
        string DescriptionToXml();
        string EventTopicDescriptionToXml(out string topic, out string httpEvent);
    }
}
