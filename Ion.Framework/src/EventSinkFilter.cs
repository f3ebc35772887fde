/*
 * Holds the filter criteria for one event sink, filled from its filter XML element: source names,
 * categories, interfaces and condition text. An empty Condition means no condition.
 */
using System.Collections.Generic;
using System.Web;

namespace Ion.Framework
{
	public class EventSinkFilter
	{
		
		private List<string> m_Sources = new List<string>();
		private List<string> m_Categories = new List<string>();
		private List<string> m_Interfaces = new List<string>();
		private string m_Condition = string.Empty;
		
		public EventSinkFilter()
		{
		}
				
		public List<string> Sources
		{
			set { m_Sources =  value; }
			get { return m_Sources; }
		}
		
		public List<string> Categories
		{
			get { return m_Categories; }
		}
		
		public List<string> Interfaces
		{
			get { return m_Interfaces; }
		}
		
		public string Condition
		{
			get { return m_Condition; }
			set { m_Condition = value; }
		}
	}

}
