/*
 * Collects HttpComponent objects keyed by name and renders them as one text response in the output
 * format chosen at construction. Components arrive from a list given to the constructor, from
 * AddHttpComponent, or are created on demand by GetHttpComponent, so callers can fill a named
 * component step by step. ToString appends each component's rendering for the stored format as its
 * own line.
 */
using Ion.Services.Web.Core;
using System.Collections.Generic;
using System.Text;

namespace Ion.Services.Web.Helper
{
    public class ComponentResponseBuilder
    {
        /// <summary>
        /// Each name appears at most once; when names clash, the first component added is kept.
        /// </summary>
        private Dictionary<string, Ion.Services.Web.Core.HttpComponent> m_HttpComponentCollection = new Dictionary<string, Ion.Services.Web.Core.HttpComponent>();
        private ResquestOutputFormat m_RequestOutputFormat = ResquestOutputFormat.xml;

        public ComponentResponseBuilder(ResquestOutputFormat requestOutputFormat)
        {
            m_RequestOutputFormat = requestOutputFormat;
        }

        public ComponentResponseBuilder(List<HttpComponent> httpComponentList, ResquestOutputFormat requestOutputFormat)
        {
            // A null or empty list leaves the collection empty, and duplicate names in the list
            // keep the first one.
            if (httpComponentList != null && httpComponentList.Count > 0)
            {
                foreach (HttpComponent httpComponent in httpComponentList)
                {
                    AddHttpComponent(httpComponent);
                }
            }
            m_RequestOutputFormat = requestOutputFormat;
        }

        /// <summary>
        /// Get-or-create: an unknown name gets a new component that is initialised with that name
        /// and stored, so repeated calls with the same name return the same instance.
        /// </summary>
        public Ion.Services.Web.Core.HttpComponent GetHttpComponent(string name)
        {

            Ion.Services.Web.Core.HttpComponent httpComponent = null;
            if (!m_HttpComponentCollection.ContainsKey(name))
            {
                httpComponent = new Ion.Services.Web.Core.HttpComponent();
                httpComponent.Initialize(name);
                m_HttpComponentCollection.Add(name, httpComponent);
            }
            else
            {
                httpComponent = m_HttpComponentCollection[name];
            }


            return httpComponent;
        }

        public void AddHttpComponent(Ion.Services.Web.Core.HttpComponent httpComponent)
        {
            // A component whose name is already present is ignored, not replaced. A null Name
            // throws from the dictionary.
            if (!m_HttpComponentCollection.ContainsKey(httpComponent.Name))
            {

                m_HttpComponentCollection.Add(httpComponent.Name, httpComponent);
            }
        }

        public override string ToString()
        {
            // The order follows the Dictionary's enumeration. AppendLine also ends the last entry
            // with a newline, and an empty collection yields an empty string.
            Dictionary<string, Ion.Services.Web.Core.HttpComponent>.Enumerator enumerator = m_HttpComponentCollection.GetEnumerator();

            StringBuilder final = new StringBuilder();

            while (enumerator.MoveNext())
            {
                final.AppendLine(enumerator.Current.Value.ToString(m_RequestOutputFormat));

            }

            return final.ToString();
        }
    }
}
