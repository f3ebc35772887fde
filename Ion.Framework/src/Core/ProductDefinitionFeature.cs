/*
 * Turns feature XML into objects: a parser maps feature.definitions entries to dependency id
 * lists, and ProductDefinitionFeature wraps one supported feature element. The wrapper reads and
 * writes its attributes in place, so changes land in the owning document, and its effective
 * enabled state also depends on the features it was given as dependencies.
 */
using System;
using System.Linq;
using Ion.Common;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ion.Framework.Core
{
    public static class ProductDefinitionFeatureParser
    {
        /// <summary>
        /// Splits on commas and drops empty pieces, so an empty attribute gives an empty list;
        /// spaces are kept, so a, b yields a and " b". Duplicate ids make ToDictionary throw
        /// ArgumentException.
        /// </summary>
        public static Dictionary<string, List<string>> Parse(XElement featureDefinitionNode)
        {
            return featureDefinitionNode
                .Elements("feature")
                .ToDictionary(
                        key => key.Attribute("id").Value,
                        value => value.Attribute("dependencies")
                                  .Value
                                  .Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                                  .ToList()
                );
        }
    }

    public class ProductDefinitionFeature : IDisposable
    {
        private XElement m_FeatureNode = null;
        private XAttribute m_IdAtt = null;
        private XAttribute m_EnableAtt = null;
        private XAttribute m_LicenseIdAtt = null;
        private XAttribute m_MandatoryAtt = null;
        private List<ProductDefinitionFeature> m_Dependencies = new List<ProductDefinitionFeature>();

        /// <summary>
        /// A missing mandatory attribute reads as false, but id, enabled and license.id are used
        /// without null checks.
        /// </summary>
        public ProductDefinitionFeature(XElement featureNode)
        {
            m_FeatureNode = featureNode;
            m_IdAtt = m_FeatureNode.Attribute("id");
            m_EnableAtt = m_FeatureNode.Attribute("enabled");
            m_LicenseIdAtt = m_FeatureNode.Attribute("license.id");
            m_MandatoryAtt = m_FeatureNode.Attribute("mandatory");
        }

        /// <summary>
        /// The new element is appended to the parent at once, so it is part of that document
        /// immediately.
        /// </summary>
        public ProductDefinitionFeature(XElement ParentNode, string id, bool enable, bool mandatory, string licenseId)
        {
            ParentNode.Add(m_FeatureNode = new XElement("feature",
                m_IdAtt = new XAttribute("id", id),
                m_EnableAtt = new XAttribute("enabled", enable),
                m_LicenseIdAtt = new XAttribute("license.id", licenseId),
                m_MandatoryAtt = new XAttribute("mandatory", mandatory)
                ));
        }

        /// <summary>
        /// Only detaches the element; the wrapper no longer affects the document.
        /// </summary>
        public void Dispose()
        {
            this.m_FeatureNode.Remove();
        }

        public void SetDependencies(List<ProductDefinitionFeature> deps)
        {
            // Copied, so later changes to the caller's list do not reach this feature.
            this.m_Dependencies = new List<ProductDefinitionFeature>(deps);
        }

        public string Id
        {
            get { return m_IdAtt.Value; }
        }

        public string LicenseId
        {
            get { return m_LicenseIdAtt.Value; }
        }

        public bool Mandatory
        {
            get
            {
                if (!Boolean.TryParse(m_MandatoryAtt?.Value, out bool mandatory))
                {
                    mandatory = false;
                }

                return mandatory;
            }
        }

        public bool Enable
        {
            get
            {
                bool ret = false;

                // Example: A has enabled=true and depends on B with enabled=False, so A reads
                // false; an unparseable value also reads false, and the check recurses through
                // each dependency.
                if (!Boolean.TryParse(m_EnableAtt.Value, out ret))
                {
                    ret = false;
                }

                if (ret)
                {
                    m_Dependencies.ForEach(x =>
                    {
                        ret = ret && x.Enable;
                    });
                }

                return ret;
            }
            set
            {
                // Only this feature's own flag is written, so the getter may still return false
                // after setting true if a dependency is disabled.
                if ((value == false) && this.Mandatory)
                {
                    throw new InvalidRangeException();
                }

                m_EnableAtt.Value = value.ToString();
            }
        }

        public ReadOnlyCollection<ProductDefinitionFeature> Dependencies 
        { 
            get { return m_Dependencies.AsReadOnly(); }
        }
        public bool HasDependenciesWith(string id)
        {
            // Checks direct dependencies only.
            if (m_Dependencies.FirstOrDefault(x => x.Id == id) != null)
            {
                return true;
            }

            return false;
        }
    }
}
