/*
 * Confirmation dialog exposing one flag, IncludeNetworkSettings, whose changes are announced
 * through INotifyPropertyChanged. The save and cancel handlers set DialogResult to true or false
 * and close the window.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VelmeRio
{
    public partial class ResetConfirmationWindow : Window, INotifyPropertyChanged
    {
        bool m_IncludeNetworkSettings = false;

        public ResetConfirmationWindow()
        {
            InitializeComponent();
            // Using the window itself as DataContext lets its bindings resolve against
            // IncludeNetworkSettings directly.
            DataContext = this;
        }

        public bool IncludeNetworkSettings
        {
            get
            {
                return m_IncludeNetworkSettings;
            }
            set
            {
                // Notifying only on an actual change keeps repeated assignments of the same value
                // silent.
                if (value != m_IncludeNetworkSettings)
                {
                    m_IncludeNetworkSettings = value;
                    OnPropertyChanged();
                }
            }
        }

        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            // In WPF, setting DialogResult throws unless the window was opened with ShowDialog.
            DialogResult = true;
            Close();
        }

        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }


		#region PropertyChanged Stuff
		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			// On the window's own thread the event fires synchronously; from any other thread it
			// is queued to the dispatcher and fires later.
			if (this.Dispatcher.CheckAccess())
			{
				this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
				return;
			}
			this.Dispatcher.BeginInvoke(new Action(() =>
			{
				this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
				return;
			}));
		}
		#endregion //PropertyChanged Stuff
	}
}
