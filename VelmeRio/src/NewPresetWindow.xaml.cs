/*
 * Asks for a preset name in a modal window. The text box gets focus on load, OK sets DialogResult
 * to true only for a name that is not blank, and PresetName is captured when the window closes,
 * however it was closed.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace VelmeRio
{
    /// <summary>
    /// Interaction logic for NewPresetWindow.xaml
    /// </summary>
    public partial class NewPresetWindow : Window
    {
        public NewPresetWindow()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(NewPresetWindow_Loaded);
            this.Closed += new EventHandler(NewPresetWindow_Closed);
        }

        #region Properties

        public string PresetName { get; private set; }

        #endregion

        #region Event Delegates

        private void NewPresetWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.x_txtName.Focus();
        }

        private void NewPresetWindow_Closed(object sender, EventArgs e)
        {
            // Runs on every close, including cancel or the window chrome, so callers should check
            // DialogResult before using PresetName.
            this.PresetName = this.x_txtName.Text;
        }

        private void OnBtnOkClick(object sender, RoutedEventArgs e)
        {
            // DialogResult can only be set when the window was opened with ShowDialog; otherwise
            // WPF throws.
            this.DialogResult = !string.IsNullOrWhiteSpace(this.x_txtName.Text);
            this.Close();
        }

        #endregion
    }
}
