using System;
using System.Xml;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Ion.OnVif.Client.Services
{
    [GeneratedCode("System.Xml", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThrough()]
    [DesignerCategoryAttribute("code")]
    [XmlType(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver10/events/wsdl")]
    public class Capabilities5 : object, INotifyPropertyChanged
    {
        private XmlElement[] anyField;

        private bool wSSubscriptionPolicySupportField;

        private bool wSSubscriptionPolicySupportFieldSpecified;

        private bool wSPullPointSupportField;

        private bool wSPullPointSupportFieldSpecified;

        private bool wSPausableSubscriptionManagerInterfaceSupportField;

        private bool wSPausableSubscriptionManagerInterfaceSupportFieldSpecified;

        private int maxNotificationProducersField;

        private bool maxNotificationProducersFieldSpecified;

        private int maxPullPointsField;

        private bool maxPullPointsFieldSpecified;

        private bool persistentNotificationStorageField;

        private bool persistentNotificationStorageFieldSpecified;

        private XmlAttribute[] anyAttrField;

        [XmlAnyElementAttribute(Order = 0, Name = "Any")]
        public XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }

        [XmlAttributeAttribute()]
        public bool WSSubscriptionPolicySupport
        {
            get
            {
                return this.wSSubscriptionPolicySupportField;
            }
            set
            {
                this.wSSubscriptionPolicySupportField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool WSSubscriptionPolicySupportSpecified
        {
            get
            {
                return this.wSSubscriptionPolicySupportFieldSpecified;
            }
            set
            {
                this.wSSubscriptionPolicySupportFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public bool WSPullPointSupport
        {
            get
            {
                return this.wSPullPointSupportField;
            }
            set
            {
                this.wSPullPointSupportField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool WSPullPointSupportSpecified
        {
            get
            {
                return this.wSPullPointSupportFieldSpecified;
            }
            set
            {
                this.wSPullPointSupportFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public bool WSPausableSubscriptionManagerInterfaceSupport
        {
            get
            {
                return this.wSPausableSubscriptionManagerInterfaceSupportField;
            }
            set
            {
                this.wSPausableSubscriptionManagerInterfaceSupportField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool WSPausableSubscriptionManagerInterfaceSupportSpecified
        {
            get
            {
                return this.wSPausableSubscriptionManagerInterfaceSupportFieldSpecified;
            }
            set
            {
                this.wSPausableSubscriptionManagerInterfaceSupportFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public int MaxNotificationProducers
        {
            get
            {
                return this.maxNotificationProducersField;
            }
            set
            {
                this.maxNotificationProducersField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool MaxNotificationProducersSpecified
        {
            get
            {
                return this.maxNotificationProducersFieldSpecified;
            }
            set
            {
                this.maxNotificationProducersFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public int MaxPullPoints
        {
            get
            {
                return this.maxPullPointsField;
            }
            set
            {
                this.maxPullPointsField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool MaxPullPointsSpecified
        {
            get
            {
                return this.maxPullPointsFieldSpecified;
            }
            set
            {
                this.maxPullPointsFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public bool PersistentNotificationStorage
        {
            get
            {
                return this.persistentNotificationStorageField;
            }
            set
            {
                this.persistentNotificationStorageField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool PersistentNotificationStorageSpecified
        {
            get
            {
                return this.persistentNotificationStorageFieldSpecified;
            }
            set
            {
                this.persistentNotificationStorageFieldSpecified = value;
            }
        }

        [XmlAnyAttributeAttribute()]
        public XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
