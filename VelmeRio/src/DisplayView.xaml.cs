/*
 * Hosts one display output's video panel and coordinates it with two overlays: the OverlayView for
 * view and sequence controls, and the DisplayViewOverlayWindow for the tiles. UpdateUI reads the
 * output's selected view from the shell and either shows it directly or, for sequence ids, drives
 * a timer that alternates between showing the next view and starting the data sources of the view
 * after it a few seconds early. Tile select and maximise events from the tile overlay, together
 * with the overlay's play/pause control, pause and resume that timer. A second timer polls for a
 * selected tile and sends a JPEG capture of it to the shell. Overlay and DisplayViewOverlay must
 * be assigned before Initialize and before the control loads, and Teardown undoes Initialize.
 */
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using VelmeRio.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace VelmeRio
{
    /// <summary>
    /// Interaction logic for DisplayView.xaml
    /// </summary>
    public partial class DisplayView : UserControl, IShellView, IDisposable
    {
        #region Constants

        /// <summary>
        /// Period of the snapshot timer, which polls for a selected tile while the control is
        /// visible.
        /// </summary>
        private const int SELECTEDTILESNAPSHOTTIMEOUT = 100;    // milliseconds

        /// <summary>
        /// View ids at or above this value are sequences: the view carries a comma-separated
        /// ViewSequence and a ViewSequenceInterval, and the sequence timer cycles through the
        /// listed views; lower ids are shown directly.
        /// </summary>
        private const int MIN_SEQUENCE_VIEW_ID = 1000;

        #endregion

        #region Members

        private readonly ShellContext m_Shell = ShellContext.GetInstance();

        /// <summary>
        /// -1 until Initialize; used as the key into m_Shell.DisplayOutputs and compared in
        /// SelectTile.
        /// </summary>
        private int m_DisplayOutputId = -1;
        /// <summary>
        /// Prefix for the configuration keys "&lt;name&gt;.selectedview" and
        /// "&lt;name&gt;.showstreamdetails".
        /// </summary>
        private string m_DisplayOutputName;

        /// <summary>
        /// Configured view for this output, possibly a sequence id; PauseSequenceView and
        /// ResumeSequenceView act only when it is one.
        /// </summary>
        private int m_SelectedViewId = -1;

        private bool m_ShowStreamDetails = false;

        /// <summary>
        /// View currently shown from a sequence, -1 when none; reported to Overlay.SetSelectedView
        /// alongside the selected id.
        /// </summary>
        private int m_SequenceCurrentViewId = -1;
        /// <summary>
        /// Position in the split ViewSequence list of the view on screen; -1 makes the next advance
        /// land on entry 0.
        /// </summary>
        private int m_SequenceCurrentViewIndex = -1;

        /// <summary>
        /// Last layout handed to the rendering target, kept so OnVideoPanelInitialised can apply it
        /// later; null until ShowView runs.
        /// </summary>
        private ViewLayoutConfiguration m_LayoutConfig;

        private readonly System.Windows.Threading.DispatcherTimer m_SelectedTileSnapshotTimer;

        private readonly System.Windows.Threading.DispatcherTimer m_SequenceTimer;
        /// <summary>
        /// Set by the overlay's play/pause control; a user pause holds even when no tile is
        /// selected or maximised.
        /// </summary>
        private bool m_ViewSequencePaused = false;
        /// <summary>
        /// Phase flag for the sequence timer: false means the next tick shows the next view, true
        /// means it prepares the view after that.
        /// </summary>
        private bool m_PrepareView = false;

        /// <summary>
        /// Sources started ahead of a switch by PrepareView; each is stopped and the list emptied
        /// on the next PrepareView call.
        /// </summary>
        private readonly List<BaseDataSource> m_PreparedDataSources = new List<BaseDataSource>();

        /// <summary>
        /// Running counts from the tile overlay's selected and maximised events; while either is
        /// above zero the sequence stays paused.
        /// </summary>
        private int m_TilesSelected = 0;
        private int m_TilesMaximised = 0;
        #endregion

        #region Properties

        /// <summary>
        /// Multiplies a tile's render size in TakeSelectedTileSnapshot before the DPI scale is
        /// applied; 1 leaves the size unchanged.
        /// </summary>
        public double UIScaleFactor { get; set; } = 1;

        public DisplayView()
        {
            InitializeComponent();

            m_SelectedTileSnapshotTimer = new System.Windows.Threading.DispatcherTimer();
            m_SelectedTileSnapshotTimer.Tick += SelectedTileSnapshotTimerCallback;
            m_SelectedTileSnapshotTimer.Interval = TimeSpan.FromMilliseconds(SELECTEDTILESNAPSHOTTIMEOUT);

            m_SequenceTimer = new System.Windows.Threading.DispatcherTimer();
            m_SequenceTimer.Tick += SequenceTimerCallback;
            // Zero until UpdateUI starts a sequence; SequenceTimerCallback then switches the
            // interval between the show and prepare phases.
            m_SequenceTimer.Interval = new TimeSpan(0, 0, 0);

            m_Shell.ConfigurationReset += OnShellConfigurationReset;

            Loaded += OnLoaded;
            IsVisibleChanged += OnIsVisibleChanged;
            x_VideoPanel.VideoPanelInitialised += OnVideoPanelInitialised;
            x_VideoPanel.SizeChanged += OnVideoPanelSizeChanged;
        }
        #endregion

        #region Public

        public DXVideoPanel VideoPanel => x_VideoPanel;
        public int SequenceCurrentViewId => m_SequenceCurrentViewId;
        public OverlayView Overlay { get; set; } = null;
        public DisplayViewOverlayWindow DisplayViewOverlay { get; set; } = null;

        /// <summary>
        /// Both Overlay and DisplayViewOverlay are checked; either being null logs an error and
        /// throws before any overlay event is subscribed or the snapshot timer starts.
        /// </summary>
        public void Initialize(DecoderShellWindow owner, int displayOutputId, string displayOutputName)
        {
            m_DisplayOutputId = displayOutputId;
            m_DisplayOutputName = displayOutputName;

            if (null == Overlay)
            {
                m_Shell.Logger.Log(TraceModule.IDS_MODULE_SHELL, TraceLevel.Error, "DisplayView initialized without an OverlayView.");
                throw new Exception("DisplayView initialized without an OverlayView.");
            }

            if (null == DisplayViewOverlay)
            {
                m_Shell.Logger.Log(TraceModule.IDS_MODULE_SHELL, TraceLevel.Error, "DisplayView initialized without a DisplayViewOverlay.");
                throw new Exception("DisplayView initialized without a DisplayViewOverlay.");
            }

            Overlay.OnViewSequencePlayPause += OnOverlayViewSequencePlayPause;
            Overlay.OnDisplayViewSelectionChanged += OnOverlayDisplayViewSelectionChanged;
            Overlay.OnShowStreamDetailsChanged += OnOverlayShowStreamDetailsChanged;

            m_SelectedTileSnapshotTimer.Start();
        }

        /// <summary>
        /// Stops both timers and removes the shell and overlay handlers added by the constructor
        /// and Initialize; PrepareView(-1) then stops any sources started for an upcoming sequence
        /// view.
        /// </summary>
        public void Teardown()
        {
            m_SelectedTileSnapshotTimer.Stop();
            m_SequenceTimer.Stop();

            m_Shell.ConfigurationReset -= OnShellConfigurationReset;
            Overlay.OnShowStreamDetailsChanged -= OnOverlayShowStreamDetailsChanged;
            Overlay.OnDisplayViewSelectionChanged -= OnOverlayDisplayViewSelectionChanged;
            Overlay.OnViewSequencePlayPause -= OnOverlayViewSequencePlayPause;

            PrepareView(-1);
        }

        public void UpdateUI(IonApi.IIonApiConfiguration configuration)
        {
            // Can't do anything until the display and view configurations are available.
            if (!m_Shell.IsDisplayViewAvailable)
                return;

            // Any running sequence restarts from scratch: with the index back at -1 the first tick
            // lands on entry 0 of the list.
            m_SequenceTimer.Stop();
            m_SequenceCurrentViewIndex = -1;
            m_SequenceCurrentViewId = -1;

            m_SelectedViewId = m_Shell.DisplayOutputs[m_DisplayOutputId].SelectedView;
            // A sequence id starts the timer with a zero interval so the first view appears on the
            // next dispatcher pass; a plain view is shown here and PrepareView(-1) stops anything
            // prepared for an earlier sequence.
            if (m_SelectedViewId >= MIN_SEQUENCE_VIEW_ID)
            {
                // Start the view sequence straight away.
                m_PrepareView = false;
                m_SequenceTimer.Interval = new TimeSpan(0, 0, 0);
                m_SequenceTimer.Start();
            }
            else
            {
                ShowView(m_SelectedViewId);
                PrepareView(-1);
            }

            // In the sequence branch m_SequenceCurrentViewId is still -1 here; ShowView reports
            // the real view when the first tick runs.
            Overlay.SetSelectedView(m_SelectedViewId, m_SequenceCurrentViewId);
            DisplayViewOverlay.ShowStreamDetails = m_ShowStreamDetails;
        }

        /// <summary>
        /// Only the output whose id matches selects the given tile; every other output passes 0
        /// instead.
        /// </summary>
        public void SelectTile(int displayId, int tileId)
        {
            if (displayId == m_DisplayOutputId)
                DisplayViewOverlay.SelectTile(tileId);
            else
                DisplayViewOverlay.SelectTile(0);
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            x_VideoPanel.Dispose();
        }

        #endregion

        #region Event Handling

        private void OnShellConfigurationReset()
        {
            // BeginInvoke queues the reset on this control's dispatcher, so
            // DisplayViewOverlay.Reset runs on the UI thread whichever thread raises
            // ConfigurationReset.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                DisplayViewOverlay.Reset();
            }));
        }

        /// <summary>
        /// DisplayViewOverlay is still null during construction, so these subscriptions wait until
        /// Loaded; the property must be assigned by then.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            DisplayViewOverlay.DisplayViewTileSelected += OnDisplayViewTileSelected;
            DisplayViewOverlay.DisplayViewTileMaximised += OnDisplayViewTileMaximised;
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The rendering target and the separate overlay window both follow the control's
            // visibility; the overlay is skipped while unassigned.
            bool value = (bool)e.NewValue;

            x_VideoPanel.RenderingTarget.OnVisibilityChanged(value);

            if(null != DisplayViewOverlay)
            {
                if(value)
                {
                    DisplayViewOverlay.Show();
                    DisplayViewOverlay.Visibility = Visibility.Visible;
                }
                else
                {
                    DisplayViewOverlay.Hide();
                    DisplayViewOverlay.Visibility = Visibility.Hidden;
                }
            }
        }

        private void OnVideoPanelInitialised(DXVideoPanel sender)
        {
            // Applies the layout recorded by SetLayoutConfig, which is null if no view has been
            // shown yet, then unsubscribes so this runs only once.
            x_VideoPanel.RenderingTarget.SetLayoutConfig(m_LayoutConfig);
            x_VideoPanel.VideoPanelInitialised -= OnVideoPanelInitialised;
        }

        private void OnVideoPanelSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The new size is truncated to int before reaching the rendering target, e.g. 640.7
            // becomes 640.
            x_VideoPanel.RenderingTarget.OnWindowResized((int)e.NewSize.Width, (int)e.NewSize.Height);
        }

        /// <summary>
        /// The pause decision combines the user pause with both counts, so deselecting one of two
        /// selected tiles keeps the sequence paused; the counts rely on every select event being
        /// matched by a deselect.
        /// </summary>
        private void OnDisplayViewTileSelected(DisplayViewOverlayWindow sender, bool selected)
        {
            if (selected)
                m_TilesSelected++;
            else
                m_TilesSelected--;

            if (m_ViewSequencePaused || m_TilesSelected > 0 || m_TilesMaximised > 0)
                PauseSequenceView();
            else
                ResumeSequenceView();
        }

        /// <summary>
        /// Same rule as tile selection: with one tile maximised and none selected, un-maximising it
        /// resumes the sequence unless the user paused it.
        /// </summary>
        private void OnDisplayViewTileMaximised(DisplayViewOverlayWindow sender, bool maximised)
        {
            if (maximised)
                m_TilesMaximised++;
            else
                m_TilesMaximised--;

            if (m_ViewSequencePaused || m_TilesSelected > 0 || m_TilesMaximised > 0)
                PauseSequenceView();
            else
                ResumeSequenceView();
        }

        private void OnOverlayViewSequencePlayPause(object sender, bool paused)
        {
            // Unlike the tile handlers, a play request resumes even while tiles are selected or
            // maximised; the counts only reassert a pause on the next tile event.
            m_ViewSequencePaused = paused;

            if (m_ViewSequencePaused)
                PauseSequenceView();
            else
                ResumeSequenceView();
        }

        private void OnOverlayDisplayViewSelectionChanged(object sender, int viewId)
        {
            // SetSelectedView records and persists the choice; it does not switch the view itself.
            SetSelectedView(viewId);
        }

        private void OnOverlayShowStreamDetailsChanged(object sender, bool showDetails)
        {
            m_Shell.Logger.Log(TraceModule.IDS_MODULE_SHELL, TraceLevel.Debug6, "Show stream details = {0}", showDetails);

            m_ShowStreamDetails = showDetails;
            DisplayViewOverlay.ShowStreamDetails = showDetails;

            // bool.ToString stores "True" or "False", e.g. "<name>.showstreamdetails" = "True";
            // SetConfiguration is then called with the same key.
            m_Shell.ShellConfiguration[m_DisplayOutputName + ".showstreamdetails"] = showDetails.ToString();
            m_Shell.SetConfiguration(m_DisplayOutputName + ".showstreamdetails");
        }

        #endregion

        #region Private

        /// <summary>
        /// Keeps the layout in m_LayoutConfig for OnVideoPanelInitialised and pushes it to the
        /// rendering target at once.
        /// </summary>
        private void SetLayoutConfig(ViewLayoutConfiguration layoutConfig)
        {
            m_LayoutConfig = layoutConfig;

            x_VideoPanel.RenderingTarget.SetLayoutConfig(m_LayoutConfig);
        }

        private void SetSelectedView(int viewId)
        {
            // -1 and the id already selected are ignored, so repeating a choice writes nothing.
            // View selection on the overlay is disabled and the new id is only stored and
            // persisted; showing a view happens in UpdateUI, which reads SelectedView from the
            // shell's display output.
            if (viewId != -1 && m_SelectedViewId != viewId)
            {
                Overlay.EnableViewSelection(false);

                m_SelectedViewId = viewId;

                m_Shell.ShellConfiguration[m_DisplayOutputName + ".selectedview"] = viewId.ToString();
                m_Shell.SetConfiguration(m_DisplayOutputName + ".selectedview");
            }
        }

        private void PauseSequenceView()
        {
            // Only a sequence has a running timer to stop; the overlay's play/pause control is set
            // to paused to match.
            if (m_SelectedViewId >= MIN_SEQUENCE_VIEW_ID)
            {
                m_SequenceTimer.Stop();
                Overlay.SetSequencePlayPause(true);
            }
        }

        private void ResumeSequenceView()
        {
            // Restarts the timer with the interval and phase that were in effect when it stopped,
            // and sets the overlay control back to playing.
            if (m_SelectedViewId >= MIN_SEQUENCE_VIEW_ID)
            {
                m_SequenceTimer.Start();
                Overlay.SetSequencePlayPause(false);
            }
        }

        private void ShowView(int displayViewId)
        {
            // Switches the tile overlay and rendering target to displayViewId: clears tile state,
            // applies the layout, then assigns each visible tile its border, stretch, data source
            // and OSD from the view's tiles and empties hidden tiles.
            m_Shell.Logger.Log(TraceModule.IDS_MODULE_SHELL, TraceLevel.Debug7, "Switching to view {0}.", displayViewId);

            // Every tile, visible or hidden, leaves the switch neither maximised nor selected.
            foreach (var tile in DisplayViewOverlay.AllTiles.Values)
            {
                if (tile.TileMaximised)
                    tile.TileMaximised = false;
                if (tile.TileSelected)
                    tile.TileSelected = false;
            }

            // Enabled sources of the tiles visible before the switch are started here and stopped
            // at the end of the method, so each Start is paired with a Stop; the keys are copied
            // to an array before the loop.
            List<BaseDataSource> enabledDataSources = new List<BaseDataSource>();
            var visibleTileNames = DisplayViewOverlay.VisibleTiles.Keys.ToArray();
            foreach (var tileName in visibleTileNames)
            {
                DisplayTile tile = DisplayViewOverlay.VisibleTiles[tileName];

                if (null != tile.DataSource && tile.DataSource.Enabled)
                {
                    tile.DataSource.Start();
                    enabledDataSources.Add(tile.DataSource);
                }
            }

            Overlay.SetSelectedView(m_SelectedViewId, m_SequenceCurrentViewId);

            View displayView = m_Shell.Views[displayViewId];
            // A "custom" layout goes through FromCustomLayout; any exception falls back to "1x1",
            // and because TileLayout is changed on the shared View object, later shows of this
            // view take the standard branch.
            if ("custom" != displayView.TileLayout)
            {
                ViewLayoutConfiguration standardLayoutConfig = ViewLayoutConfiguration.FromLayout(displayView.TileLayout, displayView.TileBorders, displayView.StretchTileContent);
                SetLayoutConfig(standardLayoutConfig);
            }
            else
            {
                try
                {
                    ViewLayoutConfiguration layoutConfig = ViewLayoutConfiguration.FromCustomLayout(displayView.CustomTileLayout, displayView.TileBorders, displayView.StretchTileContent);
                    SetLayoutConfig(layoutConfig);
                }
                catch
                {
                    // Fall back to a 1x1 layout.
                    displayView.TileLayout = "1x1";
                    ViewLayoutConfiguration standardLayoutConfig = ViewLayoutConfiguration.FromLayout(displayView.TileLayout, displayView.TileBorders, displayView.StretchTileContent);
                    SetLayoutConfig(standardLayoutConfig);
                }
            }

            // The overlay receives the layout actually applied, so after a fallback it gets "1x1".
            DisplayViewOverlay.CustomTileLayout = displayView.CustomTileLayout;
            DisplayViewOverlay.TileLayout = displayView.TileLayout;

            foreach (var tileName in DisplayViewOverlay.VisibleTiles.Keys)
            {
                // Tile names have the form "tile_N": "tile_3" gives 3, the key into
                // displayView.Tiles; any other form makes Convert.ToInt32 throw.
                int viewTileNumber = Convert.ToInt32(tileName.Replace("tile_", ""));

                DisplayTile displayTile = DisplayViewOverlay.VisibleTiles[tileName];

                // Always set borders when the view is set.
                displayTile.TileBorders = displayView.TileBorders;
                displayTile.StretchBehaviour = displayView.StretchTileContent ? System.Windows.Media.Stretch.Fill : System.Windows.Media.Stretch.Uniform;

                int dataSourceId = displayView.Tiles[viewTileNumber].DataSourceId;
                // An id of 0 or less means no data source; a tile is only reassigned when the
                // looked-up source differs from the one it already holds.
                BaseDataSource displayTileDataSource = dataSourceId > 0 ? m_Shell.DataSources[dataSourceId] : null;
                if (displayTileDataSource != displayTile.DataSource)
                {
                    displayTile.DataSource = displayTileDataSource;
                }

                int osdId = displayView.Tiles[viewTileNumber].OsdId;
                // OSD ids follow the same rule as data source ids: 0 or less gives null, and the
                // tile is only updated on a change.
                Osd displayTileOsd = osdId > 0 ? m_Shell.Osds[osdId] : null;
                if (displayTileOsd != displayTile.Osd)
                {
                    displayTile.Osd = displayTileOsd;
                }
            }

            // Tiles outside the new layout lose their data source and OSD.
            foreach (var tileName in DisplayViewOverlay.HiddenTiles.Keys)
            {
                DisplayTile displayTile = DisplayViewOverlay.HiddenTiles[tileName];

                if (null != displayTile.DataSource)
                {
                    displayTile.DataSource = null;
                }

                if (null != displayTile.Osd)
                {
                    displayTile.Osd = null;
                }
            }

            foreach (var dataSource in enabledDataSources)
            {
                // Stops the sources started at the top, now that the new tiles have their
                // assignments.
                dataSource.Stop();
            }
        }

        private void PrepareView(int viewId)
        {
            // In safe mode the method returns before stopping anything, leaving earlier prepared
            // sources as they are. Otherwise previously prepared sources are stopped, and for
            // viewId above 0 the enabled sources of tiles 1 to VisibleTileCount are started and
            // recorded; -1 only stops.
            m_Shell.Logger.Log(TraceModule.IDS_MODULE_SHELL, TraceLevel.Debug7, "Preparing view {0}.", viewId);

            if (ShellContext.GetInstance().IsSafeMode)
                return;

            foreach (var dataSource in m_PreparedDataSources)
            {
                if (dataSource.Enabled)
                    dataSource.Stop();
            }
            m_PreparedDataSources.Clear();

            if (viewId > 0)
            {
                View displayView = m_Shell.Views[viewId];
                for (int viewTileNumber = 1; viewTileNumber <= displayView.VisibleTileCount; viewTileNumber++)
                {
                    // Restart the data source to make sure that the output window handle is valid.
                    Tile viewTile = displayView.Tiles[viewTileNumber];
                    if (viewTile.DataSourceId > 0)
                    {
                        BaseDataSource dataSource = m_Shell.DataSources[viewTile.DataSourceId];
                        if (dataSource.Enabled)
                        {
                            dataSource.Start();
                            m_PreparedDataSources.Add(dataSource);
                        }
                    }
                }
            }
        }

        private void SequenceTimerCallback(object sender, EventArgs e)
        {
            // Each cycle has two ticks. With ViewSequenceInterval 30: the show tick switches view
            // and waits 25 s, the prepare tick starts the next view's sources and waits 5 s, so
            // each view stays 30 s. If the selected view is no longer a sequence, prepared sources
            // are stopped and the timer keeps its last interval.
            if (m_SelectedViewId >= MIN_SEQUENCE_VIEW_ID)
            {
                if (!m_PrepareView)
                {
                    m_SequenceCurrentViewId = FindNextSequenceViewFromIndex(m_SelectedViewId, ref m_SequenceCurrentViewIndex);
                    ShowView(m_SequenceCurrentViewId);

                    View selectedView = m_Shell.Views[m_SelectedViewId];
                    m_PrepareView = true;
                    m_SequenceTimer.Interval = new TimeSpan(0, 0, selectedView.ViewSequenceInterval - 5);
                }
                else
                {
                    // Works on a copy of the index so the prepare phase peeks ahead without moving
                    // the sequence; the next show tick advances the real index to the same entry.
                    int sequenceIndex = m_SequenceCurrentViewIndex;
                    int nextSequenceViewId = FindNextSequenceViewFromIndex(m_SelectedViewId, ref sequenceIndex);
                    PrepareView(nextSequenceViewId);

                    m_PrepareView = false;
                    m_SequenceTimer.Interval = new TimeSpan(0, 0, 5);
                }
            }
            else
                PrepareView(-1);
        }

        /// <summary>
        /// Advances sequenceIndex through the comma list with wrap-around: for "3,5,7" an index of
        /// -1 becomes 0 and returns 3, and an index of 2 wraps to 0 and returns 3 again. An empty
        /// list returns 1 and leaves the index unchanged.
        /// </summary>
        private int FindNextSequenceViewFromIndex(int viewId, ref int sequenceIndex)
        {
            View sequenceView = m_Shell.Views[viewId];
            int nextSequenceViewId = 1;
            string[] sequenceViewIds = sequenceView.ViewSequence.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (sequenceViewIds.Length > 0)
            {
                sequenceIndex += 1;
                if (sequenceIndex >= sequenceViewIds.Length)
                    sequenceIndex = 0;

                nextSequenceViewId = Convert.ToInt32(sequenceViewIds[sequenceIndex]);
            }
            return nextSequenceViewId;
        }

        private void SelectedTileSnapshotTimerCallback(object sender, EventArgs e)
        {
            // Captures only when Visibility is Visible and at least one visible tile is selected;
            // the result, which may be null, goes to RefreshSelectedTileSnapshot.
            if (Visibility == Visibility.Visible)
            {
                var visibleTileNames = DisplayViewOverlay.VisibleTiles.Keys.ToArray();
                foreach (var visibleTileName in visibleTileNames)
                {
                    if (DisplayViewOverlay.VisibleTiles[visibleTileName].TileSelected)
                    {
                        m_Shell.RefreshSelectedTileSnapshot(TakeSelectedTileSnapshot());
                        break;
                    }
                }
            }
        }

        private byte[] TakeSelectedTileSnapshot()
        {
            // Returns JPEG bytes of the first selected visible tile's area on screen, or null when
            // no tile is selected, its size is zero, or any step throws.
            byte[] snapshotData = null;
            try
            {
                var visibleTileNames = DisplayViewOverlay.VisibleTiles.Keys.ToArray();

                DisplayTile selectedTile = null;

                double width = 0.0;
                double height = 0.0;
                foreach (var visibleTileName in visibleTileNames)
                {
                    if (DisplayViewOverlay.VisibleTiles[visibleTileName].TileSelected)
                    {
                        selectedTile = DisplayViewOverlay.VisibleTiles[visibleTileName];
                        width = selectedTile.RenderSize.Width * UIScaleFactor;
                        height = selectedTile.RenderSize.Height * UIScaleFactor;
                        break;
                    }
                }

                var source = PresentationSource.FromVisual(this);
                // M11 and M22 of TransformToDevice are device pixels per WPF unit: a 400x300 tile
                // at UIScaleFactor 1 and 1.25 scaling gives a 500x375 bitmap.
                var dpi = source.CompositionTarget.TransformToDevice;
                double dpiX = dpi.M11;
                double dpiY = dpi.M22;

                if (width > 0 && height > 0)
                {
                    // PointToScreen returns device pixels, matching the scaled bitmap size passed
                    // to CopyFromScreen.
                    var screenPos = selectedTile.PointToScreen(new System.Windows.Point(0, 0));

                    // Create a bitmap of a specific size
                    using (var bmp = new System.Drawing.Bitmap((int)(width * dpiX), (int)(height * dpiY)))
                    {
                        // Copy "screen" to bitmap
                        using (var g = System.Drawing.Graphics.FromImage(bmp))
                        {
                            g.CopyFromScreen((int)screenPos.X, (int)screenPos.Y, 0, 0, bmp.Size);
                        }

                        // A Bitmap built from width and height alone is 32bpp ARGB; its four-byte
                        // pixels are read as Bgr32, so the alpha byte is ignored.
                        var data = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, bmp.PixelFormat);
                        BitmapSource source2 = BitmapSource.Create(data.Width, data.Height, 96, 96, PixelFormats.Bgr32, null, data.Scan0, data.Stride * data.Height, data.Stride);
                        bmp.UnlockBits(data);

                        // write to a memory stream the JPG version
                        JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                        // JPEG quality is on a 1 to 100 scale.
                        encoder.QualityLevel = 50;
                        encoder.Frames.Add(BitmapFrame.Create(source2));

                        using (var ms = new System.IO.MemoryStream())
                        {
                            encoder.Save(ms);
                            snapshotData = ms.ToArray();
                        }
                    }
                }
            }
            catch (Exception) { }

            return snapshotData;
        }

        #endregion
    }
}
