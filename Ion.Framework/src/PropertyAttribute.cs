using System;

namespace Ion.Framework
{
    /// <summary>
    /// Describes a service property that is published as a component attribute: its attribute
    /// name ("#.name", where # stands for the component), the owning service and HTTP service,
    /// the access roles needed to read and write it, its validation bounds and how it is shown and
    /// exported. PropertyDescription reads it by reflection; a property without one gets a default
    /// instance whose DisplayName is the property name.
    /// </summary>
    /// <remarks>
    /// ReadAccess and WriteAccess hold the numeric role value that a user must have (the role
    /// store keeps roles as numbers, and the web layer tests them with IsInRole on the number's
    /// text). They accept a role enum member (IonRole.Poweruser) as well as the number (4), and
    /// read back as the number.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
    public class PropertyAttribute : Attribute
    {
        #region Members
        private string m_DisplayName = string.Empty;
        private string m_ComponentAttributeName = string.Empty;
        private string m_ServiceName = string.Empty;
        private string m_HttpServiceName = string.Empty;
        private int m_ReadAccess;
        private int m_WriteAccess;
        private bool m_IsPublic = true;
        private bool m_IsCodeDefined;
        private bool m_IsExportable = true;
        private bool m_ReadOnly;
        private int m_MinSize;
        private int m_MaxSize = int.MaxValue;
        private int m_MinValue = int.MinValue;
        private int m_MaxValue = int.MaxValue;
        private string m_PossibleValues = string.Empty;
        private bool m_IsPossibleValuesDynamic;
        private char m_PossibleValueSeparator = ',';
        private char m_Delimiter = ',';
        private string m_MeasuringUnit = string.Empty;
        private bool m_IsRebootRequired;
        private bool m_IsPassword;
        private int m_ExportOrder;
        private object m_DefaultValue;
        private string m_IsAttributeActiveProperty = string.Empty;
        private string m_DynamicReadOnly = string.Empty;
        private string m_PublicValueDynamic = string.Empty;
        private string m_DynamicIsRebootRequired = string.Empty;
        private bool m_RaiseConfigChanged = true;
        #endregion

        public PropertyAttribute()
        {
        }

        /// <summary>
        /// Attribute known by its name only ("component.attribute").
        /// </summary>
        public PropertyAttribute(string componentAttributeName)
        {
            m_ComponentAttributeName = componentAttributeName;
        }

        #region Properties
        /// <summary>
        /// Name shown for the property; defaults to the property name.
        /// </summary>
        public string DisplayName
        {
            get { return m_DisplayName; }
            set { m_DisplayName = value; }
        }

        /// <summary>
        /// Component attribute name, "#.attribute", where # is replaced by the component name.
        /// </summary>
        public string ComponentAttributeName
        {
            get { return m_ComponentAttributeName; }
            set { m_ComponentAttributeName = value; }
        }

        /// <summary>
        /// Name of the service that owns the property.
        /// </summary>
        public string ServiceName
        {
            get { return m_ServiceName; }
            set { m_ServiceName = value; }
        }

        /// <summary>
        /// HTTP service (/services/&lt;name&gt;.ion) that publishes the attribute.
        /// </summary>
        public string HttpServiceName
        {
            get { return m_HttpServiceName; }
            set { m_HttpServiceName = value; }
        }

        /// <summary>
        /// Role value needed to read the attribute.
        /// </summary>
        public object ReadAccess
        {
            get { return m_ReadAccess; }
            set { m_ReadAccess = Convert.ToInt32(value); }
        }

        /// <summary>
        /// Role value needed to write the attribute.
        /// </summary>
        public object WriteAccess
        {
            get { return m_WriteAccess; }
            set { m_WriteAccess = Convert.ToInt32(value); }
        }

        /// <summary>
        /// Whether the attribute is published to clients (listed by "component.*"); true unless set.
        /// </summary>
        public bool IsPublic
        {
            get { return m_IsPublic; }
            set { m_IsPublic = value; }
        }

        /// <summary>
        /// Whether the attribute is defined in code rather than in a configuration file.
        /// </summary>
        public bool IsCodeDefined
        {
            get { return m_IsCodeDefined; }
            set { m_IsCodeDefined = value; }
        }

        /// <summary>
        /// Whether the attribute is part of a configuration export.
        /// </summary>
        public bool IsExportable
        {
            get { return m_IsExportable; }
            set { m_IsExportable = value; }
        }

        /// <summary>
        /// Position of the attribute in an export.
        /// </summary>
        public int ExportOrder
        {
            get { return m_ExportOrder; }
            set { m_ExportOrder = value; }
        }

        public bool ReadOnly
        {
            get { return m_ReadOnly; }
            set { m_ReadOnly = value; }
        }

        /// <summary>
        /// Name of a property of the owner that tells at run time whether the attribute is read only.
        /// </summary>
        public string DynamicReadOnly
        {
            get { return m_DynamicReadOnly; }
            set { m_DynamicReadOnly = value; }
        }

