using System.Web;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;

namespace Ion.Framework
{
	/// <summary>
	/// Defines a state. A state is a node. Nodes can be event sinks or event groups, event groups
	/// are composite of nodes and event sinks are child nodes.
	/// </summary>
	public class EventState
	{
		/// <summary>
		/// Set only by constructors of derived types; null marks the root group.
		/// </summary>
		protected EventGroup m_Parent;
		protected bool m_Completed;
		
		public EventState()
		{
			
		}
		
		/// <summary>
		/// Has the state processed ?
		/// </summary>
		public bool Completed
		{
			get { return m_Completed; }
			// Set by the evaluator for groups and by EventSink for leaves.
			set { m_Completed = value; }
		}
		
		/// <summary>
		/// Parent event group
		/// </summary>
		public EventGroup Parent
		{
			get { return m_Parent; }
			
		}
		
		/// <summary>
		/// Resets the state
		/// </summary>
		public virtual void Reset()
		{
			// Clears this node only; child nodes are reset by State.Reset.
			this.m_Completed = false;
		}
	}
}
