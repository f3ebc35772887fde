using System.ComponentModel;

namespace VelmeRio
{
    /// <summary>
    /// Describes a single DisplayPort out of a GPU.
    /// </summary>
    public class DisplayOutput : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The device from which output is generated.
        /// </summary>
        private string m_Component = string.Empty;

        /// <summary>
        /// Name of the output connection
        /// </summary>
        private string m_Name = string.Empty;

        /// <summary>
        /// Flag whether there is a sink device on the line.
        /// </summary>
        private bool m_Connected = false;

        /// <summary>
        /// Background color
        /// </summary>
        private string m_BgColor = "black";

        /// <summary>
        /// Output mode resolution.
        /// </summary>
        private string m_Resolution = "auto";

        /// <summary>
        /// Requested orientation for the display output.
        /// </summary>
        private int m_Orientation = 0;

        /// <summary>
        /// Whether the stream details are visible.
        /// </summary>
        private string m_OverlayVisibility = "visible";

        /// <summary>
        /// Whether to show stream details for this defice
        /// </summary>
        private bool m_ShowStreamDetails = false;

        /// <summary>
        /// The selected mode from the recommended list.
        /// </summary>
        private int m_SelectedView = 1;

        /// <summary>
        /// Whether to show tile placement ids
        /// </summary>
        private string m_ShowTileIds = "none";

        /// <summary>
        /// Constructor
        /// </summary>
        public DisplayOutput() : base()
        {
            // Each live instance is counted in the shared statistics; the increment is atomic
            // because outputs can be created on any thread.
            System.Threading.Interlocked.Increment(ref ShellContext.GetInstance().Statistics.DisplayOutputCount);        
        }

        /// <summary>
        /// The finalizer runs on the finalizer thread at an unpredictable time, so the count drops
        /// only after collection, not when the output stops being used. It must stay paired with
        /// the increment in the constructor.
        /// </summary>
        ~DisplayOutput()
        {
            // Interlocked keeps this decrement from racing with increments made by constructors on
            // other threads.
            System.Threading.Interlocked.Decrement(ref ShellContext.GetInstance().Statistics.DisplayOutputCount);
        }

        public string Component
        {
            get { return m_Component; }
            set
            {
                // Raising the event only on a real change keeps bound views from refreshing, or
                // feeding a value back, when the same value is assigned again. Strings compare by
                // value here, so an equal but distinct string raises nothing.
                if (m_Component != value)
                {
                    m_Component = value;
                    // The name passed must match the property name exactly, or a bound view will
                    // not pick up the change.
                    OnPropertyChanged("Component");
                }
            }
        }

        public string Name
        {
            get { return m_Name; }
            set
            {
                if (m_Name != value)
                {
                    m_Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public bool Connected
        {
            get { return m_Connected; }
            set
            {
                if (m_Connected != value)
                {
                    m_Connected = value;
                    OnPropertyChanged("Connected");
                }
            }
        }

        public string BgColor
        {
            get { return m_BgColor; }
            set
            {
                if (m_BgColor != value)
                {
                    m_BgColor = value;
                    OnPropertyChanged("BgColor");
                }
            }
        }

        public string Resolution
        {
            get { return m_Resolution; }
            set
            {
                if (m_Resolution != value)
                {
                    m_Resolution = value;
                    OnPropertyChanged("Resolution");
                }
            }
        }

        /// <summary>
        /// Stored as a plain integer; no range is enforced, so any value the caller sets is passed
        /// on to the view.
        /// </summary>
        public int Orientation
        {
            get { return m_Orientation; }
            set
            {
                if (m_Orientation != value)
                {
                    m_Orientation = value;
                    OnPropertyChanged("Orientation");
                }
            }
        }

        public string OverlayVisibility
        {
            get { return m_OverlayVisibility; }
            set
            {
                if (m_OverlayVisibility != value)
                {
                    m_OverlayVisibility = value;
                    OnPropertyChanged("OverlayVisibility");
                }
            }
        }

        /// <summary>
        /// Indicates whther the device should show stream details
        /// </summary>
        public bool ShowStreamDetails
        {
            get { return m_ShowStreamDetails; }
            set
            {
                if (m_ShowStreamDetails != value)
                {
                    m_ShowStreamDetails = value;
                    OnPropertyChanged("ShowStreamDetails");
                }
            }
        }

        /// <summary>
        /// Starts at 1 rather than 0; the setter takes any integer without checking it against the
        /// recommended list.
        /// </summary>
        public int SelectedView
        {
            get { return m_SelectedView; }
            set
            {
                if (m_SelectedView != value)
                {
                    m_SelectedView = value;
                    OnPropertyChanged("SelectedView");
                }
            }
        }


        /// <summary>
        /// Indicator whether to display stream ids for tile placement.
        /// </summary>
        public string ShowTileIds
        {
            get { return m_ShowTileIds; }
            set
            {
                if (m_ShowTileIds != value)
                {
                    m_ShowTileIds = value;
                    OnPropertyChanged("ShowTileIds");
                }
            }
        }


        /// <summary>
        /// Triggered when notifiable property changes value
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Helper routine to indicate model value change.
        /// </summary>
        /// <param name="info"></param>
        private void OnPropertyChanged(string info)
        {
            // The handler is copied once by the null-conditional call, so an unsubscribe on
            // another thread between the check and the call cannot cause a null reference.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }
    }
}
