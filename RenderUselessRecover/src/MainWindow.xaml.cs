/*
 * Code-behind for the main window, which also serves as its own binding source through
 * INotifyPropertyChanged. The constructor picks the UI culture from the first command-line
 * argument and installs a resolver for libraries embedded as resources. Both happen before
 * InitializeComponent, so the XAML loads with them in place. Bound properties hold the device
 * address, port, credentials and language, and the Start and Stop buttons hand these to the
 * RecoveryHelper instance, whose steps run on a background thread.
 */
using RenderUselessRecover.Ressources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace RenderUselessRecover
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window, INotifyPropertyChanged
	{
		public MainWindow()
		{
			// The mapping's keys are the short codes offered to the user, here "en" and "fr".
			m_Languages = new List<string>(m_CultureMapping.Keys);
			String[] cmdArgs = Environment.GetCommandLineArgs();
			// Only a known code is honoured; for example "fr" selects fr-FR, while "de" or no
			// argument leaves m_CurrLang at "en" and the thread culture unchanged.
			if ((cmdArgs.Length > 1) && m_Languages.Contains(cmdArgs[1]))
			{
				m_CurrLang = cmdArgs[1];
				CultureInfo newCulture = new CultureInfo(m_CultureMapping[m_CurrLang]);
				Thread.CurrentThread.CurrentCulture = newCulture;
				Thread.CurrentThread.CurrentUICulture = newCulture;
			}
			AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
			{
				//Find the name of the embedded library we want to load
				string libName = args.Name.Split(',')[0];
				//Look into this assembly for the manifest resources
				foreach (string embeddedResource in System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceNames())
				{
					if (embeddedResource.EndsWith(libName + ".dll"))
					{
						using (var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(embeddedResource))
						{
							var data = new byte[stream.Length];
							stream.Read(data, 0, data.Length);
							return System.Reflection.Assembly.Load(data);
						}
					}
				}
				// Returning null leaves the load unresolved, so the runtime reports the failure.
				return null;
			};
			InitializeComponent();
		}

		public string Version
		{
			get
			{
				return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
			}
		}

		public System.Net.IPAddress DeviceIp
		{
			get
			{
				return m_DeviceIp;
			}
			set
			{
				m_DeviceIp = value;
				OnPropertyChanged("DeviceIpStr");
			}
		}

		public ushort Port
		{
			get
			{
				return m_Port;
			}
			set
			{
				m_Port = value;
				OnPropertyChanged("Port");
			}
		}

		public string DeviceIpStr
		{
			get
			{
				return m_DevIpStr;
			}
			set
			{
				m_DevIpStr = value;
				System.Net.IPAddress newIp;
				// Text that does not parse, such as "abc", is still stored so the user sees it,
				// but DeviceIp keeps its previous value and only the validity flag changes.
				if (System.Net.IPAddress.TryParse(m_DevIpStr, out newIp))
				{
					DeviceIp = newIp;
					DevIpStringValid = true;
				}
				else
				{
					DevIpStringValid = false;
				}
			}
		}

		public bool DevIpStringValid
		{
			get
			{
				return m_IpStringValid;
			}
			set
			{
				m_IpStringValid = value;
				OnPropertyChanged("DevIpStringValid");
			}
		}

		public string DeviceUser
		{
			get
			{
				return m_DeviceUser;
			}
			set
			{
				m_DeviceUser = value;
				OnPropertyChanged("DeviceUser");
			}
		}

		public string DevicePassword
		{
			get
			{
				return m_DevicePass;
			}
			set
			{
				m_DevicePass = value;
				OnPropertyChanged("DevicePassword");
			}
		}

		public RecoveryHelper Recovery
		{
			get
			{
				return m_Recovery;
			}
		}

		public IEnumerable<string> Languages
		{
			get
			{
				return m_Languages;
			}
		}

		public string CurrentLanguage
		{
			get
			{
				return m_CurrLang;
			}
			set
			{
				// An unknown code is ignored, yet the change is still raised so a bound selector
				// reads back the current language.
				if (m_Languages.Contains(value))
				{
					m_CurrLang = value;
					// The culture is set on the calling thread, which is the UI thread when the
					// value comes through binding.
					CultureInfo newCulture = new CultureInfo(m_CultureMapping[m_CurrLang]);
					Thread.CurrentThread.CurrentCulture = newCulture;
					Thread.CurrentThread.CurrentUICulture = newCulture;
				}
				OnPropertyChanged("CurrentLanguage");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string name)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}

		/// <summary>
		/// Defaults shown before the user edits anything; the string and the parsed address start
		/// in agreement.
		/// </summary>
		private string m_DevIpStr = "0.0.0.0";
		private System.Net.IPAddress m_DeviceIp = System.Net.IPAddress.Parse("0.0.0.0");
		private bool m_IpStringValid = true;
		private ushort m_Port = 80;

		private string m_DeviceUser = "admin";
		private string m_DevicePass = "admin";

		private void m_btnStart_Click(object sender, RoutedEventArgs e)
		{
			// The recovery password is read straight from the password box at click time rather
			// than through a bound property.
			m_Recovery.Start(m_DeviceIp, m_Port, m_DeviceUser, m_DevicePass, m_pbxRecoveryPassword.Password);
		}

		private void m_btnStop_Click(object sender, RoutedEventArgs e)
		{
			m_Recovery.Stop();
		}

		private RecoveryHelper m_Recovery = new RecoveryHelper();

		/// <summary>
		/// Maps each short language code to the culture name passed to CultureInfo.
		/// </summary>
		private Dictionary<string, string> m_CultureMapping = new Dictionary<string, string>()
		{
			{ "en", "en-US"}
			,{ "fr", "fr-FR"}
		};
		private List<string> m_Languages = new List<string>();
		private string m_CurrLang = "en";
	}
}
