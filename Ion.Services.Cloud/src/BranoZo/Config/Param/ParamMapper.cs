/*
 * Maps one component attribute to a cloud configuration parameter and back. GetConfigurationParam
 * fetches the attribute's property description from the service manager, builds a
 * ConfigurationParam from its value according to the value's runtime type, then adds ranges or
 * choices with SetPossibleValues and flags with SetAttributeBasedProperties. GenerateNewProperty
 * runs the other way: it asks the service manager for a fresh property description, writes the
 * incoming value through SetValue and wraps it with the param id and this mapper in a
 * PropertyInfo. GetValue and SetValue are virtual so subclasses can change how values are read and
 * written.
 */
using System;
using System.Text.RegularExpressions;
using Ion.Cloud.Client.Configuration;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using System.Linq;


namespace Ion.Services.Cloud.BranoZo.Config.Param
{
    internal class ParamMapper : IParamMapper
    {
        private readonly ILogger m_Logger = IonLogger.GetInstance();
        protected IServiceManager m_ServiceManager;
        protected string m_ComponentAttName;
        protected string m_ParamId;

        public ParamMapper(string componentAttName, string paramId)
        {
            m_ServiceManager = ServiceManager.GetInstance();
            m_ComponentAttName = componentAttName;
            m_ParamId = paramId;
        }

        public virtual ConfigurationParam GetConfigurationParam()
        {
            try
            {
                // The description may be null, in which case GetValue yields null.
                var pd = m_ServiceManager.GetPropertyDescription(m_ComponentAttName);

                // Declared dynamic so that the ConfigurationParam constructor overload is picked
                // at run time from the actual type of the value.
                dynamic value = GetValue(pd);
                switch (value)
                {
                    case string _:
                    case int _:
                    case double _:
                        var configurationParam = new ConfigurationParam(value);

                        SetPossibleValues(configurationParam, pd);
                        SetAttributeBasedProperties(configurationParam, pd);
                        return configurationParam;
                    // Booleans get no range or choice list, only the attribute flags.
                    case bool b:
                        var configurationParamBool = new ConfigurationParam(b);
                        SetAttributeBasedProperties(configurationParamBool, pd);
                        return configurationParamBool;
                    case ushort w:
                        // A ushort is widened to int so the int overload and integer bounds apply.
                        var configurationParamUShort = new ConfigurationParam(Convert.ToInt32(w));
                        SetPossibleValues(configurationParamUShort, pd);
                        SetAttributeBasedProperties(configurationParamUShort, pd);
                        return configurationParamUShort;
                    default:
                        // Values of any other non-enum type fall through and the method returns
                        // null.
                        if (value.GetType() is Type type && type.IsEnum)
                        {
                            // We are managing an enum like a string
                            ConfigurationParam configurationParamEnum = new ConfigurationParam(Convert.ToString(value));
                            SetPossibleValues(configurationParamEnum, pd);
                            SetAttributeBasedProperties(configurationParamEnum, pd);
                            return configurationParamEnum;
                        }

                        break;
                }
            }
            catch
            {
                // Only the attribute name and param id are logged; the exception itself is
                // discarded and null is returned.
                m_Logger.Log(TraceModule.IONSERVICE, TraceLevel.Error, "GetConfigurationParam Error (ComponentName : " + m_ComponentAttName + " , ParamId : " + m_ParamId + ")");
            }


            return null;
        }

        protected virtual object GetValue(PropertyDescription pd)
        {
            return pd?.Value;
        }

        protected virtual void SetValue(PropertyDescription pd, ConfigurationParam cfg)
        {
            pd.Value = cfg.Value;
        }

