using System;
using System.Windows;
using System.Reflection;

namespace Ion.Framework.Service
{
    /// <summary>
    /// A class used to represent meta data associated with a given property.
    /// Use this to obtain a non-UI representation of a property, it's attributes and value
    /// in a static and dynamic manner.  It is not commonly used by users.
    /// </summary>
    [Serializable]
    public class PropertyDescription
    {
        private PropertyAttribute m_PropertyAttribute;
        private ParameterInfo[] m_ParametersInfo;
        private object m_Value;
        private Type m_PropertyType;
        private int m_BoardId;        
        private AttributeStatus m_Status;
        private bool m_PropertyAttributeIncluded;
        private object m_Instance;
        private PropertyInfo m_PropertyInfo;

        private string m_Name = string.Empty;
        private string m_AlternateName = string.Empty;
        private string m_Namespace = string.Empty;

        /// <summary>
        /// Constructs a PropertyDescription.  Typically, this ctor
        /// has little use outside of serialization.
        /// </summary>
        public PropertyDescription()
        {
        }

        /// <summary>
        /// Constructs a PropertyDescripiton with the property name.
        /// </summary>
        /// <param name="name">Name of a property</param>
        public PropertyDescription(string name)
        {            
            m_Name = name;
        }

        /// <summary>
        /// Constructs a PropertyDescription with a name, alternate name.
        /// The status parameter to overload this with a different overload.  For
        /// instance this method will not allow a user to construct a PropertyDescription
        /// in an error state without a value object.  This negates the need to check for a null 
        /// object, by a consumer.
        /// </summary>
        /// <param name="name">Name of a property</param>
        /// <param name="alternateName">Alternate name</param>
        /// <param name="status">A property status</param>
        public PropertyDescription(string name, string alternateName, AttributeStatus status)
        {            
            m_Name = name;
            m_AlternateName = alternateName;
            // Nothing here sets a value, so Value stays null; only ok-status constructors also
            // store a value.
            m_Status = status;
        }

        /// <summary>
        /// Constructs a PropertyDescription with a name and alternate name, and no value yet.
        /// </summary>
        /// <param name="name">Name of a property</param>
        /// <param name="alternateName">Alternate name</param>
        public PropertyDescription(string name, string alternateName)
            : this(name, alternateName, null)
        {
        }

        /// <summary>
        /// Constructs a PropertyDescription.
        /// </summary>
        /// <param name="name">Name of a property</param>
        /// <param name="alternateName">Alternate name</param>
        /// <param name="value">Value object</param>
        public PropertyDescription(string name, string alternateName, object value)
        {            
            m_Name = name;
            m_AlternateName = alternateName;
            m_Value = value;
            // A supplied value always implies a successful read, so the status is forced to ok.
            m_Status = AttributeStatus.ok;
        }

        /// <summary>
        /// Sets the name, alternate name and value of a PropertyDescription built with the
        /// default constructor, as the (name, alternateName, value) constructor does.
        /// </summary>
        /// <param name="name">Name of a property</param>
        /// <param name="alternateName">Alternate name</param>
        /// <param name="value">Value object</param>
        public void Initialize(string name, string alternateName, object value)
        {
            m_Name = name;
            m_AlternateName = alternateName;
            m_Value = value;
            m_Status = AttributeStatus.ok;
        }

        /// <summary>
        /// Constructs a PropertyDescription.
        /// The status parameter to overload this with a different overload.  For
        /// instance this method will not allow a user to construct a PropertyDescription
        /// in an error state without a value object.  This negates the need to check for a null 
        /// object, by a consumer.
        /// </summary>
        /// <param name="propName">A PropertyName object.</param>
        /// <param name="status">A property status</param>
        public PropertyDescription(Framework.PropertyName propName, AttributeStatus status)
        {            
            this.m_Name = propName.Name;
            this.m_AlternateName = propName.AlternateName;
            // BoardId comes already parsed from the alternate name, e.g. "x:3.y" gives 3 and
            // "x:*.y" gives -1.
            this.m_BoardId = propName.BoardId;
            this.m_Status = status;
        }

