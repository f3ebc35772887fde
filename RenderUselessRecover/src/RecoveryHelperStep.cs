/*
 * Shared contract for recovery steps: each exposes a display name, a bindable State and Message,
 * and a RunStep that works on a context struct passed by reference.
 */
using System.ComponentModel;

namespace RenderUselessRecover
{
	public enum RecoveryHelpStepState
	{
		NotRun,
		Running,
		Succeded,
		Failed,
	}

	/// <summary>
	/// A value type, so only the ref parameter lets a step's changes, such as PublicKey, reach the
	/// runner's copy.
	/// </summary>
	public struct RecoveryStepContext
	{
		public string Username;
		public string Password;

		public System.Net.IPAddress DeviceIp;
		public ushort Port;
		public string RecoveryPassword;
		public string PublicKey;
	}

	public abstract class RecoveryHelperStep : INotifyPropertyChanged
	{
		public string StepName
		{
			get
			{
				// The runtime type name, e.g. "CheckUnitState", serves as the display label.
				return GetType().Name;
			}
		}

		public RecoveryHelpStepState State
		{
			get
			{
				return m_State;
			}
			set
			{
				m_State = value;
				OnPropertyChanged("State");
			}
		}

		public string Message
		{
			get
			{
				return m_Message;
			}
			set
			{
				m_Message = value;
				OnPropertyChanged("Message");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private RecoveryHelpStepState m_State;
		private string m_Message = string.Empty;

		private void OnPropertyChanged(string name)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}

		/// <summary>
		/// Implementations set State and return true only when it ends as Succeded; the runner
		/// stops at the first false.
		/// </summary>
		public abstract bool RunStep(ref RecoveryStepContext context);
	}
}
