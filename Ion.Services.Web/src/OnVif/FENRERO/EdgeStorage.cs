using System;
using System.Collections.Generic;
using System.Text;
using Ion.Services.Web.Core;
using Ion.Framework.Core;
using Ion.Soap.Common;
using Ion.Framework.Service;
using System.Xml.Serialization;
using System.Xml;
using Ion.Services.Media.Common;
using Ion.Framework;

namespace Ion.Services.Web.OnVif.FENRERO
{
	namespace Ion.Services.Web.OnVif.FENRERO.EdgeStorage
	{
		[Serializable()]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://fenrero.com/wsdl/ver10/edgestorage")]
		[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://fenrero.com/wsdl/ver10/edgestorage", IsNullable = false)]
		[IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
		public class GetEdgeStorageRecordingConfig : OnVifBase, System.Xml.Serialization.IXmlSerializable
		{
			public override OnVifAccess GetAccessLevel
			{
				get { return OnVifAccess.readmedia; }
			}

			public override string SerializeFromGetRequest( HttpRequestArgs args )
			{
				var reply = new GetEdgeStorageRecordingConfigResponse();

				var storageList = StorageManager.GetInstance().StorageProfileList();

				var configurations = new List<RecordingConfig>();

				var serviceManager = ServiceManager.GetInstance();

				PropertyDescription propertyDescription = null;

				int sdCardNumber = 1;

				storageList.ForEach( x =>
				{
					if ( x.RecorderType == RecorderType.RealTimeSecondary || x.RecorderType == RecorderType.RealTimePrimary )
					{
						if ( x.RecordingSupported )
						{
							var recordingConfig = new RecordingConfig();

							recordingConfig.StorageName = string.Format( "SD Card {0}", sdCardNumber++ );

							recordingConfig.RecordingEnabled = x.IsActive && x.RecorderTypeEnable;

							recordingConfig.RecordingPolicy = new RecordingPolicyType();

							propertyDescription = serviceManager.GetPropertyDescription( "recorder.groomingmethod" );

							if ( System.Convert.ToString( propertyDescription.Value ) == "Chronological" )
							{
								recordingConfig.RecordingPolicy.Rotation = RotationType.DiskSize;
							}
							else if ( System.Convert.ToString( propertyDescription.Value ) == "RetentionTime" )
							{
								recordingConfig.RecordingPolicy.Rotation = RotationType.Daily;
							}
							else
							{
								// Default to Chronological
								recordingConfig.RecordingPolicy.Rotation = RotationType.DiskSize;
							}

							

							// If we are in retention time time, then set the retention time
							if ( recordingConfig.RecordingPolicy.Rotation == RotationType.Daily )
							{
								propertyDescription = serviceManager.GetPropertyDescription( "videoinput_1:0.recording.retentiontime" );

								if ( propertyDescription != null )
								{
									recordingConfig.RecordingPolicy.RotationDays = System.Convert.ToInt32( propertyDescription.Value );

									recordingConfig.RecordingPolicy.RotationDaysSpecified = true;
								}
								else
								{
									recordingConfig.RecordingPolicy.RotationDays = 0;

									recordingConfig.RecordingPolicy.RotationDaysSpecified = false;
								}
							}

							recordingConfig.RecordingTypes = new RecordingTypeType();

							propertyDescription = serviceManager.GetPropertyDescription( "videoinput_1:0.recording.recordmode" );

							if ( propertyDescription != null )
							{
								RecordMode recordMode = RecordMode.Unknown;
								if ( System.Enum.TryParse<RecordMode>( System.Convert.ToString( propertyDescription.Value ), out recordMode ) )
								{
									if ( recordMode == RecordMode.RecordContinuous )
									{
										recordingConfig.RecordingTypes.Continuous = new ContinuousRecordingType();
										recordingConfig.RecordingTypes.EventBased = null;
									}
									else
									{
										recordingConfig.RecordingTypes.Continuous = null;
										recordingConfig.RecordingTypes.EventBased = new EventBasedRecordingType();

										var eventList = new List<EventTypesType>();

										if ( ( recordMode & RecordMode.RecordOnDemand ) == RecordMode.RecordOnDemand )
										{
											eventList.Add( EventTypesType.ApiTriggered );
										}

										if ( ( recordMode & RecordMode.RecordOnMotion ) == RecordMode.RecordOnMotion )
										{
											eventList.Add( EventTypesType.VMD );
										}

										if ( ( recordMode & RecordMode.RecordOnCamera ) == RecordMode.RecordOnCamera )
										{
											eventList.Add( EventTypesType.ApiTriggered );
										}

										recordingConfig.RecordingTypes.EventBased.EventTypes = eventList.ToArray();

										recordingConfig.RecordingTypes.EventBased.PostRecordingDurationSpecified = false;
										propertyDescription = serviceManager.GetPropertyDescription( "videoinput_1:0.recording.eventrecordingpostduration" );

										if ( propertyDescription != null )
										{
											recordingConfig.RecordingTypes.EventBased.PostRecordingDuration = System.Convert.ToInt32( propertyDescription.Value );

											recordingConfig.RecordingTypes.EventBased.PostRecordingDurationSpecified = true;
										}

										recordingConfig.RecordingTypes.EventBased.PreRecordingDurationSpecified = false;

										propertyDescription = serviceManager.GetPropertyDescription( "videoinput_1:0.recording.eventrecordingpreduration" );

										if ( propertyDescription != null )
										{
											recordingConfig.RecordingTypes.EventBased.PreRecordingDuration = System.Convert.ToInt32( propertyDescription.Value );

											recordingConfig.RecordingTypes.EventBased.PreRecordingDurationSpecified = true;
										}

										recordingConfig.RecordingTypes.EventBased.RecordingDurationSpecified = false;

										propertyDescription = serviceManager.GetPropertyDescription( "recorder.maximumfileduration" );

										if ( propertyDescription != null )
										{
											recordingConfig.RecordingTypes.EventBased.RecordingDuration = System.Convert.ToInt32( propertyDescription.Value );

											recordingConfig.RecordingTypes.EventBased.RecordingDurationSpecified = true;
										}
									}
								}
							}

							configurations.Add( recordingConfig );
						}
					}
				} );

				reply.Configurations = configurations.ToArray();

				return OnVifService.Serialize( reply );
			}

			public System.Xml.Schema.XmlSchema GetSchema()
			{
				throw new System.NotImplementedException();
			}

			public void ReadXml(System.Xml.XmlReader reader)
			{
			}

			public void WriteXml(System.Xml.XmlWriter writer)
			{
				throw new System.NotImplementedException();
			}
		}

		/// <remarks/>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
		[System.SerializableAttribute()]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://fenrero.com/wsdl/ver10/edgestorage")]
		[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://fenrero.com/wsdl/ver10/edgestorage", IsNullable = false)]
		public class GetEdgeStorageRecordingConfigResponse : System.Xml.Serialization.IXmlSerializable
		{
			private RecordingConfig[] configurationsField;

			/// <remarks/>
			[System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false, Namespace = "http://fenrero.com/wsdl/ver10/edgestorage/schema")]
			public RecordingConfig[] Configurations
			{
				get
				{
					return this.configurationsField;
				}
				set
				{
					this.configurationsField = value;
				}
			}

			public System.Xml.Schema.XmlSchema GetSchema()
			{
				throw new System.NotImplementedException();
			}

			public void ReadXml(System.Xml.XmlReader reader)
			{
				throw new System.NotImplementedException();
			}

			public void WriteXml(System.Xml.XmlWriter writer)
			{
				writer.WriteStartElement( "GetEdgeStorageRecordingConfigResponse", "http://fenrero.com/wsdl/ver10/edgestorage" );

				writer.WriteStartElement( "Configurations" );

				foreach ( var item in this.configurationsField )
				{
					item.WriteXml( writer );
				}

				writer.WriteEndElement();

				writer.WriteEndElement();
			}
		}

		[Serializable()]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://fenrero.com/wsdl/ver10/edgestorage")]
		[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://fenrero.com/wsdl/ver10/edgestorage", IsNullable = false)]
		[IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
		public class SetEdgeStorageRecordingConfig : OnVifBase, System.Xml.Serialization.IXmlSerializable
		{
			private RecordingConfigType configurationField;

			/// <remarks/>
			[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
			public RecordingConfigType Configuration
			{
				get
				{
					return this.configurationField;
				}
				set
				{
					this.configurationField = value;
				}
			}

			public override string TranslateRequest()
			{
				var payload = new StringBuilder();

				m_MustSave = true;

				if ( this.configurationField.RecordingConfig == null )
				{
					throw new SoapException( SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.ConfigModify, SoapFaultDetail.ConfigModify );
				}

				// Find the storage profile to change
				StorageProfileInfo storageProfile = null;
				int sdCardNumber = 1;
				StorageManager.GetInstance().StorageProfileList().ForEach( x =>
				{
					if ( !( ( x.RecorderType == RecorderType.RealTimeSecondary || x.RecorderType == RecorderType.RealTimePrimary ) && x.RecordingSupported ) )
					{
						return;
					}

					string storageName = string.Format( "SD Card {0}", sdCardNumber++ );

					if ( storageProfile == null && string.Compare( storageName, this.configurationField.RecordingConfig.StorageName, true ) == 0 )
					{
						storageProfile = x;
					}
				} );

				if ( storageProfile == null )
				{
					throw new SoapException( SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.ConfigModify, SoapFaultDetail.ConfigModify );
				}

				storageProfile.IsActive = this.configurationField.RecordingConfig.RecordingEnabled;
				storageProfile.RecorderType |= RecorderType.RealTimeSecondary;
				storageProfile.RecorderTypeEnable = this.configurationField.RecordingConfig.RecordingEnabled;

				// This will alert anyone listening to the storage profile list that is has changed
				payload.Append( "system.storage.profiles=" + storageProfile.ToString() + Environment.NewLine );

				if ( this.configurationField.RecordingConfig.RecordingPolicy != null )
				{
					if ( this.configurationField.RecordingConfig.RecordingPolicy.Rotation == RotationType.DiskSize )
					{
						payload.Append( "recorder.groomingmethod=Chronological" + Environment.NewLine );
					}
					else if ( this.configurationField.RecordingConfig.RecordingPolicy.RotationDaysSpecified )
					{
						payload.Append( "recorder.groomingmethod=RetentionTime" + Environment.NewLine );
						payload.Append( string.Format( "videoinput_1:0.recording.retentiontime={0}{1}", this.configurationField.RecordingConfig.RecordingPolicy.RotationDays, Environment.NewLine ) );
						payload.Append( "videoinput_1:0.recording.useglobalretentiontime=false" + Environment.NewLine );
					}
				}

				if ( this.configurationField.RecordingConfig.RecordingTypes != null )
				{
					if ( this.configurationField.RecordingConfig.RecordingTypes.Continuous != null )
					{
						payload.Append( "videoinput_1:0.recording.recordmode=RecordContinuous" + Environment.NewLine );
					}
					else if ( this.configurationField.RecordingConfig.RecordingTypes.EventBased != null && this.configurationField.RecordingConfig.RecordingTypes.EventBased.EventTypes != null )
					{
						string eventType = null;

						foreach ( var item in this.configurationField.RecordingConfig.RecordingTypes.EventBased.EventTypes )
						{
							if ( item == EventTypesType.ApiTriggered )
							{
								eventType = string.IsNullOrEmpty( eventType ) ? "RecordOnDemand" : eventType + ",RecordOnDemand";
							}
							else if ( item == EventTypesType.VMD )
							{
								eventType = string.IsNullOrEmpty( eventType ) ? "RecordOnMotion" : eventType + ",RecordOnMotion";
							}
							else if ( item == EventTypesType.PIR )
							{
								eventType = string.IsNullOrEmpty( eventType ) ? "RecordOnDemand" : eventType + ",RecordOnDemand";
							}
							else if ( item == EventTypesType.AllEvents )
							{
								eventType = string.IsNullOrEmpty( eventType ) ? "RecordOnDemand" : eventType + ",RecordOnDemand";
							}
						}

						if ( string.IsNullOrEmpty( eventType ) )
						{
							// Default to RecordOnDemand
							eventType = "RecordOnDemand";
						}

						payload.Append( "videoinput_1:0.recording.recordmode=" + eventType + Environment.NewLine );

						if ( this.configurationField.RecordingConfig.RecordingTypes.EventBased.PostRecordingDurationSpecified )
						{
							payload.Append( string.Format( "videoinput_1:0.recording.eventrecordingpostduration={0}{1}", this.configurationField.RecordingConfig.RecordingTypes.EventBased.PostRecordingDuration, Environment.NewLine ) );
							payload.Append( "videoinput_1:0.recording.eventrecordingpostdurationenabled=true" + Environment.NewLine );
						}

						if ( this.configurationField.RecordingConfig.RecordingTypes.EventBased.PreRecordingDurationSpecified )
						{
							payload.Append( string.Format( "videoinput_1:0.recording.eventrecordingpreduration={0}{1}", this.configurationField.RecordingConfig.RecordingTypes.EventBased.PreRecordingDuration, Environment.NewLine ) );
							payload.Append( "videoinput_1:0.recording.eventrecordingpredurationenabled=true" + Environment.NewLine );
						}

						if ( this.configurationField.RecordingConfig.RecordingTypes.EventBased.RecordingDurationSpecified )
						{
							payload.Append( string.Format( "recorder.maximumfileduration={0}{1}", this.configurationField.RecordingConfig.RecordingTypes.EventBased.RecordingDuration, Environment.NewLine ) );
						}
					}
				}
				
				return GenerateSetParamsPayload( payload.ToString() );
			}

			public override string SerializeFromActionRequest( string ionApiPayload, HttpRequestArgs args )
			{
				if ( !OnVifHelper.GetInstance().ValidateRequestArgs( args ) )
				{
					throw new SoapException( SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.ConfigModify, SoapFaultDetail.ConfigModify );
				}

				return SerializeXmlResponse( new SetEdgeStorageRecordingConfigResponse(), 1024 );
			}
			public System.Xml.Schema.XmlSchema GetSchema()
			{
				throw new System.NotImplementedException();
			}

			public void ReadXml(System.Xml.XmlReader reader)
			{
				while (reader.Read())
				{
					if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.LocalName == "Configuration")
					{
						this.configurationField = new RecordingConfigType();

						this.configurationField.ReadXml(reader.ReadSubtree());
					}
				}
			}

			public void WriteXml(System.Xml.XmlWriter writer)
			{
				throw new System.NotImplementedException();
			}
		}
	}
}