        /// <summary>
        /// Constructs a PropertyDescription.
        /// </summary>
        /// <param name="propName">A PropertyName object.</param>
        /// <param name="value">The value object</param>
        public PropertyDescription(Framework.PropertyName propName, object value)
        {            
            this.m_Name = propName.Name;
            this.m_AlternateName = propName.AlternateName;
            this.m_BoardId = propName.BoardId;
            this.m_Value = value;
            this.m_Status = AttributeStatus.ok;
        }

        /// <summary>
        /// Constructs a PropertyDescription.
        /// </summary>
        /// <param name="propertyInfo">PropertyInfo object</param>
        /// <param name="propName">An Instance of PropertyName</param>
        /// <param name="instance">An object instance</param>
        /// <param name="includePropertyAttribute">A flag indicating that we should get
        /// the values contained within this property's PropertyAttribute</param>
        public PropertyDescription(PropertyInfo propertyInfo, Framework.PropertyName propName, object instance,
            bool includePropertyAttribute)
        {
            // Only this path records the owning instance and guarantees a non-null
            // PropertyAttribute; PossibleValues, PossibleValueSeparator and MeasuringUnit read
            // them, and give empty values (',' for the separator) without an attribute.
            Initialize(propertyInfo, propName, instance, includePropertyAttribute);
        }

        /// <summary>
        /// Determines if an AttributeStatus represents a successful write operation
        /// </summary>
        /// <param name="status">An AttributeStatus</param>
        /// <returns>Returns true if the AttributeStatus indicates a successful write operative
        /// false if otherwise.</returns>
        public static bool IsWriteSuccessful(AttributeStatus status)
        {
            // nochange counts as success because the target already holds the requested value.
            return (status == AttributeStatus.ok || status == AttributeStatus.nochange);
        }

        /// <summary>
        /// Copies an existing PropertyDescription into this one.
        /// </summary>
        /// <param name="propertyDescription">A PropertyDescription</param>
        public void CopyFrom(PropertyDescription propertyDescription)
        {                 
            m_Name = propertyDescription.Name;
            m_AlternateName = propertyDescription.AlternateName;
            m_Value = propertyDescription.Value;
            m_PropertyAttribute = propertyDescription.PropertyAttribute;
            m_ParametersInfo = propertyDescription.ParametersInfo;
            m_Namespace = propertyDescription.Namespace;
            m_Status = propertyDescription.Status;
            m_PropertyType = propertyDescription.PropertyType;
            // m_Instance is copied so a copy whose attribute marks possible values as dynamic
            // can still read them from the owning object.
            m_Instance = propertyDescription.m_Instance;
            m_BoardId = propertyDescription.m_BoardId;
            m_PropertyAttributeIncluded = propertyDescription.PropertyAttributeIncluded;
        }       

        /// <summary>
        /// The property the description was read from; callers clear it so that SetProperties
        /// resolves the property by name.
        /// </summary>
        public PropertyInfo PropertyInfo
        {
            get { return m_PropertyInfo; }
            set { m_PropertyInfo = value; }
        }

        /// <summary>
        /// Set the property even when it already holds the value.
        /// </summary>
        public bool ForceUpdate { get; set; }

        /// <summary>
        /// A value applied for the moment only: the service drops it from what it saves.
        /// </summary>
        public bool IsTemporary { get; set; }

        /// <summary>
        /// The object that holds the property.
        /// </summary>
        public object Instance
        {
            get { return m_Instance; }
        }

        /// <summary>
        /// Gets or sets the value of the attribute or property.
        /// </summary>
        public object Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        /// <summary>
        /// Gets the name of the attribute or property.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Gets the alternate name of the attribute or property.
        /// </summary>
        public string AlternateName
        {
            get { return m_AlternateName; }
            set { m_AlternateName = value; }
        }

        /// <summary>
        /// First part of the alternate name "component.subcomponent.attribute".
        /// </summary>
        public string AlternateComponentName
        {
            get { return AlternateNamePart(0); }
        }

        /// <summary>
        /// Middle part of the alternate name "component.subcomponent.attribute", empty when the
        /// name has no subcomponent.
        /// </summary>
        public string AlternateSubComponentName
        {
            get { return AlternateNamePart(1); }
        }