        /// <summary>
        /// Checks the cases in order and applies only the first that fits: a numeric range text, a
        /// separated list, both attribute bounds, then string size bounds.
        /// </summary>
        private void SetPossibleValues(ConfigurationParam cfg, PropertyDescription pd)
        {
            // Is it a range of integers
            var matched = Regex.Match(pd.PossibleValues ?? string.Empty, @"^\s*(\d+)\s*([-:])\s*(\d+)\s*$");

            if (matched.Success)
            {
                // We have a range
                var first = int.Parse(matched.Groups[1].Value);
                // Digits beyond the int range make int.Parse throw; GetConfigurationParam catches
                // it, logs, and returns null.
                var last = int.Parse(matched.Groups[3].Value);
                var separator = matched.Groups[2].Value;

                // The separator picks the meaning: "0-100" sets MinValue 0 and MaxValue 100, while
                // "1:32" sets MinSize 1 and MaxSize 32.
                if (separator == "-")
                {
                    cfg.MinValue = first;
                    cfg.MaxValue = last;
                }
                else
                {
                    cfg.MinSize = first;
                    cfg.MaxSize = last;
                }
            }
            else if (!string.IsNullOrWhiteSpace(pd.PossibleValues))
            {
                // We have a list of possible values
                cfg.PossibleValues = pd.PossibleValues.Split(new[] { pd.PossibleValueSeparator }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => new ConfigurationParamPossibleValue() { Value = s }).ToList();

                // May be overwritten by the type member
                cfg.DataType = "enum";

                // With a single possible value the parameter is flagged read-only
                cfg.Readonly = cfg.PossibleValues.Count() > 1 ? null : true;
            }
            else if (!pd.PropertyAttribute.IsPossibleValuesDynamic && pd.PropertyAttribute.MinValue != int.MinValue && pd.PropertyAttribute.MaxValue != int.MaxValue)
            {
                // Short
                cfg.MinValue = pd.PropertyAttribute.MinValue;
                // Taken only when values are not dynamic and both bounds differ from the
                // int.MinValue and int.MaxValue sentinels, so one unset bound skips both.
                cfg.MaxValue = pd.PropertyAttribute.MaxValue;
            }
            else
            {
                // Is it a string type            
                if (pd.Value is string && pd.PropertyAttribute.MinSize >= 0 && pd.PropertyAttribute.MaxSize != int.MaxValue)
                {
                    // Size bounds apply only to string values, with MinSize not negative and
                    // MaxSize not int.MaxValue.
                    cfg.MinSize = pd.PropertyAttribute.MinSize;
                    cfg.MaxSize = pd.PropertyAttribute.MaxSize;
                }
            }
        }

        /// <summary>
        /// Runs after SetPossibleValues, so a read-only description overrides the null Readonly
        /// that a multi-value list leaves.
        /// </summary>
        protected void SetAttributeBasedProperties(ConfigurationParam cfg, PropertyDescription pd)
        {
            // Is the Property Read-only
            if (pd.ReadOnly)
            {
                cfg.Readonly = true;
                cfg.Regex = null; // Don't consider current RT value
            }

            // Is it a configuration to reboot the device once updated
            if (pd.IsRebootRequired)
            {
                cfg.RebootRequired = true;
            }

            // Is it a password
            if (pd.PropertyAttribute.IsPassword)
            {
                cfg.Password = true;
                // Empty means no password is set; null means one is set but hidden, so the
                // receiver can tell the two apart.
                if (string.IsNullOrEmpty(cfg.Value))
                {
                    // No password set, return an empty value
                    cfg.Value = string.Empty;
                }
                else
                {
                    // If password is set, we don't return the value
                    cfg.Value = null;
                }
            }
        }

        /// <summary>
        /// Always returns a PropertyInfo; with a null or value-less parameter the fresh description
        /// is passed on without any value written into it.
        /// </summary>
        public PropertyInfo GenerateNewProperty(ConfigurationParam configurationParam)
        {
            var pd = m_ServiceManager.GeneratePropertyDescription(m_ComponentAttName);

            if (pd != null && configurationParam?.Value != null)
            {
                try
                {
                    SetValue(pd, configurationParam);
                }
                catch
                {
                    //Considering invalid param/value received from server, we continue
                    m_Logger.Log(TraceModule.IONSERVICE, TraceLevel.Error, "GenerateNewProperty Error (ComponentName : " + m_ComponentAttName + " , ParamId : " + m_ParamId + ")");
                    // The returned PropertyInfo then carries no description for the rejected
                    // value.
                    pd = null;
                }
            }
            return new PropertyInfo() {ParamId = m_ParamId, PropertyDescription = pd, ParamMapper = this};
        }
    }
}
