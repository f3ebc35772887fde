/*
 * Change-notifying pair of ids for one tile: the data source and the OSD shown in it.
 */
using System;
using System.ComponentModel;

namespace VelmeRio
{
    /// <summary>
    /// The Tile class is part of the View class. It associates a position (int) with a DataSource ID (int).
    /// </summary>
    public class Tile : INotifyPropertyChanged
    {
        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        private void OnPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        #region Variables

        /// <summary>
        /// -1 means nothing is assigned yet. Setting a property to its current value raises no
        /// event.
        /// </summary>
        private int m_DataSourceId = -1;
        private int m_OsdId = -1;

        #endregion

        #region Properties

        public int DataSourceId
        {
            get { return m_DataSourceId; }
            set { if (m_DataSourceId != value) { m_DataSourceId = value; OnPropertyChanged("DataSourceId"); } }
        }

        public int OsdId
        {
            get { return m_OsdId; }
            set { if (m_OsdId != value) { m_OsdId = value; OnPropertyChanged("OsdId"); } }
        }
        
        #endregion
    }
}
