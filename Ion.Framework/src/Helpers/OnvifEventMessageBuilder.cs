using System;
using System.Collections.Generic;
using System.Security;
using System.Text;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// OnvifEventMessageBuilder builds Onvif event message.
    /// </summary>
    public class OnvifEventMessageBuilder : IResettable, IDisposable
    {
        /// <summary>
        /// The timestamp format used to build the message.
        /// </summary>
        private const string TIMESTAMP_FORMAT = "yyyy-MM-ddTHH:mm:ss.fffZ";

        /// <summary>
        /// Templates are built once per instance in the constructor and reused across pool
        /// checkouts. Reset does not touch them.
        /// </summary>
        private string m_MessageContainerTemplate;
        private string m_MessageTemplate;
        private string m_MessageSampleSimpleItem;
        private string m_MessageSampleElementItem;
        private StringBuilder m_MessageContainerBuilder = new StringBuilder();
        private StringBuilder m_MessageBuilder = new StringBuilder();
        private StringBuilder m_MessageSourceItemsBuilder = new StringBuilder();
        private StringBuilder m_MessageDataItemsBuilder = new StringBuilder();
        private List<Tuple<string, string>> m_SourceItems = new List<Tuple<string, string>>();
        private List<Tuple<string, string, OnvifItemType>> m_DataItems = new List<Tuple<string, string, OnvifItemType>>();
        private List<string> m_Namespaces = new List<string>();
        private string m_Topic;
        private string m_Timestamp;

        /// <summary>
        /// Pool of OnvifEventMessageBuilder objects.
        /// </summary>
        public static SimpleObjectPool<OnvifEventMessageBuilder> OnvifEventMessageBuilderPool =
            new SimpleObjectPool<OnvifEventMessageBuilder>( 10, () => { return new OnvifEventMessageBuilder( OnvifMessageType.Eventing ); }, false, 50 );

        /// <summary>
        /// Pool of OnvifEventMessageBuilder objects.
        /// </summary>
        public static SimpleObjectPool<OnvifEventMessageBuilder> OnvifMetadataMessageBuilderPool =
            new SimpleObjectPool<OnvifEventMessageBuilder>(10, () => { return new OnvifEventMessageBuilder(OnvifMessageType.Metadata); }, false, 50);

        /// <summary>
        /// Fixed at construction. It selects both the container template and the pool to return to,
        /// so it must not change after the instance is built.
        /// </summary>
        private OnvifMessageType m_MessageType = OnvifMessageType.Eventing;
        private string m_TopicDialect = "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet";
        private string m_SubscriptionRef = string.Empty;
        private string m_ProducerRef = string.Empty;
        private string m_PropertyOperation = "Initialized";

        /// <summary>
        /// Construct a OnvifEventMessageBuilder.
        /// </summary>
		/// <param name="messageType"></param>
        private OnvifEventMessageBuilder( OnvifMessageType messageType )
        {
            // The type must be set before PrepareTemplate, which branches on it.
            this.m_MessageType = messageType;
            this.PrepareTemplate();
        }

        /// <summary>
        /// Releases the allocated resources. This method is meant to be called
        /// before this object is actually discarded.
        /// </summary>
        public void Dispose()
        {
            if( this.m_MessageType == OnvifMessageType.Eventing )
            {
                // Disposing returns the instance to its pool rather than freeing it. Using the
                // instance after Dispose shares it with the next borrower.
                OnvifEventMessageBuilder.OnvifEventMessageBuilderPool.Checkin( this );
            }
            else
            {
                OnvifEventMessageBuilder.OnvifMetadataMessageBuilderPool.Checkin(this);
            }
        }
        
        /// <summary>
        /// Resets the object so that it is ready to be used again as if
        /// the object had just been constructed.
        /// </summary>
        public void Reset()
        {
            // The defaults restored here must match the field initializers above, so a pooled
            // instance behaves exactly like a new one.
            m_MessageContainerBuilder.Clear();
            m_MessageBuilder.Clear();
            m_MessageSourceItemsBuilder.Clear();
            m_MessageDataItemsBuilder.Clear();
            m_SourceItems.Clear();
            m_DataItems.Clear();
            m_Namespaces.Clear();
            // After Reset, the topic and timestamp format as empty text until they are set again.
            m_Topic = null;
            m_Timestamp = null;
            this.m_TopicDialect = "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet";
            this.m_SubscriptionRef = string.Empty;
            this.m_ProducerRef = string.Empty;
            this.m_PropertyOperation = "Initialized";
        }

        /// <summary>
        /// Add a source item information to the message.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void AddSourceItem( string name, string value )
        {
            m_SourceItems.Add( new Tuple<string, string>( name, value ) );
        }

        /// <summary>
        /// Add a data item information to the message.
        /// </summary>
        /// <param name="name">Data name.</param>
        /// <param name="value">Data value.</param>
        public void AddDataItem( string name, string value )
        {
            this.AddDataItem( OnvifItemType.SimpleItem, name, value );
        }

        /// <summary>
        /// Add a data item information to the message.
        /// </summary>
        /// <param name="type">Specify Item type is simple item or element item.</param>
        /// <param name="name">Data name.</param>
        /// <param name="value">Data value.</param>
        public void AddDataItem( OnvifItemType type, string name, string value )
        {
            m_DataItems.Add( new Tuple<string, string, OnvifItemType>( name, value, type ) );
        }

        /// <summary>
        /// Add the Onvif event message namepace.
        /// </summary>
        public void AddNamespace( string ns )
        {
            m_Namespaces.Add( ns );
        }

        /// <summary>
        /// Set the metadata topic of the event message.
        /// </summary>
        /// <param name="topic"></param>
        public void SetTopic( string topic )
        {
            this.m_Topic = topic;
        }

        /// <summary>
        /// Set the TimeStamp for the Onvif event message.
        /// </summary>
        /// <param name="ts"></param>
        public void SetTimestamp( DateTime ts )
        {
            // The DateTime is formatted as given, with no conversion. A local time would still be
            // written with the literal Z suffix, so pass a UTC value.
            this.m_Timestamp = ts.ToString( OnvifEventMessageBuilder.TIMESTAMP_FORMAT );
        }

        /// <summary>
        /// Set the topic dialog of the event message. The dialog takes its value
        /// from Onvif's Topic namespace which you may find a topic.
        /// The default is : http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet
        /// </summary>
        /// <param name="dialect"></param>
        public void SetTopicDialect( string dialect )
        {
            this.m_TopicDialect = dialect;
        }

        /// <summary>
        /// Set the subscribe reference. It can be used by client side to
        /// know which subscription connection reports this notification.
        /// </summary>
        /// <param name="subscriberRef"></param>
        public void SetSubscriberRef( string subscriberRef )
        {
            this.m_SubscriptionRef = subscriberRef;
        }

        /// <summary>
        /// Set the producer reference. It can be used by client side to paire
        /// the notification with a metadata proccessor reference.
        /// </summary>
        /// <param name="producerRef"></param>
        public void SetProducerRef( string producerRef )
        {
            this.m_ProducerRef = producerRef;
        }

        /// <summary>
        /// Set the property operation.
        /// </summary>
        /// <param name="propOperation"></param>
        public void SetPropertyOperation( string propOperation )
        {
            this.m_PropertyOperation = propOperation;
        }

        /// <summary>
        /// Get the Onvif event Message. We skipped the Onvif Container in the message.
        /// </summary>
        /// <returns></returns>
        public string GetMessage()
        {
            // GetMessage can be called repeatedly. It rebuilds from the item lists each time
            // instead of appending to earlier output.
            this.m_MessageSourceItemsBuilder.Clear();
            this.m_MessageDataItemsBuilder.Clear();
            this.m_MessageBuilder.Clear();

            this.m_SourceItems.ForEach( x =>
            {
                // Names and values are XML-escaped before they are inserted.
                // Source items are always written as SimpleItem.
                this.m_MessageSourceItemsBuilder.AppendFormat( this.m_MessageSampleSimpleItem, SecurityElement.Escape( x.Item1 ), SecurityElement.Escape( x.Item2 ) );
            } );

            this.m_DataItems.ForEach( x =>
            {
                string itemFormat = x.Item3 == OnvifItemType.SimpleItem ? this.m_MessageSampleSimpleItem : this.m_MessageSampleElementItem;
                // For ElementItem, the value goes in as raw inner XML, so it must already be
                // well-formed markup.
                this.m_MessageDataItemsBuilder.AppendFormat( itemFormat, SecurityElement.Escape( x.Item1 ), x.Item3 == OnvifItemType.SimpleItem ? SecurityElement.Escape( x.Item2 ) : x.Item2 );
            } );

            // The placeholder order matches m_MessageTemplate: {0} timestamp, {1} property
            // operation, {2} source items, {3} data items.
            this.m_MessageBuilder.AppendFormat( this.m_MessageTemplate, this.m_Timestamp, this.m_PropertyOperation, this.m_MessageSourceItemsBuilder.ToString(), this.m_MessageDataItemsBuilder.ToString() );

            return this.m_MessageBuilder.ToString();
        }

        /// <summary>
        /// ToString implementation.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            m_MessageContainerBuilder.Clear();

            string namespaces = string.Empty;
            // Namespace strings are joined with spaces into the root element's attribute list.
            // Each one must be a complete attribute such as xmlns:x="...".
            if ( m_Namespaces.Count > 0 )
            {
                namespaces = string.Join( " ", m_Namespaces );
            }

            // The eventing template takes 4 arguments and the metadata template takes 6. Adding or
            // reordering placeholders in PrepareTemplate requires matching changes here, or
            // AppendFormat throws FormatException.
            if (m_MessageType == OnvifMessageType.Eventing) 
            {
                m_MessageContainerBuilder.AppendFormat(m_MessageContainerTemplate, namespaces,
                    m_TopicDialect, m_Topic, GetMessage());
            }
            else
            {
                m_MessageContainerBuilder.AppendFormat(
                    m_MessageContainerTemplate,
                    namespaces,
                    m_SubscriptionRef,
                    m_TopicDialect,
                    m_Topic,
                    m_ProducerRef,
                    GetMessage()
                    );
            }
            return m_MessageContainerBuilder.ToString();
        }

        /// <summary>
        /// Prepare the message template.
        /// </summary>
        private void PrepareTemplate()
        {
            StringBuilder templateBuilder = new StringBuilder();

            if (this.m_MessageType == OnvifMessageType.Eventing)
            {
                templateBuilder.Append(@"<?xml version=""1.0"" encoding=""UTF-8""?>" + Environment.NewLine);
                templateBuilder.Append(@"<tt:MetadataStream xmlns:tt=""http://www.onvif.org/ver10/schema"" xmlns:wsnt=""http://docs.oasis-open.org/wsn/b-2"" xmlns:tns1=""http://www.onvif.org/ver10/topics"" {0}>" + Environment.NewLine);
                templateBuilder.Append(@"<tt:Event>" + Environment.NewLine);
                templateBuilder.Append(@"<wsnt:NotificationMessage>" + Environment.NewLine);
                templateBuilder.Append(@"<wsnt:Topic Dialect=""{1}"">{2}</wsnt:Topic>" + Environment.NewLine);
                templateBuilder.Append(@"<wsnt:Message>" + Environment.NewLine);
                templateBuilder.Append(@"{3}" + Environment.NewLine);
                templateBuilder.Append(@"</wsnt:Message>" + Environment.NewLine);
                templateBuilder.Append(@"</wsnt:NotificationMessage>" + Environment.NewLine);
                templateBuilder.Append(@"</tt:Event>" + Environment.NewLine);
                templateBuilder.Append(@"</tt:MetadataStream>" + Environment.NewLine);
                m_MessageContainerTemplate = templateBuilder.ToString();
            }
            else
            {
                // AppendLine plus Environment.NewLine emits a blank line after each of these
                // parts. That is harmless in XML, but it does show in the output text.
                templateBuilder.AppendLine(@"<wsnt:NotificationMessage xmlns:wsnt='http://docs.oasis-open.org/wsn/b-2' {0}>" + Environment.NewLine);
                templateBuilder.AppendLine(@"<wsnt:SubscriptionReference><wsa5:Address xmlns:wsa5='http://www.w3.org/2005/08/addressing'>{1}</wsa5:Address></wsnt:SubscriptionReference>" + Environment.NewLine);
                templateBuilder.AppendLine(@"<wsnt:Topic Dialect='{2}'>{3}</wsnt:Topic>" + Environment.NewLine);
                templateBuilder.AppendLine(@"<wsnt:ProducerReference><wsa5:Address xmlns:wsa5='http://www.w3.org/2005/08/addressing'>{4}</wsa5:Address></wsnt:ProducerReference>" + Environment.NewLine);
                templateBuilder.Append(@"<wsnt:Message>" + Environment.NewLine);
                templateBuilder.Append(@"{5}" + Environment.NewLine);
                templateBuilder.Append(@"</wsnt:Message>" + Environment.NewLine);
                templateBuilder.AppendLine(@"</wsnt:NotificationMessage>");

                m_MessageContainerTemplate = templateBuilder.ToString();
            }

            templateBuilder.Clear();
            // Literal braces cannot appear in these templates without being doubled, because every
            // template is passed through AppendFormat.
            templateBuilder.Append(@"<tt:Message xmlns:tt=""http://www.onvif.org/ver10/schema"" xmlns:wsnt=""http://docs.oasis-open.org/wsn/b-2"" xmlns:tns1=""http://www.onvif.org/ver10/topics"" xmlns:wsa5=""http://www.w3.org/2005/08/addressing"" UtcTime=""{0}"" PropertyOperation=""{1}"">" + Environment.NewLine);
            templateBuilder.Append(@"<tt:Source>" + Environment.NewLine);
            templateBuilder.Append(@"{2}");
            templateBuilder.Append(@"</tt:Source>" + Environment.NewLine);
            templateBuilder.Append(@"<tt:Data>" + Environment.NewLine);
            templateBuilder.Append(@"{3}");
            templateBuilder.Append(@"</tt:Data>" + Environment.NewLine);
            templateBuilder.Append(@"</tt:Message>" + Environment.NewLine);

            m_MessageTemplate = templateBuilder.ToString();

            m_MessageSampleSimpleItem = @"<tt:SimpleItem Name=""{0}"" Value=""{1}""/>" + Environment.NewLine;
            m_MessageSampleElementItem = @"<tt:ElementItem Name=""{0}"">{1}</tt:ElementItem>" + Environment.NewLine;
        }
    }
}
