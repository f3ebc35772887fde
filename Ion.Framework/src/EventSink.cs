/*
 * Decides whether a notification passes a sink's optional filter and counts accepted ones. When
 * the count reaches the sink's Counter, the sink is marked completed.
 */
using System;
using System.Collections.Generic;
using System.Web;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;

namespace Ion.Framework
{
	/// <summary>
	/// EventSink. Leaf node that waits for notifications of a topic.
	/// </summary>
	public class EventSink : EventState
	{
		private string m_TopicName = string.Empty;
		private EventSinkFilter m_Filter;
		/// <summary>
		/// Number of notifications accepted since the last Reset; compared against m_Counter.
		/// </summary>
		private int m_InternalCounter = 0;
		/// <summary>
		/// Built from the filter's condition text on first use and then reused.
		/// </summary>
		private ICondition m_Condition;
		private string m_UniqueId = Guid.NewGuid().ToString();
		private int m_Counter = 1;		// by default

		/// <summary>
		/// Constructor receives a parent
		/// </summary>
		/// <param name="parent"></param>
		public EventSink(EventGroup parent) : base()
		{
			this.m_Parent = parent;
		}
		
		/// <param name="parent"></param>
		/// <param name="topicName"></param>
		public EventSink(EventGroup parent, string topicName) : base()
		{
			this.m_Parent = parent;
			this.m_TopicName = topicName;
		}

		/// <param name="parent"></param>
		/// <param name="topicName"></param>
		/// <param name="filter"></param>
		public EventSink(EventGroup parent, string topicName, EventSinkFilter filter) : base()
		{
			this.m_Parent = parent;
			this.m_Filter = filter;
			this.m_TopicName = topicName;
		}
		
		public string TopicName
		{
			get { return m_TopicName; }
			set { m_TopicName = value; }
		}
		
		public List<string> Sources
		{
			// Null when no filter is set; the setter creates a filter on demand.
			get { if (m_Filter != null) return m_Filter.Sources; else return null; }
			set 
			{ 
				if (m_Filter == null) m_Filter = new EventSinkFilter();
				m_Filter.Sources = value;
			}
		}
		
		public EventSinkFilter Filter
		{
			get { return this.m_Filter; }
			set { this.m_Filter = value; }
		}

		public override void Reset()
		{
			base.Reset();
			// Clearing the count makes the sink require Counter new notifications again.
			m_InternalCounter = 0;
		}
		
		/// <summary>
		/// Evaluates the notification
		/// </summary>
		/// <param name="notificationArgs"></param>
		/// <returns></returns>
		public bool ProcessNotification(EventManagerArgs notificationArgs)
		{
			// No conditions was imposed. Perform the action
			if (m_Filter == null)
			{
				// Without a filter, every notification is accepted.
				m_InternalCounter++;
				if (m_InternalCounter >= m_Counter)
				{
					m_Completed = true;
				}
				return true;
			}
			
			// Sources
			if (m_Filter.Sources.Count > 0)
			{
				// When sources are listed, the notification's source must equal one of them,
				// ignoring case; an empty source is rejected.
				string source = string.Empty;
				if (notificationArgs.Source != string.Empty)
				{
					source = notificationArgs.Source;
				}
				if (source == string.Empty)
				{
					return false;
				}
				
				// looks for a match or not
				bool match = false;
				foreach (string sourceName in m_Filter.Sources)
				{
					if (string.Compare(sourceName, source, true) == 0)
					{
						match = true;
						break;
					}
				}
				
				if (match == false)
				{
					return false;
				}
			}

			// Condition
			if (m_Filter.Condition != string.Empty)
			{
				if (m_Condition == null)
				{
					m_Condition = new Condition(m_Filter.Condition);
					if (m_Condition == null) return false;
				}
				if (m_Condition != null)
				{
					// The condition is evaluated with no context, only the notification's
					// arguments.
					if (m_Condition.Evaluate(null, notificationArgs.Args) == false)
					{
						return false;
					}
				}
			}
			
			// Condition counter fulfilled
			m_InternalCounter++;
			// Example: with Counter 3, the third accepted notification sets Completed; a Counter
			// of 0 or less completes on the first.
			if (m_InternalCounter >= m_Counter)
			{
				m_Completed = true;
			}
			
			return true;
		}
		
		/// <summary>
		/// Number of accepted notifications needed to complete; defaults to 1.
		/// </summary>
		public int Counter
		{
			get { return m_Counter; }
			set { m_Counter = value; } 
		}
	}
}
