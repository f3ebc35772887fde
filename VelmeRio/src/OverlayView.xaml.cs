/*
 * Drives the overlay menu of one display output. Host code pushes state in through UpdateUI,
 * SetSelectedView, SetSequencePlayPause, the mode setters and the ForceSwitch methods, and the
 * list and button handlers turn user actions into events. Initialize must run before UpdateUI,
 * because UpdateUI finds the output by the id that Initialize stores. While code itself changes
 * the view list, m_Updating is raised so the selection handler does not echo the change back as a
 * user choice. The main view buttons only raise requests; which of them appears checked is set by
 * the ForceSwitch methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using IonApi;

namespace VelmeRio
{
    /// <summary>
    /// Menu bar drawn over a display output: choice of view, play/pause of a view sequence, stream
    /// details, the main view buttons (display, gateway, configuration), the safe and diagnostic
    /// mode marks and the factory reset.
    /// </summary>
    public partial class OverlayView : UserControl
    {
        /// <summary>
        /// A request from a button; the parameter is the button.
        /// </summary>
        public delegate void OverlayRequestHandler(object parameter);

        #region Members

        /// <summary>
        /// Shared shell state: views, display outputs and view availability are read from it on
        /// each UpdateUI and SetSelectedView.
        /// </summary>
        private readonly ShellContext m_Shell = ShellContext.GetInstance();
        /// <summary>
        /// Stays -1 until Initialize sets it; UpdateUI looks up this overlay's display output by
        /// this id.
        /// </summary>
        private int m_DisplayOutputId = -1;
        private string m_DisplayOutputName;
        private double m_UIScaleFactor = 1;

        /// <summary>
        /// Set while the code itself changes a control, so that its handler raises no request.
        /// </summary>
        private bool m_Updating;

        #endregion

        public OverlayView()
        {
            InitializeComponent();
        }

        #region Events

        public event EventHandler<bool> OnViewSequencePlayPause;

        /// <summary>
        /// Raised with the chosen view id only for user selections, never for selections set by
        /// UpdateUI or SetSelectedView.
        /// </summary>
        public event EventHandler<int> OnDisplayViewSelectionChanged;

        public event EventHandler<bool> OnShowStreamDetailsChanged;

        public event OverlayRequestHandler SwitchToDisplayView;

        public event OverlayRequestHandler SwitchToGatewayView;

        public event OverlayRequestHandler SwitchToConfigurationView;

        public event OverlayRequestHandler ResetToFactorySettings;

        #endregion

        #region Properties

        public double UIScaleFactor
        {
            get { return m_UIScaleFactor; }
            // Applies the factor to both axes of x_Scale, so 1.5 draws the whole overlay at 150 %.
            set
            {
                m_UIScaleFactor = value;
                x_Scale.ScaleX = value;
                x_Scale.ScaleY = value;
            }
        }

        #endregion

        #region Public

        public void Initialize(DecoderShellWindow owner, int displayOutputId, string displayOutputName)
        {
            m_DisplayOutputId = displayOutputId;
            m_DisplayOutputName = displayOutputName;
        }

        public void Teardown()
        {
        }

        /// <summary>
        /// Fills the view list from the configured views and shows the main view buttons that are
        /// available.
        /// </summary>
        public void UpdateUI(IIonApiConfiguration configuration)
        {
            // Stays raised for the whole refresh and is reset in finally even if something throws,
            // so replacing ItemsSource and setting SelectedValue raise no view request.
            m_Updating = true;
            try
            {
                // Sorted by view id; each entry carries the id as key and shows the view's Name,
                // or its Component when the name is empty.
                x_cmbViews.ItemsSource = m_Shell.Views.OrderBy(v => v.Key)
                    .Select(v => new KeyValuePair<int, string>(v.Key, string.IsNullOrEmpty(v.Value.Name) ? v.Value.Component : v.Value.Name))
                    .ToList();
                // When no output has this id, the selection, the stream details state and the
                // overlay visibility keep their previous values.
                if (m_Shell.DisplayOutputs.TryGetValue(m_DisplayOutputId, out DisplayOutput output))
                {
                    x_cmbViews.SelectedValue = output.SelectedView;
                    x_btnStreamDetails.IsChecked = output.ShowStreamDetails;
                    // Only the exact string "hidden" collapses the overlay; any other value, null
                    // included, shows it.
                    Visibility = output.OverlayVisibility == "hidden" ? Visibility.Collapsed : Visibility.Visible;
                }
                EnableViewSelection(true);

                x_btnDisplayView.Visibility = m_Shell.IsDisplayViewAvailable ? Visibility.Visible : Visibility.Collapsed;
                x_btnGatewayView.Visibility = m_Shell.IsGatewayViewAvailable ? Visibility.Visible : Visibility.Collapsed;
                x_btnConfigurationView.Visibility = m_Shell.IsConfigurationViewAvailable ? Visibility.Visible : Visibility.Collapsed;
            }
            finally
            {
                m_Updating = false;
            }
        }

        public void SetDiagnosticMode(bool enabled)
        {
            x_txtDiagnosticMode.Visibility = enabled ? Visibility.Visible : Visibility.Collapsed;
        }

        public void SetSafeMode(bool enabled)
        {
            x_txtSafeMode.Visibility = enabled ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Marks the selected view (or sequence) and, for a sequence, the view it shows now.
        /// </summary>
        public void SetSelectedView(int selectedViewId, int sequenceCurrentViewId)
        {
            m_Updating = true;
            try
            {
                x_cmbViews.SelectedValue = selectedViewId;
                bool sequence = m_Shell.IsSequenceView(selectedViewId);
                x_btnPlayPause.Visibility = sequence ? Visibility.Visible : Visibility.Collapsed;
                // For a sequence the tooltip names the view shown now; it is cleared for a plain
                // view or an unknown current view id.
                x_cmbViews.ToolTip = sequence && m_Shell.Views.TryGetValue(sequenceCurrentViewId, out View current) ? current.Name : null;
            }
            finally
            {
                m_Updating = false;
            }
        }

        public void EnableViewSelection(bool enabled)
        {
            x_cmbViews.IsEnabled = enabled;
        }

        /// <summary>
        /// Shows the play/pause button as paused or playing.
        /// </summary>
        public void SetSequencePlayPause(bool paused)
        {
            m_Updating = true;
            // Checked means paused; the caption then offers play (">"), and offers pause ("||")
            // while playing.
            x_btnPlayPause.IsChecked = paused;
            x_btnPlayPause.Content = paused ? ">" : "||";
            m_Updating = false;
        }

        public void ForceSwitchToDisplayView()
        {
            // Only marks the button and, unlike a click, raises no request; the per-display
            // controls are visible only in the display view.
            MarkMainView(x_btnDisplayView);
            x_DisplayControls.Visibility = Visibility.Visible;
        }

        public void ForceSwitchToGatewayView()
        {
            MarkMainView(x_btnGatewayView);
            x_DisplayControls.Visibility = Visibility.Collapsed;
        }

        public void ForceSwitchToConfigurationView()
        {
            MarkMainView(x_btnConfigurationView);
            x_DisplayControls.Visibility = Visibility.Collapsed;
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Leaves exactly one main view button checked, the one passed in.
        /// </summary>
        private void MarkMainView(System.Windows.Controls.Primitives.ToggleButton button)
        {
            x_btnDisplayView.IsChecked = button == x_btnDisplayView;
            x_btnGatewayView.IsChecked = button == x_btnGatewayView;
            x_btnConfigurationView.IsChecked = button == x_btnConfigurationView;
        }

        private void OnViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips changes made by code and any selected value that is not an int, such as a
            // cleared selection.
            if (!m_Updating && x_cmbViews.SelectedValue is int viewId)
            {
                OnDisplayViewSelectionChanged?.Invoke(this, viewId);
            }
        }

        private void OnPlayPauseClick(object sender, RoutedEventArgs e)
        {
            // The click has already toggled IsChecked, so its new value is the requested state;
            // the caption is refreshed before the event is raised.
            bool paused = x_btnPlayPause.IsChecked == true;
            SetSequencePlayPause(paused);
            OnViewSequencePlayPause?.Invoke(this, paused);
        }

        private void OnStreamDetailsClick(object sender, RoutedEventArgs e)
        {
            OnShowStreamDetailsChanged?.Invoke(this, x_btnStreamDetails.IsChecked == true);
        }

        private void OnDisplayViewClick(object sender, RoutedEventArgs e)
        {
            // Passes the clicked button as the parameter; the checked marks are set later through
            // the ForceSwitch methods.
            SwitchToDisplayView?.Invoke(sender);
        }

        private void OnGatewayViewClick(object sender, RoutedEventArgs e)
        {
            SwitchToGatewayView?.Invoke(sender);
        }

        private void OnConfigurationViewClick(object sender, RoutedEventArgs e)
        {
            SwitchToConfigurationView?.Invoke(sender);
        }

        private void OnResetToFactoryClick(object sender, RoutedEventArgs e)
        {
            ResetToFactorySettings?.Invoke(sender);
        }

        #endregion
    }
}
