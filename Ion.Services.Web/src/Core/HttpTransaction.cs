/*
 * Collects the HTTP components of one request and runs get, set, reload and save operations on an
 * IService, copying the PropertyDescription objects the service returns back onto the components'
 * attributes. Matching is purely by position: the attribute list is built in the same order as the
 * property list sent to the service. That list takes each component's own attributes unless
 * ExcludeAttributesFromTransaction is set, plus the attributes of its direct subcomponents not
 * marked ExcludeFromTransaction. The ComponentResponseBuilder receives every enlisted component
 * and renders the reply text.
 */
using System;
using System.Collections.Generic;

using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Web.Helper;

namespace Ion.Services.Web.Core
{
	public class HttpTransaction
	{
		private List<HttpComponent> m_HttpComponents = new List<HttpComponent>();
		private ComponentResponseBuilder m_Builder;

		public HttpTransaction(HttpRequestArgs args)
		{
			m_Builder = new ComponentResponseBuilder(args.RequestOutputFormat);
		}

		/// <summary>
		/// A component already in the list, as judged by Contains, is ignored, so it is neither
		/// queried twice nor passed to the builder twice.
		/// </summary>
		public void Enlist(HttpComponent httpComponent)
		{
			if (!m_HttpComponents.Contains(httpComponent))
			{
				m_HttpComponents.Add(httpComponent);
				m_Builder.AddHttpComponent(httpComponent);
			}
		}

		public string GetValues(IService service)
		{
			PropertyNameList propertyNameList = new PropertyNameList();
			List<HttpAttribute> attributes = new List<HttpAttribute>();

			BuildPropertyNameList(propertyNameList, attributes);

			// If we need to fetch additional atributes - first see if one of the top components
			// defines the possible values
			bool getPVAndMU = false;
			// Only the first enlisted component decides whether possible values and measuring
			// units are requested for the whole call.
			if (m_HttpComponents[0] != null)
			{
				getPVAndMU = (m_HttpComponents[0].IncludePossibleValues || m_HttpComponents[0].IncludeMeasuringUnits);
			}

			List<PropertyDescription> propertyValues = service.GetProperties(propertyNameList, getPVAndMU);

			//Bind the results to the attributes
			int index = 0;
			// Binding runs over the service's result count, so result i lands on the attribute at
			// position i of the list built above.
			int lastIndex = propertyValues.Count;
			for (; index < lastIndex; index++)
			{
				attributes[index].PropertyDescription = propertyValues[index];
			}

			return m_Builder.ToString();
		}

		/// <summary>
		/// Unlike BuildPropertyNameList, this pass drops subcomponent attributes whose status is
		/// notwritable or unknown from the request. The component's own attributes are sent
		/// whatever their status.
		/// </summary>
		public string SetValues(IService service)
		{
			List<PropertyDescription> properties = new List<PropertyDescription>();
			List<HttpAttribute> propertyAttributes = new List<HttpAttribute>();
			List<HttpAttribute> mappedAttributes = new List<HttpAttribute>();

			foreach (HttpComponent comp in m_HttpComponents)
			{
				if (!comp.ExcludeAttributesFromTransaction)
				{
					IEnumerator<HttpAttribute> attributeEnum = comp.GetAttributesEnumerator();
					while (attributeEnum.MoveNext())
					{
						HttpAttribute attribute = attributeEnum.Current;
						properties.Add(attribute.PropertyDescription);
						mappedAttributes.Add(attribute);
					}
				}


				IEnumerator<HttpComponent> subCompEnum = comp.GetSubComponentsEnumerator();
				while (subCompEnum.MoveNext())
				{
					if (!subCompEnum.Current.ExcludeFromTransaction)
					{
						IEnumerator<HttpAttribute> attributeEnum = subCompEnum.Current.GetAttributesEnumerator();
						while (attributeEnum.MoveNext())
						{
							HttpAttribute attribute = attributeEnum.Current;
							if ((attribute.PropertyDescription.Status == AttributeStatus.notwritable) || (attribute.PropertyDescription.Status == AttributeStatus.unknown))
							{
								//Attributes with status readonly or unknown should never be sent as a SET http command parameter.
								//Still add them to the attribute list but not to the property list.
								propertyAttributes.Add(attribute);
							}
							else
							{
								properties.Add(attribute.PropertyDescription);
								mappedAttributes.Add(attribute);
							}
						}
					}
				}
			}

			// Example: own attributes a and b, plus a subcomponent holding c (notwritable) and d,
			// send a, b and d; result[2] is then bound to d.
			List<PropertyDescription> result = service.SetProperties(properties);

			//Bind the results to the attributes
			int index = 0;
			int lastIndex = result.Count;
			for (; index < lastIndex; index++)
			{
				mappedAttributes[index].PropertyDescription = result[index];
			}

			//Finally add the attribute that we skipped (ex. status readonly)
			index = 0;
			lastIndex = propertyAttributes.Count;
			for (; index < lastIndex; index++)
			{
				mappedAttributes.Add(propertyAttributes[index]);
			}

			return m_Builder.ToString();
		}

