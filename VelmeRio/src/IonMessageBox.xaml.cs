/*
 * Provides a modal message box styled by its XAML. Show builds a private instance, collapses the
 * buttons that the requested MessageBoxButton set leaves out, blocks in ShowDialog, and returns
 * the result stored by whichever button handler closed the window.
 */
using System.Windows;
using System.Windows.Controls;

namespace VelmeRio
{
    /// <summary>
    /// Interaction logic for IonMessageBox.xaml
    /// </summary>
    public partial class IonMessageBox : Window
    {
        public static MessageBoxResult Show(string msg)
        {
            // Defaults to a single OK button.
            return Show(msg, MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(string msg, MessageBoxButton buttons)
        {
            IonMessageBox msgBox = new IonMessageBox();
            msgBox.x_lblMessage.Text = msg;

            // All four buttons start visible from the XAML, so each case collapses the ones not in
            // the set; for example, YesNo hides OK and Cancel.
            switch (buttons)
            {
                case MessageBoxButton.OK:
                    msgBox.x_BtnYes.Visibility = Visibility.Collapsed;
                    msgBox.x_BtnNo.Visibility = Visibility.Collapsed;
                    msgBox.x_BtnCancel.Visibility = Visibility.Collapsed;
                    break;
                case MessageBoxButton.OKCancel:
                    msgBox.x_BtnYes.Visibility = Visibility.Collapsed;
                    msgBox.x_BtnNo.Visibility = Visibility.Collapsed;
                    break;
                case MessageBoxButton.YesNo:
                    msgBox.x_BtnOk.Visibility = Visibility.Collapsed;
                    msgBox.x_BtnCancel.Visibility = Visibility.Collapsed;
                    break;
                case MessageBoxButton.YesNoCancel:
                    msgBox.x_BtnOk.Visibility = Visibility.Collapsed;
                    break;
            }

            // Blocks until a button handler or the window chrome closes the window. Closing
            // without pressing a button leaves Result at None.
            msgBox.ShowDialog();
            return msgBox.Result;
        }

        /// <summary>
        /// Private, so an instance can only be created through Show.
        /// </summary>
        private IonMessageBox()
        {
            InitializeComponent();
            Result = MessageBoxResult.None;
        }

        #region Properties

        private MessageBoxResult Result { get; set; }

        #endregion

        #region Event Delegates

        /// <summary>
        /// Each handler stores its result before calling Close, so Show can read it once ShowDialog
        /// returns.
        /// </summary>
        private void OnBtnYesClick(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.Yes;
            Close();
        }

        private void OnBtnNoClick(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.No;
            Close();
        }

        private void OnBtnOkClick(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.OK;
            Close();
        }

        private void OnBtnCancelClick(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.Cancel;
            Close();
        }

        #endregion
    }
}
