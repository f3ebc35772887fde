using System;
using System.Web;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;

namespace Ion.Framework
{
	/// <summary>
	/// Action that invokes a method of a registered service.
	/// </summary>
	public class InvokeServiceAction : Action
	{
		string m_Identifier = string.Empty;
		string m_MethodName = string.Empty;
		object m_Value;
		
		/// <summary>
		/// Constructos
		/// </summary>
		/// <param name="workflow"></param>
		/// <param name="state"></param>
		public InvokeServiceAction(IWorkflow workflow, IState state) : base (workflow, state)
		{
		}
		
		/// <summary>
		/// Service identifier
		/// </summary>
		[ActionProperty(true, "Type name", "type, assembly")]
		public string Identifier
		{
			get { return m_Identifier; }
			set { m_Identifier = value; }
		}
		
		/// <summary>
		/// Method to invoke
		/// </summary>
		[ActionProperty(true, "Method name", "Method to invoke")]
		public string MethodName
		{
			get { return m_MethodName; }
			set { m_MethodName = value; }
		}
		
		[ActionProperty(true, "Value", "Parameter")]
		public object Value
		{
			get { return m_Value; }
			set { m_Value = value; }
		}
		
		public override void Execute()
		{
			// An unknown identifier makes this action do nothing.
			IService service = ServiceManager.GetInstance().GetService(m_Identifier);
			if (service != null)
			{
				// The single Value is passed as the method parameter.
				service.Invoke(m_MethodName, m_Value);
			}
		}
	}
}
