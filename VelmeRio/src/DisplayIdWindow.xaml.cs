/*
 * Shows a display's number, its localized label and a resolution text in a window, and closes the
 * window when Fade_Completed is raised.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace VelmeRio
{
    /// <summary>
    /// Interaction logic for DisplayIdWindow.xaml
    /// </summary>
    public partial class DisplayIdWindow : Window
    {
        public DisplayIdWindow(int displayId, string resolution)
        {
            InitializeComponent();

            // The caption comes from the resource table, so it follows the current UI culture's
            // resources.
            x_lblDisplay.Text = VelmeRio.Properties.Resources.LABEL_DISPLAY;
            x_lblDisplayId.Text = displayId.ToString();
            x_lblResolution.Text = resolution;
        }

        private void Fade_Completed(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