		public void ReloadValues(IService service)
		{
			PropertyNameList propertyNameList = new PropertyNameList();
			List<HttpAttribute> attributes = new List<HttpAttribute>();

			BuildPropertyNameList(propertyNameList, attributes);

			List<PropertyDescription> propertyValues = service.ReloadProperties(propertyNameList);

			//Bind the results to the attributes
			for (int i = 0; i < propertyValues.Count; i++)
			{
				// The first notwritable result throws error 300; attributes bound before it keep
				// their new descriptions.
				if (propertyValues[i].Status == AttributeStatus.notwritable)
					throw new IonException("E_SERVICE_OPERATION_ERROR", 300);
				attributes[i].PropertyDescription = propertyValues[i];
			}
		}

		public void SaveValues(IService service)
		{
			//this should "save" all properties related to the service.
			service.SaveProperties(null);
		}

		public override string ToString()
		{
			return m_Builder.ToString();
		}

		private void BuildPropertyNameList(PropertyNameList propNameList, List<HttpAttribute> attributeList)
		{
			//Build the properties name list and also the the attribute list
			foreach (HttpComponent comp in m_HttpComponents)
			{
				//Ignore the attributes owned by the component
				if (!comp.ExcludeAttributesFromTransaction)
				{
					IEnumerator<HttpAttribute> attributeEnum = comp.GetAttributesEnumerator();
					while (attributeEnum.MoveNext())
					{
						HttpAttribute attrib = attributeEnum.Current;
						// Each property is named by the owning component's FullName, a dot and the
						// attribute name.
						PropertyName pname = propNameList.AddPropertyName(attrib.AttributeInfo.IonServiceProperty, comp.FullName + '.' + attrib.AttributeInfo.Name);
						pname.IncludePossibleValues = comp.IncludePossibleValues;
						pname.IncludeMeasuringUnits = comp.IncludeMeasuringUnits;

						attributeList.Add(attrib);
					}
				}

				IEnumerator<HttpComponent> subCompEnum = comp.GetSubComponentsEnumerator();
				while (subCompEnum.MoveNext())
				{
					if (!subCompEnum.Current.ExcludeFromTransaction)
					{
						IEnumerator<HttpAttribute> attributeEnum = subCompEnum.Current.GetAttributesEnumerator();
						while (attributeEnum.MoveNext())
						{
							HttpAttribute attrib = attributeEnum.Current;
							PropertyName pname = propNameList.AddPropertyName(attrib.AttributeInfo.IonServiceProperty, subCompEnum.Current.FullName + '.' + attrib.AttributeInfo.Name);
							// Subcomponent attributes take the possible-values and measuring-unit
							// flags of the parent component, not their own.
							pname.IncludePossibleValues = comp.IncludePossibleValues;
							pname.IncludeMeasuringUnits = comp.IncludeMeasuringUnits;

							attributeList.Add(attrib);
						}
					}
				}
			}
		}
	}
}
