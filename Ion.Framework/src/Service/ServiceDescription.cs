namespace Ion.Framework.Service
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;

    public sealed class ServiceDescription
    {

        // Summary:
        //     Initializes a new instance of the ServiceDescription class.
        public ServiceDescription()
        {
        }

        // Summary:
        //     Initializes a new instance of the ServiceDescription class.
        //
        // Parameters:
        //   service:
        //     The service instance whose type attributes are parsed.
        public ServiceDescription(object service)
        {
            // A null service throws NullReferenceException here.
            Type type = service.GetType();
            ParseAttributes(type);
        }

        // Summary:
        //     Initializes a new instance of the ServiceDescription class.
        //
        // Parameters:
        //   serviceType:
        //     The service type whose attributes are parsed.
        public ServiceDescription(Type serviceType)
        {
            ParseAttributes(serviceType);
        }


        // Summary:
        //     Returns the service identifier of the specified service type.
        public static String GetIdentifier(Type serviceType)
        {
            // Looks at inherited markers too and uses the first one found. Returns null when there
            // is no marker, whereas the Identifier property defaults to an empty string.
            Object[] attribs = serviceType.GetCustomAttributes(typeof(ServiceIdentifierAttribute), true);
            if (attribs.Length > 0)
            {
                return ((ServiceIdentifierAttribute)attribs[0]).Identifier;
            }
            return null;
        }

        /// <summary>
        /// Stays null until ParseAttributes or the setter assigns it.
        /// </summary>
        private String m_serviceType;
        /// <summary>
        /// Stays false unless a MandatoryAttribute says otherwise.
        /// </summary>
        private Boolean m_IsMandatory;
        private String m_displayName = String.Empty;
        private String m_description = String.Empty;
        private String m_version = String.Empty;
        private String m_serviceConfigurationType = String.Empty;
        private String m_identifier = String.Empty;
        private String m_provider = String.Empty;

        /// <summary>
        /// Local time, taken when the description is constructed rather than when the service
        /// starts.
        /// </summary>
        private DateTime m_creationTime = DateTime.Now;

        private LinkedList<EventPublisherAttribute> m_Publishers = new LinkedList<EventPublisherAttribute>();
        private LinkedList<EventSubscriberAttribute> m_Subscribers = new LinkedList<EventSubscriberAttribute>();
        private LinkedList<StatisticAttribute> m_Statistics = new LinkedList<StatisticAttribute>();
        private LinkedList<ThresholdAttribute> m_Thresholds = new LinkedList<ThresholdAttribute>();
        private LinkedList<HealthCheckAttribute> m_HealthChecks = new LinkedList<HealthCheckAttribute>();

        // Summary:
        //     Gets/sets a name for the plug-in typically used for management purposes. For
        //     example, it could be a friendly name shown on monitoring dumps; management
        //     functions for listing system components; etc. This property is also used
        //     to identify a plug-in instance during runtime. If not specified, it defaults
        //     to the plug-in type name.
        public String DisplayName
        {
            get
            {
                // The fallback applies only to an empty name. After the parameterless constructor
                // m_serviceType is null, so DisplayName returns null until ServiceType is set.
                if (this.m_displayName == String.Empty)
                {
                    return this.m_serviceType;
                }
                return this.m_displayName;
            }
            set
            {
                // String.Intern throws ArgumentNullException on null, so this setter and the other
                // interning setters reject null.
                this.m_displayName = String.Intern(value);
            }
        }

        // Summary:
        //     Gets/sets a meaningful description that introduces the plug-in and precises
        //     what it does.
        public String Description
        {
            get
            {
                return this.m_description;
            }
            set
            {
                this.m_description = String.Intern(value);
            }
        }

        // Summary:
        //     Gets/sets the version of the plug-in, which is intended for display purposes.
        public String Version
        {
            get
            {
                return this.m_version;
            }
            set
            {
                this.m_version = String.Intern(value);
            }
        }

        // Summary:
        //     Gets/sets the tuple <assembly>, <class> identifing the plugin type. This
        //     property is simply a convenient way of naming the plug-in type and is not
        //     required by the mechanic. Reserved to internal use.
        public String ServiceType
        {
            get
            {
                return this.m_serviceType;
            }
            set
            {
                this.m_serviceType = String.Intern(value);
            }
        }

        // Summary:
        //     Gets the configuration type for this service.
        public String ServiceConfigurationType
        {
            get
            {
                return this.m_serviceConfigurationType;
            }
            set
            {
                this.m_serviceConfigurationType = String.Intern(value);
            }
        }

        // Summary:
        //     Gets/sets the plug-in identifier, previously defined and supported on the
        //     profile's implementation suite.
        public String Identifier
        {
            get
            {
                return this.m_identifier;
            }
            set
            {
                this.m_identifier = String.Intern(value);
            }
        }

        // Summary:
        //     Gets the creation time. Gets/sets the plug-in's creation time.
        public DateTime CreationTime
        {
            get
            {
                return this.m_creationTime;
            }
            set
            {
                this.m_creationTime = value;
            }
        }

        // Summary:
        //     Gets/sets the public identifier of its provider
        public String ProviderIdentifier
        {
            get
            {
                return this.m_provider;
            }
            set
            {
                this.m_provider = String.Intern(value);
            }
        }

        // Summary:
        //     Gets if this service is mandatory
        /// <summary>
        /// Whether the service manager has started the service (after its post-initialization).
        /// </summary>
        public Boolean IsStarted { get; set; }

        public Boolean IsMandatory
        {
            get
            {
                return this.m_IsMandatory;
            }
            set
            {
                this.m_IsMandatory = value;
            }
        }

        /// <summary>
        /// Each read returns a new struct enumerator placed before the first element, so MoveNext
        /// must be called before Current. Changing the list while it is being enumerated
        /// invalidates the enumerator.
        /// </summary>
        public LinkedList<EventPublisherAttribute>.Enumerator Publishers
        {
            get
            {
                return this.m_Publishers.GetEnumerator();
            }
        }

        public LinkedList<EventSubscriberAttribute>.Enumerator Subscribers
        {
            get
            {
                return this.m_Subscribers.GetEnumerator();
            }
        }

        public LinkedList<StatisticAttribute>.Enumerator Statistics
        {
            get
            {
                return this.m_Statistics.GetEnumerator();
            }
        }

        public LinkedList<ThresholdAttribute>.Enumerator Thresholds
        {
            get
            {
                return this.m_Thresholds.GetEnumerator();
            }
        }

        public LinkedList<HealthCheckAttribute>.Enumerator HealthChecks
        {
            get
            {
                return this.m_HealthChecks.GetEnumerator();
            }
        }
        /// <summary>
        /// Builds ServiceType as "&lt;assembly&gt;.&lt;TypeName&gt;,&lt;assembly&gt;". The
        /// namespace is not used, so type Foo in assembly Ion.Core gives "Ion.Core.Foo,Ion.Core".
        /// Attributes are read with inherit set to true, so markers on base classes count as well.
        /// </summary>
        private void ParseAttributes(Type serviceType)
        {
            // Store the type name
            this.m_serviceType = serviceType.Assembly.GetName().Name + '.' + serviceType.Name + ',' + serviceType.Assembly.GetName().Name;

            // Attempt to parse class attributes
            Object[] attribs = serviceType.GetCustomAttributes(true);
            // If a type carries more than one marker of the same single-valued kind, each one
            // overwrites the last. The result then depends on the order GetCustomAttributes
            // returns, and that order is not specified. Values read here go straight into the
            // fields and, unlike the property setters, are not interned.
            foreach (Attribute attrib in attribs)
            {
                if (attrib is DisplayNameAttribute)
                {
                    this.m_displayName = ((DisplayNameAttribute)attrib).DisplayName;
                }
                else if (attrib is DescriptionAttribute)
                {
                    this.m_description = ((DescriptionAttribute)attrib).Description;
                }
                else if (attrib is ServiceIdentifierAttribute)
                {
                    this.m_identifier = ((ServiceIdentifierAttribute)attrib).Identifier;
                }
                else if (attrib is ServiceVersionAttribute)
                {
                    this.m_version = ((ServiceVersionAttribute)attrib).Version;
                }
                else if (attrib is ServiceConfigurationAttribute)
                {
                    this.m_serviceConfigurationType = ((ServiceConfigurationAttribute)attrib).Type;
                }
                else if (attrib is EventPublisherAttribute)
                {
                    this.m_Publishers.AddLast((EventPublisherAttribute)attrib);
                }
                else if (attrib is ThresholdAttribute)
                {
                    ThresholdAttribute thresholdAtt = (ThresholdAttribute)attrib;
                    this.m_Thresholds.AddLast(thresholdAtt);
                }
                else if (attrib is HealthCheckAttribute)
                {
                    HealthCheckAttribute healthCheckAtt = (HealthCheckAttribute)attrib;
                    this.m_HealthChecks.AddLast(healthCheckAtt);
                }
                else if (attrib is MandatoryAttribute)
                {
                    MandatoryAttribute mandatoryAtt = (MandatoryAttribute)attrib;
                    // The marker's own value is copied, so a MandatoryAttribute can also mark a
                    // service as not mandatory.
                    this.m_IsMandatory = mandatoryAtt.IsMandatory;
                }
            }

            // Try parsing method and property attributes.
            foreach (MemberInfo member in serviceType.GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.SetProperty | BindingFlags.InvokeMethod | BindingFlags.GetField | BindingFlags.SetField))
            {
                // A member marker that is neither a subscriber, a statistic nor a threshold is
                // ignored.
                foreach (Object attrib in member.GetCustomAttributes(true))
                {
                    Attribute attribute = attrib as Attribute;
                    if (attribute is EventSubscriberAttribute)
                    {

                        EventSubscriberAttribute subscriber = (EventSubscriberAttribute)attribute;
                        // An EventSubscriberAttribute must sit on a method. On a property or field
                        // this cast throws InvalidCastException and construction fails.
                        // GetCustomAttributes returns fresh attribute instances on each call, so
                        // setting Method here does not affect other descriptions of the same type.
                        subscriber.Method = (MethodInfo)member;
                        this.m_Subscribers.AddLast(subscriber);
                    }
                    else if (attribute is StatisticAttribute)
                    {

                        StatisticAttribute statistic = (StatisticAttribute)attribute;
                        // A StatisticAttribute must sit on a property, or this cast throws
                        // InvalidCastException.
                        statistic.Method = (PropertyInfo)member;
                        this.m_Statistics.AddLast(statistic);
                    }
                    else if (attribute is ThresholdAttribute)
                    {

                        // Member-level thresholds go into the same list as type-level ones and
                        // keep no reference to the member they came from.
                        ThresholdAttribute threshold = (ThresholdAttribute)attribute;
                        this.m_Thresholds.AddLast(threshold);
                    }
                }
            }
        }
    }
}
