/*
 * Builds action objects from an XML node and fills their public properties by reflection.
 * Initialize reads each property element under the initialization child and turns its text into a
 * value according to its type attribute. It then assigns that value to the property of the running
 * subclass whose name matches the name attribute, ignoring case. Some type values build nested
 * actions: these get the same workflow and state and are initialized from their own XML, so one
 * call on the root sets up a whole tree of actions. ConvertValue handles the plain scalar types,
 * and Execute does nothing here.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Xml;

using Ion.Framework.Helpers;
using Ion.Framework.Service;

namespace Ion.Framework
{
    /// <summary>
    /// Holds the workflow and state it is given, and passes both to every child action that
    /// Initialize creates.
    /// </summary>
    public class Action
    {
        /// <summary>
        /// Element and attribute names read from the initialization XML.
        /// </summary>
        protected const string PropertyXPath = "property";
        protected const string NameAttribute = "name";
        protected const string TypeAttribute = "type";

        protected IWorkflow m_Workflow;
        protected IState m_State;
        /// <summary>
        /// Lets the property name in the XML match in any case, and finds static as well as
        /// instance public properties.
        /// </summary>
        const BindingFlags DefaultBindingFlags = BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;

        public Action(IWorkflow workflow, IState state)
        {
            m_State = state;
            m_Workflow = workflow;
        }

        public IWorkflow Workflow
        {
            get
            {
                return m_Workflow;
            }
        }

        public IState State
        {
            get
            {
                return m_State;
            }
        }

        // Public Methods
        public virtual void Execute()
        {
        }
        /// <summary>
        /// Expects root to have an optional initialization child, and sets nothing when that child
        /// is absent. The name attribute is read for every property element. An element with no
        /// type attribute leaves value null, so the named property is assigned null.
        /// </summary>
        public virtual void Initialize(XmlNode root)
        {
            XmlNode initializationXml = root["initialization"];
            if (initializationXml != null)
            {
                XmlNodeList properteisXml = initializationXml.SelectNodes(PropertyXPath);
                foreach(XmlNode propXml in properteisXml)
                {
                    object value = null;
                    if (propXml.Attributes[TypeAttribute] != null)
                    {
                        string propertyType = propXml.Attributes[TypeAttribute].Value;
                        switch (propertyType)
                        {
                            // Nested action: the type attribute of the action child names the
                            // class, which is created with this action's workflow and state. If
                            // the result is not an Action, value stays null.
                            case "Altetix.Action":
                            {
                                string actionType = string.Empty;
                                XmlNode actionXml = propXml["action"];
                                if (actionXml.Attributes[TypeAttribute] != null)
                                {
                                    actionType = actionXml.Attributes[TypeAttribute].Value;
                                    Action action = Reflection.CreateInstance(actionType, m_Workflow, m_State) as Action;
                                    if (action != null)
                                    {
                                        // Initialized from the action child itself, so that
                                        // child's own initialization block is read next.
                                        action.Initialize(actionXml);
                                        value = action;
                                    }
                                }
                                break;
                            }
                            // Group action: built directly and given the property element itself
                            // as its root.
                            case "Altetix.GroupAction":
                            {
                                Action action = new GroupAction(m_Workflow, m_State);
                                action.Initialize(propXml);
                                value = action;
                                break;        
                            }
                            // Each propertyDescription child with both a name and a type attribute
                            // is added, with its text converted by ConvertValue. Children lacking
                            // either attribute are skipped, so the result is an empty list when
                            // none qualify.
                            case "Altetix.PropertyDescriptionList":
                            {
                                List<PropertyDescription> pdl = new List<PropertyDescription>();
                                XmlNodeList pdsXml = propXml.SelectNodes("propertyDescription");
                                foreach(XmlNode pdXml in pdsXml)
                                {
                                    if (pdXml.Attributes[NameAttribute] != null &&
                                        pdXml.Attributes[TypeAttribute] != null)
                                    {
                                        PropertyDescription pd = new PropertyDescription();
                                        pd.AlternateName = pdXml.Attributes["alternatename"].Value;
                                        pd.Name = pdXml.Attributes[NameAttribute].Value;
                                        pd.Value = ConvertValue(
                                            pdXml.Attributes[TypeAttribute].Value,
                                            pdXml.InnerText);
                                        pdl.Add(pd);  
                                    }
                                }
                                value = pdl;
                                break;        
                            }
                            case "Altetix.Condition":
                            {
                                // The condition is built from the raw text of the element.
                                value = new Condition(propXml.InnerText);
                                break;                                            
                            }
                            default:
                            {
                                // Any other type string goes to ConvertValue, and an unrecognised
                                // one keeps the text as a string.
                                value = ConvertValue(
                                    propertyType,
                                    propXml.InnerText);
                                break;
                            }
                        }
                    }
                    // Looked up on the runtime type, so subclass properties are found. When no
                    // property matches, the value is dropped without error.
                    PropertyInfo property = this.GetType().GetProperty(propXml.Attributes[NameAttribute].Value, DefaultBindingFlags);

                    if (property != null)
                    {
                        property.SetValue(this, value, null);
                    }
                }
            }
        }
        /// <summary>
        /// Maps a type name, written as a keyword, a short name or a full framework name, to a
        /// converted value. For example, ("int", "42") gives a boxed 42. Bool accepts only "bool"
        /// and "System.Boolean", not "Boolean". Text that does not parse as the type throws from
        /// Convert, and an unknown type name returns the text unchanged.
        /// </summary>
        protected object ConvertValue(string type, string value)
        {
            switch (type)
            {
                case "string":
                case "String":
                case "System.String":
                {
                    return value;
                }
                case "System.Int32":
                case "Int32":
                case "int":
                {
                    return Convert.ToInt32(value);
                }                
                case "System.UInt32":
                case "UInt32":
                case "uint":
                {
                    return Convert.ToUInt32(value);
                }                
                case "System.Int64":
                case "Int64":
                case "long":
                {
                    return Convert.ToInt64(value);
                }                
                case "System.Boolean":
                case "bool":
                {
                    return Convert.ToBoolean(value);
                }   
            }
            return value;
        }
    }
}