        private string AlternateNamePart(int index)
        {
            string[] parts = (m_AlternateName ?? string.Empty).Split('.');
            return (parts.Length > index + 1) ? parts[index] : string.Empty;
        }

        /// <summary>
        /// Gets the namespace of the attribute or property.
        /// </summary>
        public string Namespace
        {
            get { return m_Namespace; }
            set { m_Namespace = value; }
        }

        /// <summary>
        /// Gets the full name of the attribute or property.
        /// </summary>
        public string FullName
        {
            // With an empty namespace this still adds the dot, e.g. Name "Gain" gives ".Gain".
            get { return m_Namespace + "." + m_Name; }
        }


        /// <summary>
        /// Gets the value type.
        /// </summary>
        public Type PropertyType
        {
            get { return m_PropertyType; }
        }

        /// <summary>
        /// Gets the PropertyAttribute.
        /// </summary>
        public PropertyAttribute PropertyAttribute
        {
            get { return m_PropertyAttribute; }
        }

        /// <summary>
        /// Gets or sets the minimum value of the property (its attribute's MinValue).
        /// </summary>
        public int MinValue
        {
            get { return m_PropertyAttribute.MinValue; }
            set { m_PropertyAttribute.MinValue = value; }
        }

        /// <summary>
        /// Gets or sets the maximum value of the property (its attribute's MaxValue).
        /// </summary>
        public int MaxValue
        {
            get { return m_PropertyAttribute.MaxValue; }
            set { m_PropertyAttribute.MaxValue = value; }
        }

        /// <summary>
        /// Uses the attribute instance the service manager registered, so changes made through
        /// this description (possible values, bounds) last.
        /// </summary>
        internal void SetPropertyAttribute(PropertyAttribute propertyAttribute)
        {
            if (propertyAttribute != null)
            {
                m_PropertyAttribute = propertyAttribute;
                m_PropertyAttributeIncluded = true;
            }
        }

