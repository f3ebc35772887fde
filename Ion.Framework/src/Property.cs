/*
 * Holds a named, typed value exposed untyped through IProperty, with optional lazy lookup of a
 * registered service by Identifier.
 */
using System;
using System.Xml.Serialization;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;

using System.Management;
using Ion.Framework.Service;

namespace Ion.Framework
{
	/// <summary>
	/// Defines a named property value
	/// </summary>
	public class Property<T> : IProperty
	{	
		T m_Value = default(T);
		string m_Name = string.Empty;
		
		string m_Type = "System.String";
		string m_Identifier = string.Empty;
		
		public Property()
		{
		}
		
		public Property(string name, T value)
		{
			m_Value = value;
			m_Name = name;
		}
		
		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}
		
		public object Value
		{
			get 
			{ 
				// When TypeString names the service type and no value is set, the service
				// registered under Identifier is fetched and cached. The cast throws if that
				// service is not a T.
				if (m_Type == "Altetix.Service" && m_Value == null)
				{
					m_Value = (T)(object)ServiceManager.GetInstance().GetService(this.Identifier);
				}
				return m_Value; 
			}
			set { m_Value = (T)value; }
		}
		
		public string TypeString
		{
			get { return m_Type; }
			set { m_Type = value; }
		}
		
		public string Identifier
		{
			get { return m_Identifier; }
			set { m_Identifier = value; }
		}
	}
}
