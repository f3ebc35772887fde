/*
 * Dialog that fetches a SysInfo file from the device through the Ion API and lets the user write
 * it to the root of a removable drive. Loading the window starts a worker thread that fills the
 * drive list, marks the download step and calls the API, which returns the file name and bytes in
 * m_Filename and m_Buffer. The worker changes CurrentStep only through the Dispatcher, because the
 * setter restyles labels and toggles Save. Save is enabled only in the Saving step with a real
 * drive selected. Save and Cancel both set Done and close with a dialog result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Threading;
using Ion.Framework.Logging;

namespace VelmeRio
{
    public partial class SysInfoWindow : Window
    {
        #region Member variables

        /* File to download */
        private string m_Filename;
        /// <summary>
        /// Filled by the worker thread through the ref arguments of the SysInfo call. It is read on
        /// the UI thread only after the Saving step has been reached.
        /// </summary>
        private byte[] m_Buffer;

        /* Fake settings */
        private readonly ComboBoxItem m_FakeItem;

        #endregion

        #region Constructor

        public SysInfoWindow()
        {
            this.InitializeComponent();
            x_lblDownloading.Text = Properties.Resources.SYSINFO_DOWNLOADING;
            x_lblSaveLocation.Text = Properties.Resources.SYSINFO_SAVE_LOCATION;
            x_btnSave.Content = Properties.Resources.BUTTON_SAVE;
            x_btnCancel.Content = Properties.Resources.BUTTON_CANCEL;
            this.Loaded += this.OnWindowLoaded;
            // Placeholder shown when no removable drive is present. It is disabled and its Tag is
            // null, and OnDrivesSelectionChanged requires a non-null Tag, so selecting it can
            // never enable Save.
            m_FakeItem = new ComboBoxItem() { Content = "( Insert USB drive )", Tag = null, Focusable = false, IsEnabled = false };
        }

        #endregion

        #region Nested

        private enum SysInfoStep
        {
            Downloading,
            Saving,
            Done
        }

        #endregion

        #region Member variables

        /* Information gathering step */
        private SysInfoStep m_CurrentStep = SysInfoStep.Done;
        /// <summary>
        /// The setter touches WPF controls, so it must run on the UI thread. Entering Saving
        /// enables Save at once if a drive is already selected, because no selection change may
        /// follow to do it.
        /// </summary>
        private SysInfoStep CurrentStep
        {
            get
            {
                return m_CurrentStep;
            }
            set
            {
                m_CurrentStep = value;
                switch (value)
                {
                    case SysInfoStep.Downloading:
                        x_lblDownloading.FontWeight = FontWeights.Bold;
                        x_lblSaveLocation.FontWeight = FontWeights.Normal;
                        break;
                    case SysInfoStep.Saving:
                        x_lblDownloading.FontWeight = FontWeights.Normal;
                        x_lblSaveLocation.FontWeight = FontWeights.Bold;
                        x_lblDownloading.Text = Properties.Resources.SYSINFO_DOWNLOADED;
                        x_btnSave.IsEnabled = (x_cbDrives.SelectedIndex != -1);
                        break;
                    case SysInfoStep.Done:
                        x_lblDownloading.FontWeight = FontWeights.Normal;
                        x_lblSaveLocation.FontWeight = FontWeights.Normal;
                        break;
                }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Window has been loaded, start information gathering in thread.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // The worker's first step is a Dispatcher.Invoke, which cannot run until this handler
            // returns. The placeholder added next is therefore in the list first, and it is
            // cleared when the drives are detected.
            Thread t = new Thread(this.SysInfo);
            t.Start();
            x_cbDrives.Items.Add(m_FakeItem);
        }

        /// <summary>
        /// Drop down is being opened, redetect the drives in case some were inserted or removed.
        /// </summary>
        private void OnDrivesDropDownOpened(object sender, EventArgs e)
        {
            /* Remember which selection was current */
            int selectedIndex = x_cbDrives.SelectedIndex;

            /* Clear and redetect */
            x_cbDrives.Items.Clear();
            // Only removable drives that report ready are listed. Each item carries its root
            // directory path, such as E:\, in Tag for OnSaveClick.
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType == DriveType.Removable && drive.IsReady)
                {
                    string label = string.IsNullOrEmpty(drive.VolumeLabel) ? "Removable Drive" : drive.VolumeLabel;
                    ComboBoxItem item = new ComboBoxItem() { Content = string.Format("{0} ({1})", label, drive.Name), Tag = drive.RootDirectory.FullName };
                    x_cbDrives.Items.Add(item);
                }
            }

            /* Restore the previous selection */
            if (selectedIndex != -1 && x_cbDrives.Items.Count >= selectedIndex)
            {
                // The old selection is restored by position, not by drive. If drives were added or
                // removed, the same index can point at a different drive.
                x_cbDrives.SelectedIndex = selectedIndex;
            }
            else if (x_cbDrives.Items.Count > 0)
            {
                // With no previous selection the first detected drive is chosen, so a single
                // inserted drive is selected without the user picking it.
                x_cbDrives.SelectedIndex = 0;
            }

            /* If no drive exists, add the "Insert USB" fake item */
            if (x_cbDrives.Items.Count == 0)
            {
                x_cbDrives.Items.Add(m_FakeItem);
                // The selection is reset to -1, so the placeholder shows its text but never counts
                // as a chosen drive.
                x_cbDrives.SelectedIndex = -1;
            }
        }
        /// <summary>
        /// User selection changed, enable or disable button.
        /// </summary>
        private void OnDrivesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Tag is non-null only for real drive items. The button therefore stays disabled for
            // the placeholder, for an empty selection, and for any choice made while still
            // downloading.
            x_btnSave.IsEnabled = CurrentStep == SysInfoStep.Saving && e.AddedItems != null && e.AddedItems.Count > 0 && e.AddedItems[0] != null && ((ComboBoxItem)e.AddedItems[0]).Tag != null;
        }

        /// <summary>
        /// User clicked save, save the file to the given folder and close the window.
        /// </summary>
        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            // Tag holds the drive root path set in OnDrivesDropDownOpened. Save can only be
            // clicked while the selected item has a non-null Tag.
            string folder = (string)((ComboBoxItem)x_cbDrives.SelectedItem).Tag;
            try
            {
                // The stream buffer is sized to the whole payload and WriteThrough asks the OS to
                // write through its cache to the drive. An existing file of the same name is
                // overwritten.
                using (FileStream f = File.Create(Path.Combine(folder, m_Filename), m_Buffer.Length, FileOptions.WriteThrough))
                {
                    f.Write(m_Buffer, 0, m_Buffer.Length);
                    f.Flush();
                    f.Close();
                }
            }
            catch (Exception exc)
            {
                ShellContext.GetInstance().Logger.Log(TraceModule.SHELL, TraceLevel.Error, "An exception occured while saving a SysInfo file locally.");
                ShellContext.GetInstance().Logger.Log(TraceModule.SHELL, exc);
                IonMessageBox.Show(exc.Message);
                // On failure the window stays open in the Saving step, so the user can pick
                // another drive and retry, or cancel.
                return;
            }
            
            this.CurrentStep = SysInfoStep.Done;
            // Setting DialogResult requires the window to have been opened with ShowDialog. True
            // tells the caller the file was written.
            this.DialogResult = true;
            this.Close();
        }
        /// <summary>
        /// User clicked cancel, close the window and ignore the file.
        /// </summary>
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            this.CurrentStep = SysInfoStep.Done;
            this.DialogResult = false;
            this.Close();
        }

        #endregion

        #region Thread

        /// <summary>
        /// Download a SysInfo file.
        /// </summary>
        private void SysInfo()
        {
            /* Drives selection */
            this.Dispatcher.Invoke(() =>
            {
                // Fills the drive list and marks the download step on the UI thread before the
                // blocking API call starts. Null sender and args are passed, and the handler reads
                // neither.
                this.OnDrivesDropDownOpened(null, null);
                this.CurrentStep = SysInfoStep.Downloading;
            });

            /* Download a SysInfo file. */
            IonApi.IonApiClient client = new IonApi.IonApiClient()
            {
                Protocol = IonApi.IonApiProtocol.Http,
                DevicePort = 80,
                Username = ShellContext.GetInstance().ShellUsername,
                Password = ShellContext.GetInstance().ShellPassword
            };
            // Only a Success status moves on to Saving. Any other status leaves the window in
            // Downloading with Save disabled, so Cancel is the only way out.
            if (client.SysInfo(ref m_Filename, ref m_Buffer, 0) == IonApi.IonApiCallStatus.Success)
            {
                this.Dispatcher.Invoke(() =>
                {
                    this.CurrentStep = SysInfoStep.Saving;
                });
            }
        }

        #endregion
    }
}