        /// <summary>
        /// Gets a set of possible values for a property; setting it replaces them with a fixed
        /// list.
        /// </summary>
        public string PossibleValues
        {
            set
            {
                m_PropertyAttribute.PossibleValues = value;
                m_PropertyAttribute.IsPossibleValuesDynamic = false;
            }
            get
            {
                // m_PropertyAttribute is only assigned by Initialize, CopyFrom or
                // SetPropertyAttribute; after the other constructors it is null and there are no
                // possible values.
                if (m_PropertyAttribute != null && !string.IsNullOrEmpty(m_PropertyAttribute.PossibleValues))
                {                    
                    // When dynamic, PossibleValues holds the name of another property on the
                    // owning instance whose string value lists the choices.
                    if (m_PropertyAttribute.IsPossibleValuesDynamic)
                    {
                        // IgnoreCase and NonPublic let the attribute name a private property in
                        // any letter case.
                        const BindingFlags bindFlags = (BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public |
                                                        BindingFlags.NonPublic | BindingFlags.GetProperty);

                        PropertyInfo possibleValueProperty  = m_Instance.GetType().GetProperty(m_PropertyAttribute.PossibleValues,
                            bindFlags);     
                        // A missing lookup property yields an empty list instead of an exception.
                        if (possibleValueProperty == null)
                            return string.Empty;
                        
                        // The cast throws if the named property is not of type string.
                        return (string)possibleValueProperty.GetValue(m_Instance, null);   
                    }
                    else
                    {
                        return m_PropertyAttribute.PossibleValues;
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Whether the property is read only: its attribute's ReadOnly, or the owner's boolean
        /// property that the attribute's DynamicReadOnly names.
        /// </summary>
        public bool ReadOnly
        {
            get { return m_PropertyAttribute != null && (m_PropertyAttribute.ReadOnly || InstanceFlag(m_PropertyAttribute.DynamicReadOnly)); }
        }

        /// <summary>
        /// Whether a change needs a reboot: its attribute's IsRebootRequired, or the owner's
        /// boolean property that the attribute's DynamicIsRebootRequired names.
        /// </summary>
        public bool IsRebootRequired
        {
            get { return m_PropertyAttribute != null && (m_PropertyAttribute.IsRebootRequired || InstanceFlag(m_PropertyAttribute.DynamicIsRebootRequired)); }
        }

        /// <summary>
        /// Whether the attribute is active: true unless the owner's boolean property that the
        /// attribute's IsAttributeActiveProperty names is false.
        /// </summary>
        public bool IsActive
        {
            get { return m_PropertyAttribute == null || string.IsNullOrEmpty(m_PropertyAttribute.IsAttributeActiveProperty) || InstanceFlag(m_PropertyAttribute.IsAttributeActiveProperty); }
        }

        /// <summary>
        /// The value as a protocol module translated it for its answer.
        /// </summary>
        public object TranslatedValue { get; set; }

        private bool InstanceFlag(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName) || m_Instance == null)
            {
                return false;
            }
            PropertyInfo property = m_Instance.GetType().GetProperty(propertyName,
                BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return property != null && Convert.ToBoolean(property.GetValue(m_Instance, null));
        }

        /// <summary>
        /// Gets the possible value separator character(s)
        /// </summary>
        public char PossibleValueSeparator
        {
            get { return m_PropertyAttribute != null ? m_PropertyAttribute.PossibleValueSeparator : ','; }
        }

        /// <summary>
        /// Gets a set of possible measuring units for a property.
        /// Measuring units can be set through the PropertyAttribute
        /// </summary>
        public string MeasuringUnit
        {
            get
            {
                // A null unit is normalized to an empty string so callers need no null check.
                if (m_PropertyAttribute != null && !string.IsNullOrEmpty(m_PropertyAttribute.MeasuringUnit))
                {
                    return m_PropertyAttribute.MeasuringUnit;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the parameter info.
        /// </summary>
        public ParameterInfo[] ParametersInfo
        {
            get { return m_ParametersInfo; }
        }

        /// <summary>
        /// Gets or sets the Status.
        /// </summary>
        public AttributeStatus Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// Indicates whether the PropertyAttribute for an object(s) property were included.  When
        /// set to true, it indicates that the object has a PropertyAttribute associated.
        /// Otherwise it indicates that a temporary PropertyAttribute was constructed and is being used.
        /// </summary>
        public bool PropertyAttributeIncluded
        {
            get { return m_PropertyAttributeIncluded; }
        }

        /// <summary>
        /// Gets the board id for the given property.
        /// </summary>
        public int BoardId
        {
            get { return m_BoardId; }
            set { m_BoardId = value; }
        }
        
        /// <summary>
        /// Order matters: m_Name must be set before the fallback attribute copies it into
        /// DisplayName.
        /// </summary>
        private void Initialize(PropertyInfo propertyInfo, Framework.PropertyName propName, object instance, bool includePropertyAttribute)
        {
            this.m_PropertyType = propertyInfo.PropertyType;
            this.m_ParametersInfo = propertyInfo.GetIndexParameters();
            this.m_PropertyAttributeIncluded = includePropertyAttribute;

            // Passing null index arguments means an indexed property makes GetValue throw, even
            // though its index parameters are recorded above.
            m_Value = propertyInfo.GetValue(instance, null);
            m_Status = AttributeStatus.ok;
            m_Name = propertyInfo.Name;

            m_Instance = instance;
            m_PropertyInfo = propertyInfo;

            // Without a PropertyName, board id stays 0 and the alternate name stays empty.
            if (propName != null)
            {
                m_BoardId = propName.BoardId;
                m_AlternateName = propName.AlternateName; 
            }
            
            // ReflectedType is the type the PropertyInfo was obtained from, which may be a
            // subclass of the declaring type.
            m_Namespace = propertyInfo.ReflectedType.FullName;

            if (includePropertyAttribute == true)
            {
                // Inherited attributes are included; if several match, only the first is used.
                object[] attributes = propertyInfo.GetCustomAttributes(typeof(PropertyAttribute), true);

                if (attributes != null && attributes.Length > 0)
                {
                    m_PropertyAttribute = attributes[0] as PropertyAttribute;
                }
            }

            // Covers both includePropertyAttribute false and an undecorated property, so later
            // reads of the attribute never hit null here.
            if (m_PropertyAttribute == null)
            {
                m_PropertyAttribute = new PropertyAttribute();
                m_PropertyAttribute.DisplayName = m_Name;
            }
        }
    }
}
