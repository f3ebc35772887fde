/*
 * Builds all sixteen tiles once and keeps each one in exactly one of two dictionaries, visible or
 * hidden, according to the current layout, then positions the visible tiles on a canvas. Setting
 * TileLayout, or CustomTileLayout while the layout is "custom", rebuilds that split through
 * ApplyLayout, which ends in ArrangeTiles. Canvas resizes, overlay-height changes and tile
 * maximise events also call ArrangeTiles. Selection and maximise events from the tiles are raised
 * again as window events, with the window as sender. An ordinary close is cancelled; only
 * ForceClose closes the window and disposes the tiles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Ion.Framework.Helpers;

namespace VelmeRio
{
    /// <summary>
    /// Transparent window owned by a shell window and kept over its display view. It holds the 16
    /// tiles ("tile_1" to "tile_16") of the video wall and places the ones the current layout shows
    /// over the video the native device draws below; the others are hidden.
    /// </summary>
    public partial class DisplayViewOverlayWindow : Window
    {
        /// <summary>
        /// Raised with the new state when a tile is selected or deselected, maximised or restored.
        /// </summary>
        public delegate void DisplayViewTileHandler(DisplayViewOverlayWindow sender, bool activated);

        #region Constants

        /// <summary>
        /// Bounds both loops that name tiles "tile_1" to "tile_16"; ArrangeTiles uses each tile's
        /// TileNum (N-1) as its index into the layout's Tiles.
        /// </summary>
        private const int MAX_TILES = 16;

        #endregion

        #region Members

        private readonly int m_DisplayOutputId;
        private readonly DisplayView m_DisplayView;
        /// <summary>
        /// Filled once in the constructor and never changed; the visible and hidden dictionaries
        /// split these same tile objects between them.
        /// </summary>
        private readonly Dictionary<string, DisplayTile> m_AllTiles = new Dictionary<string, DisplayTile>();
        private readonly Dictionary<string, DisplayTile> m_VisibleTiles = new Dictionary<string, DisplayTile>();
        private readonly Dictionary<string, DisplayTile> m_HiddenTiles = new Dictionary<string, DisplayTile>();

        /// <summary>
        /// Replaced by ApplyLayout, which falls back to "1x1" whenever building a configuration
        /// throws.
        /// </summary>
        private ViewLayoutConfiguration m_LayoutConfig;
        private string m_TileLayout = string.Empty;
        private string m_CustomTileLayout = string.Empty;
        private double m_UIScaleFactor = 1;
        /// <summary>
        /// Read by ArrangeTiles: tiles are placed below this height, and it is subtracted from the
        /// canvas height they share.
        /// </summary>
        private double m_OverlayViewHeight;
        private bool m_ShowStreamDetails;
        private bool m_ForceClose;

        #endregion

        public DisplayViewOverlayWindow(int displayOutputId, DisplayView displayView)
        {
            InitializeComponent();

            m_DisplayOutputId = displayOutputId;
            m_DisplayView = displayView;

            // Tile N gets TileNum N-1 and starts collapsed, so the native device sees tile numbers
            // 0 to 15.
            for (int tileNumber = 1; tileNumber <= MAX_TILES; tileNumber++)
            {
                var tile = new DisplayTile
                {
                    DisplayView = displayView,
                    VideoPanel = displayView.VideoPanel,
                    DisplayOutputNum = displayOutputId,
                    // Tile numbers are zero-based for the native device: "tile_1" is 0.
                    TileNum = tileNumber - 1,
                    Visibility = Visibility.Collapsed
                };
                // Subscribed once per tile; ArrangeTiles and the window events depend on these
                // handlers.
                tile.DisplayTileSelected += OnDisplayTileSelected;
                tile.DisplayTileMaximised += OnDisplayTileMaximised;

                string name = "tile_" + tileNumber;
                m_AllTiles[name] = tile;
                // Every tile starts hidden, and m_VisibleTiles stays empty until TileLayout is
                // first set, so nothing shows before then.
                m_HiddenTiles[name] = tile;
                x_TilesCanvas.Children.Add(tile);
            }

            // Sets the configuration but does not split the tiles; that happens only in
            // ApplyLayout.
            m_LayoutConfig = ViewLayoutConfiguration.FromLayout("1x1");
            Closing += OnClosing;
        }

        #region Events

        public event DisplayViewTileHandler DisplayViewTileSelected;

        public event DisplayViewTileHandler DisplayViewTileMaximised;

        #endregion

        #region Properties

        public Dictionary<string, DisplayTile> AllTiles => m_AllTiles;

        /// <summary>
        /// Tiles the current layout shows, keyed "tile_N".
        /// </summary>
        public Dictionary<string, DisplayTile> VisibleTiles => m_VisibleTiles;

        public Dictionary<string, DisplayTile> HiddenTiles => m_HiddenTiles;

        public double UIScaleFactor
        {
            get { return m_UIScaleFactor; }
            set
            {
                m_UIScaleFactor = value;
                // Hidden tiles are updated too, so a tile that a later layout shows already has
                // the current scale.
                foreach (DisplayTile tile in m_AllTiles.Values)
                {
                    tile.UIScaleFactor = value;
                }
            }
        }

        /// <summary>
        /// Height of the shell's overlay bar, which the tiles leave free at the top.
        /// </summary>
        public double OverlayViewHeight
        {
            get { return m_OverlayViewHeight; }
            set
            {
                m_OverlayViewHeight = value;
                // Re-places the tiles so they start below the new bar height.
                ArrangeTiles();
            }
        }

        public bool ShowStreamDetails
        {
            get { return m_ShowStreamDetails; }
            set
            {
                m_ShowStreamDetails = value;
                // Applied to every tile, hidden ones included, so a layout change keeps the
                // setting.
                foreach (DisplayTile tile in m_AllTiles.Values)
                {
                    tile.StreamDetailsVisibility = value ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// A standard layout such as "2x2", or "custom" to use <see cref="CustomTileLayout"/>.
        /// </summary>
        public string TileLayout
        {
            get { return m_TileLayout; }
            set
            {
                // A null value is stored as empty; if building a configuration from it throws,
                // ApplyLayout falls back to "1x1".
                m_TileLayout = value ?? string.Empty;
                ApplyLayout();
            }
        }

        public string CustomTileLayout
        {
            get { return m_CustomTileLayout; }
            set
            {
                m_CustomTileLayout = value ?? string.Empty;
                // While another layout is active, the custom text is only stored and is applied
                // once TileLayout becomes "custom".
                if (m_TileLayout == "custom")
                {
                    ApplyLayout();
                }
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// Selects tile N (1-based) of this output and deselects the others; 0 deselects all.
        /// </summary>
        public void SelectTile(int tileId)
        {
            foreach (var entry in m_AllTiles)
            {
                // A tile is selected only if its name matches and the layout shows it. With
                // SelectTile(3), a 2x2 layout selects tile_3, while a 1x1 layout selects nothing
                // because tile_3 is hidden; 0 matches no name, so every tile is deselected.
                bool selected = entry.Key == "tile_" + tileId && m_VisibleTiles.ContainsKey(entry.Key);
                if (!selected && entry.Value.TileMaximised)
                {
                    // A tile that loses selection is restored first, so no tile stays maximised
                    // without being selected.
                    entry.Value.TileMaximised = false;
                }
                entry.Value.TileSelected = selected;
            }
        }

        /// <summary>
        /// Restores, deselects and empties every tile.
        /// </summary>
        public void Reset()
        {
            foreach (DisplayTile tile in m_AllTiles.Values)
            {
                tile.TileMaximised = false;
                tile.TileSelected = false;
                tile.DataSource = null;
                tile.Osd = null;
            }
        }

        /// <summary>
        /// Closes the window for good; an ordinary close request is refused.
        /// </summary>
        public void ForceClose()
        {
            // The flag is set before Close so OnClosing does not cancel it; the tiles are disposed
            // only after the close.
            m_ForceClose = true;
            Close();
            foreach (DisplayTile tile in m_AllTiles.Values)
            {
                tile.Dispose();
            }
        }

        #endregion

        #region Layout

        private void ApplyLayout()
        {
            try
            {
                m_LayoutConfig = m_TileLayout == "custom"
                    ? ViewLayoutConfiguration.FromCustomLayout(m_CustomTileLayout)
                    : ViewLayoutConfiguration.FromLayout(m_TileLayout);
            }
            catch (Exception)
            {
                m_LayoutConfig = ViewLayoutConfiguration.FromLayout("1x1");
            }

            m_VisibleTiles.Clear();
            m_HiddenTiles.Clear();
            for (int tileNumber = 1; tileNumber <= MAX_TILES; tileNumber++)
            {
                string name = "tile_" + tileNumber;
                // The first NbTiles tiles are shown. With NbTiles 4, tile_1 to tile_4 are visible
                // and tile_5 to tile_16 are hidden.
                if (tileNumber <= m_LayoutConfig.NbTiles)
                {
                    m_VisibleTiles[name] = m_AllTiles[name];
                }
                else
                {
                    m_HiddenTiles[name] = m_AllTiles[name];
                }
            }
            ArrangeTiles();
        }

        /// <summary>
        /// Places the visible tiles at their layout rectangles, or the maximised one over the
        /// whole area, and tells the native device which tile is maximised.
        /// </summary>
        private void ArrangeTiles()
        {
            double width = x_TilesCanvas.ActualWidth;
            // The overlay bar is taken off the height, and Max stops a bar taller than the canvas
            // from producing a negative height. A 1080-high canvas with an 80 bar leaves 1000, so
            // a rectangle with Top 0.5 starts at 80 + 500 = 580.
            double height = Math.Max(0, x_TilesCanvas.ActualHeight - m_OverlayViewHeight);
            // Only visible tiles count. If one is maximised, every other tile is collapsed below.
            DisplayTile maximised = m_VisibleTiles.Values.FirstOrDefault(t => t.TileMaximised);

            foreach (var entry in m_AllTiles)
            {
                DisplayTile tile = entry.Value;
                bool visible = m_VisibleTiles.ContainsKey(entry.Key) && (maximised == null || maximised == tile);
                tile.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
                if (!visible)
                {
                    continue;
                }

                // Layout rectangles are fractions of the area; a maximised tile takes all of it.
                // With width 1920, Left 0.5 and Right 1 give x 960 and width 960.
                ViewLayoutTile rect = maximised != null
                    ? new ViewLayoutTile { Left = 0, Top = 0, Right = 1, Bottom = 1 }
                    : m_LayoutConfig.Tiles[tile.TileNum];
                Canvas.SetLeft(tile, rect.Left * width);
                Canvas.SetTop(tile, m_OverlayViewHeight + rect.Top * height);
                tile.Width = Math.Max(0, (rect.Right - rect.Left) * width);
                tile.Height = Math.Max(0, (rect.Bottom - rect.Top) * height);
            }

            // Sends -1 when no tile is maximised; the call is skipped when there is no rendering
            // target.
            m_DisplayView.VideoPanel.RenderingTarget?.SetMaximisedTile(maximised != null ? maximised.TileNum : -1);
        }

        #endregion

        #region Handlers

        private void OnTilesCanvasSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ArrangeTiles();
        }

        private void OnDisplayTileSelected(DisplayTile sender, bool activated)
        {
            DisplayViewTileSelected?.Invoke(this, activated);
        }

        private void OnDisplayTileMaximised(DisplayTile sender, bool activated)
        {
            // Arranging first means listeners of the event already see the new placement.
            ArrangeTiles();
            DisplayViewTileMaximised?.Invoke(this, activated);
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            // Any close request is cancelled unless ForceClose has set the flag.
            e.Cancel = !m_ForceClose;
        }

        #endregion
    }
}
