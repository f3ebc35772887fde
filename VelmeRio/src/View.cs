/*
 * Change-notifying model of one view: its name, type, layout strings, sequence settings and a
 * dictionary of tiles keyed by int. Every setter compares with the stored value and raises
 * PropertyChanged only on a real change. Each instance adds one to the shared ViewCount statistic
 * when built and removes it when finalized, so the count covers views not yet collected.
 * VisibleTileCount turns the layout string into the number of tiles it shows.
 */
using Ion.Framework.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace VelmeRio
{
    public class View : INotifyPropertyChanged
    {
        #region Member Variables

        private int m_TileBorders = 0;
        private bool m_StretchTileContent = false;
        private string m_Component = string.Empty;
        private string m_Type = string.Empty;
        private string m_Name = string.Empty;
        private string m_TileLayout = string.Empty;
        private string m_CustomTileLayout = string.Empty;
        private string m_ViewSequence = string.Empty;
        private int m_ViewSequenceInterval = 10;
        /// <summary>
        /// Exposed directly through Tiles. Adding or removing tiles raises no PropertyChanged on
        /// the view; only changes inside a Tile notify, and the Tile raises those itself.
        /// </summary>
        private readonly Dictionary<int, Tile> m_Tiles = new Dictionary<int, Tile>();

        #endregion

        #region Constructor

        public View()
        {
            // Interlocked because views can be created on any thread while finalizers run on the
            // finalizer thread, and both change the same field. ViewCount is a public field so it
            // can be passed by ref.
            Interlocked.Increment(ref ShellContext.GetInstance().Statistics.ViewCount);
        }

        ~View()
        {
            // Runs only when the garbage collector finalizes the view. The count therefore drops
            // some time after the last reference is released, not at that moment.
            Interlocked.Decrement(ref ShellContext.GetInstance().Statistics.ViewCount);
        }

        #endregion

        #region Properties

        public string Component
        {
            get 
            {
                return m_Component;
            }
            set 
            {
                // String != compares by value, so assigning an equal string raises no event. The
                // same holds for the other string properties.
                if (m_Component != value)
                {
                    m_Component = value;
                    OnPropertyChanged("Component");
                }
            }
        }

        public string Type
        {
            get
            {
                return m_Type;
            }
            set
            {
                if (m_Type != value)
                {
                    m_Type = value;
                    OnPropertyChanged("Type");
                }
            }
        }

        public string Name
        {
            get 
            {
                return m_Name;
            }
            set 
            {
                if (m_Name != value)
                {
                    m_Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public string TileLayout
        {
            get 
            {
                return m_TileLayout;
            }
            set 
            {
                if (m_TileLayout != value)
                {
                    m_TileLayout = value;
                    OnPropertyChanged("TileLayout");
                }
            }
        }

        public string CustomTileLayout
        {
            get
            {
                return m_CustomTileLayout;
            }
            set
            {
                if (m_CustomTileLayout != value)
                {
                    m_CustomTileLayout = value;
                    OnPropertyChanged("CustomTileLayout");
                }
            }
        }

        public int TileBorders
        {
            get
            {
                return m_TileBorders;
            }
            set
            {
                if (m_TileBorders != value)
                {
                    m_TileBorders = value;
                    OnPropertyChanged("TileBorders");
                }
            }
        }
        public bool StretchTileContent
        {
            get { return m_StretchTileContent; }
            set
            {
                if (m_StretchTileContent != value)
                {
                    m_StretchTileContent = value;
                    OnPropertyChanged("StretchTileContent");
                }
            }
        }

        public string ViewSequence
        {
            get { return m_ViewSequence; }
            set { if (m_ViewSequence != value) { m_ViewSequence = value; OnPropertyChanged("ViewSequence"); } }
        }

        public int ViewSequenceInterval
        {
            get { return m_ViewSequenceInterval; }
            set { if (m_ViewSequenceInterval != value) { m_ViewSequenceInterval = value; OnPropertyChanged("ViewSequenceInterval"); } }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so callers edit the view's tiles directly.
        /// </summary>
        public Dictionary<int, Tile> Tiles
        {
            get
            {
                return m_Tiles;
            }
        }

        /// <summary>
        /// The fixed layouts follow two patterns. AxB gives A times B tiles, so 3x4 gives 12. AvB
        /// and A+B give A plus B tiles, so 2+5 gives 7. Matching is exact and case-sensitive, and
        /// the switch runs again on every read.
        /// </summary>
        public int VisibleTileCount
        {
            get
            {
                int visibleTileCount = 0;

                switch (TileLayout)
                {
                    case "1x1":
                        visibleTileCount = 1;
                        break;
                    case "2x2":
                        visibleTileCount = 4;
                        break;
                    case "3x3":
                        visibleTileCount = 9;
                        break;
                    case "4x4":
                        visibleTileCount = 16;
                        break;
                    case "1x2":
                        visibleTileCount = 2;
                        break;
                    case "2x1":
                        visibleTileCount = 2;
                        break;
                    case "1x3":
                        visibleTileCount = 3;
                        break;
                    case "3x1":
                        visibleTileCount = 3;
                        break;
                    case "2x3":
                        visibleTileCount = 6;
                        break;
                    case "3x2":
                        visibleTileCount = 6;
                        break;
                    case "3x4":
                        visibleTileCount = 12;
                        break;
                    case "4x3":
                        visibleTileCount = 12;
                        break;
                    case "1v2":
                        visibleTileCount = 3;
                        break;
                    case "1v3":
                        visibleTileCount = 4;
                        break;
                    case "2v3":
                        visibleTileCount = 5;
                        break;
                    case "2v1":
                        visibleTileCount = 3;
                        break;
                    case "3v2":
                        visibleTileCount = 5;
                        break;
                    case "1+2":
                        visibleTileCount = 3;
                        break;
                    case "1+3":
                        visibleTileCount = 4;
                        break;
                    case "2+3":
                        visibleTileCount = 5;
                        break;
                    case "2+1":
                        visibleTileCount = 3;
                        break;
                    case "3+2":
                        visibleTileCount = 5;
                        break;
                    case "3+4":
                        visibleTileCount = 7;
                        break;
                    case "1+5":
                        visibleTileCount = 6;
                        break;
                    case "5+1":
                        visibleTileCount = 6;
                        break;
                    case "2+5":
                        visibleTileCount = 7;
                        break;
                    case "5+2":
                        visibleTileCount = 7;
                        break;
                    case "1+7":
                        visibleTileCount = 8;
                        break;
                    case "7+1":
                        visibleTileCount = 8;
                        break;
                    case "custom":
                        {
                            // m_CustomTileLayout is split on colons, spaces and commas with empty
                            // pieces dropped, and the first piece is not counted. For example, "L:
                            // 1, 2, 3" yields four pieces and so 3 tiles.
                            int nbTiles = m_CustomTileLayout.Split(": ,".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Length - 1;
                            // Clamped to 0..16: a string with no pieces gives -1, raised to 0, and
                            // twenty listed entries give 16.
                            nbTiles = Math.Max(0, nbTiles);
                            nbTiles = Math.Min(16, nbTiles);
                            visibleTileCount = nbTiles;
                        }
                        break;
                    default:
                        // An unknown layout, including the default empty TileLayout, logs this
                        // warning on every read and yields 0 tiles.
                        ShellContext.GetInstance().Logger.Log(TraceModule.SHELL, TraceLevel.Warning, "The following tile layout was not found while trying to prepare the view: " + TileLayout);
                        break;
                }

                return visibleTileCount;
            }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// No event is raised when nobody has subscribed.
        /// </summary>
        private void OnPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}