        /// <summary>
        /// Minimum length of a string value.
        /// </summary>
        public int MinSize
        {
            get { return m_MinSize; }
            set { m_MinSize = value; }
        }

        /// <summary>
        /// Maximum length of a string value; int.MaxValue when not bounded.
        /// </summary>
        public int MaxSize
        {
            get { return m_MaxSize; }
            set { m_MaxSize = value; }
        }

        /// <summary>
        /// Minimum numeric value; int.MinValue when not bounded.
        /// </summary>
        public int MinValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; }
        }

        /// <summary>
        /// Maximum numeric value; int.MaxValue when not bounded.
        /// </summary>
        public int MaxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; }
        }

        /// <summary>
        /// The possible values, separated by PossibleValueSeparator; when IsPossibleValuesDynamic
        /// is set, the name of a string property of the owner that lists them.
        /// </summary>
        public string PossibleValues
        {
            get { return m_PossibleValues; }
            set { m_PossibleValues = value; }
        }

        public bool IsPossibleValuesDynamic
        {
            get { return m_IsPossibleValuesDynamic; }
            set { m_IsPossibleValuesDynamic = value; }
        }

        public char PossibleValueSeparator
        {
            get { return m_PossibleValueSeparator; }
            set { m_PossibleValueSeparator = value; }
        }

        /// <summary>
        /// Separator of the items of a list value.
        /// </summary>
        public char Delimiter
        {
            get { return m_Delimiter; }
            set { m_Delimiter = value; }
        }

        public string MeasuringUnit
        {
            get { return m_MeasuringUnit; }
            set { m_MeasuringUnit = value; }
        }

        /// <summary>
        /// Whether a change of the value needs a reboot to apply.
        /// </summary>
        public bool IsRebootRequired
        {
            get { return m_IsRebootRequired; }
            set { m_IsRebootRequired = value; }
        }

        /// <summary>
        /// Name of a property of the owner that tells at run time whether a change needs a reboot.
        /// </summary>
        public string DynamicIsRebootRequired
        {
            get { return m_DynamicIsRebootRequired; }
            set { m_DynamicIsRebootRequired = value; }
        }

        /// <summary>
        /// Whether the value is a password, hidden from users below the system role.
        /// </summary>
        public bool IsPassword
        {
            get { return m_IsPassword; }
            set { m_IsPassword = value; }
        }

        public object DefaultValue
        {
            get { return m_DefaultValue; }
            set { m_DefaultValue = value; }
        }

        /// <summary>
        /// Name of a bool property of the owner that tells whether the attribute is active.
        /// </summary>
        public string IsAttributeActiveProperty
        {
            get { return m_IsAttributeActiveProperty; }
            set { m_IsAttributeActiveProperty = value; }
        }

        /// <summary>
        /// Name of a bool property of the owner that tells at run time whether the attribute is public.
        /// </summary>
        public string PublicValueDynamic
        {
            get { return m_PublicValueDynamic; }
            set { m_PublicValueDynamic = value; }
        }

        /// <summary>
        /// Whether a change of the value raises a configuration-changed event.
        /// </summary>
        public bool RaiseConfigChanged
        {
            get { return m_RaiseConfigChanged; }
            set { m_RaiseConfigChanged = value; }
        }
        /// <summary>
        /// Last part of the attribute name: "enabled" for "videoinput_1.h264_1.enabled".
        /// </summary>
        public string AttributeName
        {
            get
            {
                int dot = m_ComponentAttributeName.LastIndexOf('.');
                return dot >= 0 ? m_ComponentAttributeName.Substring(dot + 1) : m_ComponentAttributeName;
            }
        }

        /// <summary>
        /// First part of the attribute name: "videoinput_1" for "videoinput_1.h264_1.enabled".
        /// </summary>
        public string ComponentName
        {
            get
            {
                int dot = m_ComponentAttributeName.IndexOf('.');
                return dot >= 0 ? m_ComponentAttributeName.Substring(0, dot) : string.Empty;
            }
        }

        /// <summary>
        /// Middle part of the attribute name, empty when there is none: "h264_1" for
        /// "videoinput_1.h264_1.enabled".
        /// </summary>
        public string SubComponentName
        {
            get
            {
                int first = m_ComponentAttributeName.IndexOf('.');
                int last = m_ComponentAttributeName.LastIndexOf('.');
                return first >= 0 && last > first ? m_ComponentAttributeName.Substring(first + 1, last - first - 1) : string.Empty;
            }
        }

        /// <summary>
        /// Name of the property the attribute is registered for (set by the service manager).
        /// </summary>
        public string PropertyName
        {
            get { return m_PropertyName; }
        }

        private string m_PropertyName = string.Empty;

        /// <summary>
        /// Copy registered under its full name ("#" replaced) for the named property.
        /// </summary>
        internal PropertyAttribute Resolve(string componentAttributeName, string propertyName)
        {
            PropertyAttribute resolved = (PropertyAttribute)MemberwiseClone();
            resolved.m_ComponentAttributeName = componentAttributeName;
            resolved.m_PropertyName = propertyName;
            return resolved;
        }
        #endregion
    }
}
