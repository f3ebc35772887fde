/*
 * Draws a scrolling line graph of 64 float samples. Other code writes into Line1Data between Lock
 * and Unlock. A one-second dispatcher timer reads the list under the same mutex, clamps each value
 * to Minimum and Maximum, rebuilds a closed polygon and shifts the background brush so the grid
 * moves.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace VelmeRio.Gadgets
{
    /// <summary>
    /// Interaction logic for ResourceUsageGraph.xaml
    /// </summary>
    public partial class ResourceUsageGraph : UserControl
    {
        /// <summary>
        /// The constructor fills the list to this length and each refresh reads exactly this many
        /// entries, so removing items makes the tick throw.
        /// </summary>
        private const int                           c_DataSampleCount                   = 64;

        private          DispatcherTimer            m_RefreshTimer;
        private readonly Mutex                      m_DataLock                          = new Mutex();
        private readonly List<float>                m_Line1Data                         = new List<float>(c_DataSampleCount);
        private readonly PointCollection            m_Line1Samples                      = new PointCollection(c_DataSampleCount);


                         public   float             Minimum                             { get; set; }
                         public   float             Maximum                             { get; set; }
                         public   List<float>       Line1Data                           { get { return m_Line1Data; } }

                         public   string            Name                                { get; set; }




        public ResourceUsageGraph()
        {
            InitializeComponent();

            for( int sampleIndex = 0; sampleIndex < c_DataSampleCount; sampleIndex++ )
            {
                m_Line1Data.Add( 0.0f );
            }

            Minimum = 0.0f;
            Maximum = 100.0f;
        }




        /// <summary>
        /// A Mutex belongs to the thread that took it, so Unlock must run on the same thread as the
        /// matching Lock.
        /// </summary>
        public void Lock()
        {
            m_DataLock.WaitOne();
        }




        public void Unlock()
        {
            m_DataLock.ReleaseMutex();
        }




        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized( e );

            m_RefreshTimer          = new DispatcherTimer();
            m_RefreshTimer.Interval = new TimeSpan(0, 0, 1);
            m_RefreshTimer.Tick    += OnGraphRefreshTick;
            m_RefreshTimer.Start();
        }




        private void OnGraphRefreshTick(object sender, EventArgs e)
        {
            if( IsLoaded )
            {
                Rect viewport = x_GraphBackgroundBrush.Viewport;
                // Moves the tiles left by one sample width and wraps at the graph width; with
                // width 640 the step is 10, and after 64 ticks X reaches -640, which wraps to
                // zero.
                viewport.X = ((viewport.X - (x_Graph.ActualWidth/c_DataSampleCount))%x_Graph.ActualWidth);
                x_GraphBackgroundBrush.Viewport = viewport;

                Lock();
                m_Line1Samples.Clear();

                for( int dataIndex = 0; dataIndex < c_DataSampleCount; dataIndex++ )
                {
                    float x  = m_Line1Data[dataIndex];
                      x      = Math.Max( x, Minimum );
                      x      = Math.Min( x, Maximum );

                    // Index 0 sits at the left edge and index 63 at the right; with width 630 each
                    // step is 10.
                    double x1 = ((dataIndex)*x_Graph.ActualWidth    ) / (c_DataSampleCount-1);
                    // WPF's y axis grows downward, so the value is inverted; a value equal to
                    // Minimum lands on the bottom edge.
                    double y1 = (1.0f - ((x - Minimum)/(Maximum - Minimum - 1))) * x_Graph.ActualHeight;

                    m_Line1Samples.Add(new Point{X = x1, Y = y1});
                }

                // The two bottom corners, right then left, close the line into a shape whose fill
                // reaches the baseline.
                m_Line1Samples.Add( new Point {X = ((c_DataSampleCount-1)*x_Graph.ActualWidth)/((double)(c_DataSampleCount-1)), Y = x_Graph.ActualHeight} );
                m_Line1Samples.Add( new Point {X = 0                                                                         , Y = x_Graph.ActualHeight} );

                x_GraphLine1.FillRule = FillRule.Nonzero;
                x_GraphLine1.Points   = m_Line1Samples;

                Unlock();

                InvalidateArrange();
            }

            m_RefreshTimer.Start();
        }
    }
}
