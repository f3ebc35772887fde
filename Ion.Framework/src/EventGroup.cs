/*
 * Composite node of the event tree: keeps child sinks and groups in insertion order, plus the
 * Operator the evaluator uses to judge completion (And: all children, Or: any).
 */
using System.Collections.Generic;
using System.Collections;
using System.Web;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;

namespace Ion.Framework
{
	public class EventGroup : EventState
	{
		private List<EventState> m_List = new List<EventState>();
		private Operator m_Operator;
		
		public EventGroup() : base()
		{
		}
		
		public EventGroup(EventGroup parent) : base()
		{
			this.m_Parent = parent;		
		}
		
		public Operator Operator
		{
			get { return m_Operator; }
			set { m_Operator =value; }
		}
				
		public void AddEventState(EventState eventState)
		{
			m_List.Add(eventState);
		}
		
		/// <summary>
		/// Returns a new enumerator on each read, so every walk starts at the first child.
		/// </summary>
		public IEnumerator<EventState> EventListEnumerator
		{
			get { return m_List.GetEnumerator(); }
		}
	}
}
