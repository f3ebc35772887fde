/*
 * Runs a small side-scrolling game inside a shell view. Initialize hooks a DispatcherTimer, and
 * the Start button resets every sprite position and starts it. Each tick moves the bird by the
 * current gravity, scrolls the clouds and pipes left, sends those that leave the screen back to
 * the right while adding points, and ends the game when the bird touches a pipe or the ground or
 * rises too high. The score sets a difficulty factor that shortens the timer interval and narrows
 * the gap between pipes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using IonApi;
using VelmeRio.Interfaces;

namespace VelmeRio
{
    // Interaction logic for EEFBView.xaml
    public partial class EEFBView : IShellView, System.ComponentModel.INotifyPropertyChanged
    {
        private double m_UIScaleFactor = 1.0;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private Random m_GameRandomSeed;
        private Rect m_FlappyBirdHitBox;
        private readonly DispatcherTimer m_GameTimer = new DispatcherTimer();
        private bool m_Flapping;
        /// <summary>
        /// Vertical pixels the bird moves per tick: positive values move it down, and it ranges
        /// from -8 to 8.
        /// </summary>
        private int m_Gravity;
        private int m_Score;
        /// <summary>
        /// Score divided by 50 with integer division, so 0 to 49 points gives 0.
        /// </summary>
        private int m_DifficultyFactor;
        public EEFBView()
        {
            InitializeComponent();
            // Lets the XAML bind to this view's own properties, such as UIScaleFactor.
            this.DataContext = this;
        }

        public double UIScaleFactor
        {
            get { return m_UIScaleFactor; }
            set
            {
                // PropertyChanged is raised only when the value actually changes.
                if (m_UIScaleFactor != value)
                {
                    m_UIScaleFactor = value;
                    OnPropertyChanged(nameof(UIScaleFactor));
                }
            }
        }

        public OverlayView Overlay { get; set; }
        /// <summary>
        /// The timer is only wired up here; the game does not start until the Start button is
        /// clicked.
        /// </summary>
        public void Initialize(DecoderShellWindow owner, int displayOutputId, string displayOutputName)
        {
            m_GameTimer.Tick += GameTick;
            m_GameTimer.Interval = TimeSpan.FromMilliseconds(33);
        }

        /// <summary>
        /// The timer is stopped and the handler removed, so no tick runs after teardown.
        /// </summary>
        public void Teardown()
        {
            m_GameTimer.Stop();
            m_GameTimer.Tick -= GameTick;
        }

        public void UpdateUI(IIonApiConfiguration configuration)
        {
            // no UI updates required
        }

        private void OnClickStart(object sender, RoutedEventArgs e)
        {
            StartGame();
        }

        private void StartGame()
        {
            x_Start.Visibility = Visibility.Collapsed;
            // Gives the canvas keyboard focus for the flap keys.
            x_Canvas.Focus();
            // ResetPipe draws its offsets from this, so it has to be created before the pipes are
            // placed.
            m_GameRandomSeed = new Random();
            m_Flapping = false;
            m_Gravity = 5;
            m_Score = 0;
            // With the score at 0 the factor is 0 and the interval becomes 30 ms, replacing the 33
            // ms set in Initialize.
            UpdateScoreAndDifficulty();

            // The clouds and pipes start at staggered x positions so they reach the bird one after
            // another.
            ResetCloud(x_imgClouds1, 600);
            ResetCloud(x_imgClouds2, 1400);

            ResetPipe(x_imgPipe1Top, x_imgPipe1Bottom, 500);
            ResetPipe(x_imgPipe2Top, x_imgPipe2Bottom, 800);
            ResetPipe(x_imgPipe3Top, x_imgPipe3Bottom, 1100);

            Canvas.SetTop(x_imgFlappyBird, 190);

            m_GameTimer.Start();
        }

        private void EndGame()
        {
            m_GameTimer.Stop();
            x_Start.Visibility = Visibility.Visible;
        }

        private void UpdateScoreAndDifficulty()
        {
            string text = "Score: " + m_Score;
            double dpiScale = 1.0;
            dpiScale = VisualTreeHelper.GetDpi(this).PixelsPerDip; //Monitor screen Metric
            FormattedText formattedScoreText = new FormattedText(
                text,
                System.Globalization.CultureInfo.CurrentUICulture,
                FlowDirection.LeftToRight,
                new Typeface(new FontFamily("Segoe UI"), FontStyles.Normal, FontWeights.ExtraBold, FontStretches.Normal),
                22,
                Brushes.White,
                dpiScale);

            // The same score text is turned into a geometry and given to x_outlineScore, so it is
            // drawn alongside x_txtScore.
            Geometry scoreTextGeometry = formattedScoreText.BuildGeometry(new Point(0, 0));

            x_txtScore.Text = text;
            x_outlineScore.Data = scoreTextGeometry;

            // Example: a score of 250 gives factor 5, and 5/2 = 2 in integer division, so the
            // interval is 28 ms; the interval drops by 1 ms for every 100 points.
            m_DifficultyFactor = m_Score / 50;
            m_GameTimer.Interval = TimeSpan.FromMilliseconds(30 - (m_DifficultyFactor / 2));
        }

        private void GameTick(object sender, EventArgs e)
        {
            // The hit box is taken before this tick's move, so collisions are tested against the
            // bird's position at the start of the tick.
            m_FlappyBirdHitBox = new Rect(Canvas.GetLeft(x_imgFlappyBird),
                                            Canvas.GetTop(x_imgFlappyBird),
                                            x_imgFlappyBird.Width - 12,  // 12 instead of 5 to take in to account a margin of error I've added within the image
                                            x_imgFlappyBird.Height);

            Canvas.SetTop(x_imgFlappyBird, Canvas.GetTop(x_imgFlappyBird) + m_Gravity);

            // Gravity grows by 1 per tick up to 8, so after a flap at -8 the bird rises by less
            // each tick for eight ticks and then falls faster.
            if (m_Gravity < 8)
            {
                m_Gravity++;
            }
            // Only the top edge is checked here; the bottom edge is handled by the collision with
            // Ground.
            if (Canvas.GetTop(x_imgFlappyBird) < -30)
            {
                EndGame();
            }

            foreach (var v in x_Canvas.Children.OfType<Image>())
            {
                if (v is Cloud)
                {
                    // Clouds move 2 px per tick; one that passes -250 returns to x = 550 and adds
                    // 5 points.
                    Canvas.SetLeft(v, Canvas.GetLeft(v) - 2);
                    if (Canvas.GetLeft(v) < -250)
                    {
                        ResetCloud(v as Cloud, 550);
                        m_Score += 5;
                        UpdateScoreAndDifficulty();
                    }
                }

                if (v is Pipe)
                {
                    // Pipes move 5 px per tick. Any pipe that passes -100 adds 5 points, but only
                    // a bottom pipe resets its pair, placing both halves together at x = 800.
                    Canvas.SetLeft(v, Canvas.GetLeft(v) - 5);
                    if (Canvas.GetLeft(v) < -100)
                    {

                        if (v == x_imgPipe1Bottom)
                        {
                            ResetPipe(x_imgPipe1Top, x_imgPipe1Bottom, 800);
                        }
                        if (v == x_imgPipe2Bottom)
                        {
                            ResetPipe(x_imgPipe2Top, x_imgPipe2Bottom, 800);
                        }
                        if (v == x_imgPipe3Bottom)
                        {
                            ResetPipe(x_imgPipe3Top, x_imgPipe3Bottom, 800);
                        }

                        m_Score += 5;
                        UpdateScoreAndDifficulty();
                    }
                }

                if (v is Pipe || v is Ground)
                {
                    // Uses the element's full Width and Height after this tick's move.
                    Rect pillarHitBox = new Rect(Canvas.GetLeft(v),
                                                  Canvas.GetTop(v),
                                                  v.Width,
                                                  v.Height);

                    if (m_FlappyBirdHitBox.IntersectsWith(pillarHitBox))
                    {
                        // The rest of the loop still runs for this tick; only later ticks are
                        // stopped.
                        EndGame();
                    }
                }

            }
        }

        private void ResetCloud(Cloud cloud, int distance)
        {
            // Only the x position changes; the cloud keeps its height.
            Canvas.SetLeft(cloud, distance);
        }

        private void ResetPipe(Pipe top, Pipe bottom, int distance)
        {
            // Random offset from 0 to 209, shared by both halves so they move up or down together.
            int offset = m_GameRandomSeed.Next(210);

            // Example: offset 100 with factor 2 places the top pipe at -253 and the bottom pipe at
            // 243; each difficulty step moves both halves 1 px toward each other.
            Canvas.SetTop(top, (-355 + offset + m_DifficultyFactor));
            Canvas.SetLeft(top, distance);

            Canvas.SetTop(bottom, (145 + offset - m_DifficultyFactor));
            Canvas.SetLeft(bottom, distance);
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space || e.Key == Key.Up)
            {
                //when spacebar / up key is pressed/ held down, if we are not already moving up, set gravity to a negative value.
                //setting gravity to a negative value will start moving the flappy bird upwards. 
                if (!m_Flapping)
                {
                    // The flag stops a held key's auto-repeat from setting gravity back to -8 on
                    // every repeat, so a hold gives only one flap.
                    m_Flapping = true;
                    m_Gravity = -8;
                }
            }
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            //stop moving up when space key / up key is released
            m_Flapping = false;
        }

        private void OnPropertyChanged(string info)
        {
            // If called from another thread, the event is marshalled onto the UI dispatcher so
            // that bindings update on the UI thread.
            if (this.Dispatcher.CheckAccess())
            {
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
            else
            {
                this.Dispatcher.BeginInvoke(new Action(() => { PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(info)); }));
            }
        }
    }
}
