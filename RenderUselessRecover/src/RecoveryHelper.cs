/*
 * Runs the three recovery steps in order on a background thread and reports progress through
 * IsRunning and each step's own notifications. Start copies the caller's device address,
 * credentials and recovery password into one shared context struct. Every step receives that
 * struct by reference, so earlier steps can pass values to later ones. The run stops at the first
 * step that returns false.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace RenderUselessRecover
{
	public class RecoveryHelper : INotifyPropertyChanged
	{
		public RecoveryHelper()
		{

		}

		public bool IsRunning
		{
			get
			{
				return m_Running;
			}
			set
			{
				m_Running = value;
				OnPropertyChanged("IsRunning");
			}
		}

		public IEnumerable<RecoveryHelperStep> Steps
		{
			get
			{
				return m_Steps;
			}
		}

		public bool Start(System.Net.IPAddress deviceIp, ushort port, string username, string devicePassword, string recoveryPassword)
		{
			bool returnValue = true;
			// A second Start while a run is active returns false and launches nothing.
			if (m_Running)
			{
				returnValue = false;
			}
			m_Steps.ForEach((x) => {
				x.Message = string.Empty;
				x.State = RecoveryHelpStepState.NotRun;
			});
			if (returnValue)
			{
				IsRunning = true;
				m_Context.DeviceIp = deviceIp;
				m_Context.Port = port;
				m_Context.Username = username;
				m_Context.Password = devicePassword;
				m_Context.RecoveryPassword = recoveryPassword;
				// Clearing PublicKey keeps a value from an earlier run from being reused;
				// InitiateRecovery must supply a fresh one.
				m_Context.PublicKey = string.Empty;
				m_RecoveryThread = new Thread(new ThreadStart(RecoverEntry));
				// A background thread does not keep the process alive once the window closes.
				m_RecoveryThread.IsBackground = true;
				m_RecoveryThread.Start();
			}

			return returnValue;
		}

		public bool Stop()
		{
			bool returnValue = true;

			if (!m_Running)
			{
				returnValue = false;
			}
			else
			{
				// Join returns true if the run ends within 250 ms; otherwise the thread is
				// aborted.
				if (!m_RecoveryThread.Join(250))
				{
					m_RecoveryThread.Abort();
				}
			}

			return returnValue;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void RecoverEntry()
		{
			try
			{
				bool stepSucceded = true;
				for (int i = 0; i < m_Steps.Count && stepSucceded; ++i)
				{
					stepSucceded = m_Steps[i].RunStep(ref m_Context);
				}
			}
			catch (ThreadAbortException)
			{
				// The runtime rethrows ThreadAbortException at the end of this catch block, so the
				// lines below are not reached on abort and the state must be reset here as well.
				IsRunning = false;
				m_RecoveryThread = null;
			}

			IsRunning = false;
			m_RecoveryThread = null;
		}

		private bool m_Running;
		private Thread m_RecoveryThread;

		private void OnPropertyChanged(string name)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}

		private RecoveryStepContext m_Context = new RecoveryStepContext()
		{
			DeviceIp = null,
			Port = 80,
			PublicKey = string.Empty,
			Username = "admin",
			Password = "admin",
		};

		/// <summary>
		/// Order matters: InitiateRecovery fills the PublicKey that PerformRecovery reads.
		/// </summary>
		private List<RecoveryHelperStep> m_Steps = new List<RecoveryHelperStep>()
		{
			new CheckUnitState()
			, new InitiateRecovery()
			, new PerformRecovery()
		};
	}
}
