using System;
using System.Web;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;

namespace Ion.Framework
{
	/// <summary>
	/// Defines a state that calls the next nextState
	/// </summary>
	public class SetStateAction : Action
	{	
		string m_NextStateName = string.Empty;
				
		public SetStateAction(IWorkflow workflow, IState state) : base (workflow, state)
		{
		}
		
		/// <summary>
		/// Name of the next state
		/// </summary>
		[ActionProperty(true, "Next State name", "Set the next state name")]
		public string NextStateName
		{
			get { return m_NextStateName; }
			set { m_NextStateName = value; }
		}
		
		/// <summary>
		/// Moves to the next state in the workflow instance
		/// </summary>
		public override void Execute()
		{
			// The base action runs first, then the workflow moves to the named state.
			base.Execute();
			m_Workflow.SetState(m_NextStateName);
		}
	}
}
