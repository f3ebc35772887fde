/*
 * Exposes the generated resource strings as one bindable object, so XAML can bind to localized
 * text and refresh it by replacing LocalizedStrings.
 */
using System.ComponentModel;

namespace VelmeRio
{
    public class LocalizedResources : INotifyPropertyChanged
    {
        #region LocalizedStrings

        /// <summary>
        /// Static, so all instances share one resource object. Assigning it through any instance
        /// changes it for all of them, but only that instance raises PropertyChanged.
        /// </summary>
        static VelmeRio.Properties.Resources m_Strings = new VelmeRio.Properties.Resources();

        public VelmeRio.Properties.Resources LocalizedStrings
        {
            get { return m_Strings; }
            set
            {
                // Notifies even when the same object is assigned again, which makes bindings
                // re-read every string.
                m_Strings = value;
                OnPropertyChanged("LocalizedStrings");
            }
        }
        #endregion LocalizedStrings

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion INotifyPropertyChanged Members

        void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
