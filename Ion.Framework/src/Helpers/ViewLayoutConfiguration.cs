/*
 * Turns a layout string into up to 16 tile rectangles, each stored as Left, Right, Top and Bottom
 * fractions of the view, with 0 at the left or top edge and 1 at the right or bottom. FromLayout
 * maps named layouts such as "2x2" or "1+5" to fixed rectangles. FromCustomLayout reads the prefix
 * before the first ',' or ':' and hands the string to a milestone, altetix or alritra parser. Both
 * allocate a fresh 16-entry Tiles array, copy the border and stretch settings, and set NbTiles to
 * the number of leading entries in use. The two count methods take the same strings and return a
 * count without building rectangles.
 */
using System;
using System.Runtime.InteropServices;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Structure containing configuration information used for generating a layout. The layout is defined
    /// by a set of tiles. Typically all tiles have the same size, however their size may vary (if using
    /// custom layouts).
    /// </summary>
    public struct ViewLayoutConfiguration
    {
        /// <summary>
        /// Maximum Number of Tiles
        /// </summary>
        private const int MAX_VIEW_TILES = 16;

        /// <summary>
        /// Actual number of tiles in the layout
        /// </summary>
        public int NbTiles;
        
        /// <summary>
        /// Border Width
        /// </summary>
        public int TileBorder;

        /// <summary>
        /// Stretch video to fit tiles?
        /// </summary>
        public bool StretchToFit;
        
        /// <summary>
        /// Tile Layout
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_VIEW_TILES)]
        public ViewLayoutTile[] Tiles;

        /// <summary>
        /// needed to support eaglye eye layout.
        /// Maximum of available rows and columns = 48.
        /// </summary>
        private const int c_AlriTraMaxRows = 48;

        /// <summary>
        /// Constructs a layout from a known constant string (i.e. "2x2").
        /// This is used to process legacy layouts.
        /// </summary>
        /// <param name="layout">The layout string.</param>
        /// <param name="tileBorders">The number of borders (pixels) around tiles.</param>
        /// <param name="stretchTileContent">Stretch video to fit tile?</param>
        /// <returns></returns>
        public static ViewLayoutConfiguration FromLayout(string layout, int tileBorders = 0, bool stretchTileContent = false)
        {
            // Tiles is an array held inside a value type, so each factory call must allocate its
            // own; a default-constructed ViewLayoutConfiguration has Tiles null. NbTiles starts at
            // 0 from construction, and each case below overwrites it. A null or unlisted layout
            // string, and "custom", reach the throwing default case before config is returned, so
            // a caller never receives a partly built layout.
            var config = new ViewLayoutConfiguration();
            // The array always has MAX_VIEW_TILES (16) entries, the same count as the SizeConst on
            // the field's MarshalAs attribute, even when NbTiles is smaller. Entries at index
            // NbTiles and above keep the zeroed edges set just below.
            config.Tiles = new ViewLayoutTile[MAX_VIEW_TILES];
            // The border width and stretch flag pass through unchanged; every rectangle below is
            // computed without reference to the border.
            config.TileBorder = tileBorders;
            config.StretchToFit = stretchTileContent;

            // Default to zero size tiles
            for (int i = 0; i < MAX_VIEW_TILES; i++)
            {
                // Sets all four edges of each of the 16 entries to 0, so an entry past NbTiles
                // reads as an empty rectangle at the top-left corner.
                config.Tiles[i].Left = 0;
                config.Tiles[i].Right = 0;
                config.Tiles[i].Top = 0;
                config.Tiles[i].Bottom = 0;
            }

            // Now setup our tiles.  Ratios are added top > bottom and moving left to right.
            switch (layout)
            {
                // An empty name is accepted and gives a layout with no tiles; all 16 entries keep
                // their zeroed edges.
                case "":
                    config.NbTiles = 0;
                    break;
                    
                // Single tile covering the whole view. In the "CxR" names below, the first number
                // is the column count and the second the row count: "1x2" stacks two full-width
                // tiles, while "2x1" puts two full-height tiles side by side.
                case "1x1":
                    config.NbTiles = 1;
                    config.Tiles[0].Left = 0.0f;
                    config.Tiles[0].Right = 1.0f;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 1.0f;
                    break;

                // Four quadrants indexed row by row, so index = row * 2 + column. Tile 1 is
                // top-right (0.5..1 across, 0..0.5 down) and tile 2 is bottom-left.
                case "2x2":
                    config.NbTiles = 4;
                    config.Tiles[0].Left = 0.0f;
                    config.Tiles[0].Right = 0.5f;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 0.5f;
                    config.Tiles[1].Left = 0.5f;
                    config.Tiles[1].Right = 1.0f;
                    config.Tiles[1].Top = 0.0f;
                    config.Tiles[1].Bottom = 0.5f;
                    config.Tiles[2].Left = 0.0f;
                    config.Tiles[2].Right = 0.5f;
                    config.Tiles[2].Top = 0.5f;
                    config.Tiles[2].Bottom = 1.0f;
                    config.Tiles[3].Left = 0.5f;
                    config.Tiles[3].Right = 1.0f;
                    config.Tiles[3].Top = 0.5f;
                    config.Tiles[3].Bottom = 1.0f;
                    break;

                // Thirds are written as 1.0 / 3.0 and 2.0 / 3.0, which are double expressions. The
                // right edge of one tile and the left edge of its neighbour use the same
                // expression, so shared edges are bit-identical and there is no gap or overlap.
                // Tile 4, the centre, spans 1/3..2/3 both ways. Editing one edge means changing
                // the matching edge of the adjacent tile too.
                case "3x3":
                    config.NbTiles = 9;
                    config.Tiles[0].Left = 0.0f;
                    config.Tiles[0].Right = 1.0 / 3.0;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 1.0 / 3.0;
                    config.Tiles[1].Left = 1.0 / 3.0;
                    config.Tiles[1].Right = 2.0 / 3.0;
                    config.Tiles[1].Top = 0.0f;
                    config.Tiles[1].Bottom = 1.0 / 3.0;
                    config.Tiles[2].Left = 2.0 / 3.0;
                    config.Tiles[2].Right = 1.0f;
                    config.Tiles[2].Top = 0.0f;
                    config.Tiles[2].Bottom = 1.0 / 3.0;
                    config.Tiles[3].Left = 0.0f;
                    config.Tiles[3].Right = 1.0 / 3.0;
                    config.Tiles[3].Top = 1.0 / 3.0;
                    config.Tiles[3].Bottom = 2.0 / 3.0;
                    config.Tiles[4].Left = 1.0 / 3.0;
                    config.Tiles[4].Right = 2.0 / 3.0;
                    config.Tiles[4].Top = 1.0 / 3.0;
                    config.Tiles[4].Bottom = 2.0 / 3.0;
                    config.Tiles[5].Left = 2.0 / 3.0;
                    config.Tiles[5].Right = 1.0f;
                    config.Tiles[5].Top = 1.0 / 3.0;
                    config.Tiles[5].Bottom = 2.0 / 3.0;
                    config.Tiles[6].Left = 0.0f;
                    config.Tiles[6].Right = 1.0 / 3.0;
                    config.Tiles[6].Top = 2.0 / 3.0;
                    config.Tiles[6].Bottom = 1.0f;
                    config.Tiles[7].Left = 1.0 / 3.0;
                    config.Tiles[7].Right = 2.0 / 3.0;
                    config.Tiles[7].Top = 2.0 / 3.0;
                    config.Tiles[7].Bottom = 1.0f;
                    config.Tiles[8].Left = 2.0 / 3.0;
                    config.Tiles[8].Right = 1.0f;
                    config.Tiles[8].Top = 2.0 / 3.0;
                    config.Tiles[8].Bottom = 1.0f;
                    break;

                // NbTiles is MAX_VIEW_TILES, so this layout fills every slot. Quarters are exact
                // in binary floating point, so the float literals here give the same values as
                // their double spellings. Index = row * 4 + column; for example, tile 6 is row 1,
                // column 2: 0.5..0.75 across and 0.25..0.5 down.
                case "4x4":
                    config.NbTiles = MAX_VIEW_TILES;
                    config.Tiles[0].Left = 0.00f;
                    config.Tiles[0].Right = 0.25f;
                    config.Tiles[0].Top = 0.00f;
                    config.Tiles[0].Bottom = 0.25f;
                    config.Tiles[1].Left = 0.25f;
                    config.Tiles[1].Right = 0.50f;
                    config.Tiles[1].Top = 0.00f;
                    config.Tiles[1].Bottom = 0.25f;
                    config.Tiles[2].Left = 0.50f;
                    config.Tiles[2].Right = 0.75f;
                    config.Tiles[2].Top = 0.00f;
                    config.Tiles[2].Bottom = 0.25f; ;
                    config.Tiles[3].Left = 0.75f;
                    config.Tiles[3].Right = 1.00f;
                    config.Tiles[3].Top = 0.00f;
                    config.Tiles[3].Bottom = 0.25f;
                    config.Tiles[4].Left = 0.00f;
                    config.Tiles[4].Right = 0.25f;
                    config.Tiles[4].Top = 0.25f;
                    config.Tiles[4].Bottom = 0.50f;
                    config.Tiles[5].Left = 0.25f;
                    config.Tiles[5].Right = 0.50f;
                    config.Tiles[5].Top = 0.25f;
                    config.Tiles[5].Bottom = 0.50f;
                    config.Tiles[6].Left = 0.50f;
                    config.Tiles[6].Right = 0.75f;
                    config.Tiles[6].Top = 0.25f;
                    config.Tiles[6].Bottom = 0.50f; ;
                    config.Tiles[7].Left = 0.75f;
                    config.Tiles[7].Right = 1.00f;
                    config.Tiles[7].Top = 0.25f;
                    config.Tiles[7].Bottom = 0.50f;
                    config.Tiles[8].Left = 0.00f;
                    config.Tiles[8].Right = 0.25f;
                    config.Tiles[8].Top = 0.50f;
                    config.Tiles[8].Bottom = 0.75f;
                    config.Tiles[9].Left = 0.25f;
                    config.Tiles[9].Right = 0.50f;
                    config.Tiles[9].Top = 0.50f;
                    config.Tiles[9].Bottom = 0.75f;
                    config.Tiles[10].Left = 0.50f;
                    config.Tiles[10].Right = 0.75f;
                    config.Tiles[10].Top = 0.50f;
                    config.Tiles[10].Bottom = 0.75f; ;
                    config.Tiles[11].Left = 0.75f;
                    config.Tiles[11].Right = 1.00f;
                    config.Tiles[11].Top = 0.50f;
                    config.Tiles[11].Bottom = 0.75f;
                    config.Tiles[12].Left = 0.00f;
                    config.Tiles[12].Right = 0.25f;
                    config.Tiles[12].Top = 0.75f;
                    config.Tiles[12].Bottom = 1.00f;
                    config.Tiles[13].Left = 0.25f;
                    config.Tiles[13].Right = 0.50f;
                    config.Tiles[13].Top = 0.75f;
                    config.Tiles[13].Bottom = 1.00f;
                    config.Tiles[14].Left = 0.50f;
                    config.Tiles[14].Right = 0.75f;
                    config.Tiles[14].Top = 0.75f;
                    config.Tiles[14].Bottom = 1.00f; ;
                    config.Tiles[15].Left = 0.75f;
                    config.Tiles[15].Right = 1.00f;
                    config.Tiles[15].Top = 0.75f;
                    config.Tiles[15].Bottom = 1.00f;
                    break;

                // One column, two rows: tile 0 is the top half and tile 1 the bottom half, both at
                // full width.
                case "1x2":
                    config.NbTiles = 2;
                    config.Tiles[0].Left = 0.0f;
                    config.Tiles[0].Right = 1.0f;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 0.5f;
                    config.Tiles[1].Left = 0.0f;
                    config.Tiles[1].Right = 1.0f;
                    config.Tiles[1].Top = 0.5f;
                    config.Tiles[1].Bottom = 1.0f;
                    break;

                // Two columns, one row: tile 0 is the left half and tile 1 the right half, both at
                // full height.
                case "2x1":
                    config.NbTiles = 2;
                    config.Tiles[0].Left = 0.0f;
                    config.Tiles[0].Right = 0.5f;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 1.0f;
                    config.Tiles[1].Left = 0.5f;
                    config.Tiles[1].Right = 1.0f;
                    config.Tiles[1].Top = 0.0f;
                    config.Tiles[1].Bottom = 1.0f;
                    break;

                // Three full-width bands of one third each, indexed top to bottom.
                case "1x3":
                    config.NbTiles = 3;
                    config.Tiles[0].Left = 0.0f;
                    config.Tiles[0].Right = 1.0f;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 1.0 / 3.0;
                    config.Tiles[1].Left = 0.0f;
                    config.Tiles[1].Right = 1.0f;
                    config.Tiles[1].Top = 1.0 / 3.0;
                    config.Tiles[1].Bottom = 2.0 / 3.0;
                    config.Tiles[2].Left = 0.0f;
                    config.Tiles[2].Right = 1.0f;
                    config.Tiles[2].Top = 2.0 / 3.0;
                    config.Tiles[2].Bottom = 1.0f;
                    break;

                // Three full-height columns indexed left to right, using the same 1.0 / 3.0 and
                // 2.0 / 3.0 boundaries as the 3x3 grid.
                case "3x1":
                    config.NbTiles = 3;
                    config.Tiles[0].Left = 0.0f;
                    config.Tiles[0].Right = 1.0 / 3.0;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 1.0f;
                    config.Tiles[1].Left = 1.0 / 3.0;
                    config.Tiles[1].Right = 2.0 / 3.0;
                    config.Tiles[1].Top = 0.0f;
                    config.Tiles[1].Bottom = 1.0f;
                    config.Tiles[2].Left = 2.0 / 3.0;
                    config.Tiles[2].Right = 1.0f;
                    config.Tiles[2].Top = 0.0f;
                    config.Tiles[2].Bottom = 1.0f;
                    break;

                // Two columns and three rows, indexed row by row, so tile 3 is the right tile of
                // the middle row: 0.5..1 across and 1/3..2/3 down.
                case "2x3":
                    config.NbTiles = 6;
                    config.Tiles[0].Left = 0.0f;
                    config.Tiles[0].Right = 0.5f;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 1.0 / 3.0;
                    config.Tiles[1].Left = 0.5f;
                    config.Tiles[1].Right = 1.0f;
                    config.Tiles[1].Top = 0.0f;
                    config.Tiles[1].Bottom = 1.0 / 3.0;
                    config.Tiles[2].Left = 0.0f;
                    config.Tiles[2].Right = 0.5f;
                    config.Tiles[2].Top = 1.0 / 3.0;
                    config.Tiles[2].Bottom = 2.0 / 3.0;
                    config.Tiles[3].Left = 0.5f;
                    config.Tiles[3].Right = 1.0f;
                    config.Tiles[3].Top = 1.0 / 3.0;
                    config.Tiles[3].Bottom = 2.0 / 3.0;
                    config.Tiles[4].Left = 0.0f;
                    config.Tiles[4].Right = 0.5f;
                    config.Tiles[4].Top = 2.0 / 3.0;
                    config.Tiles[4].Bottom = 1.0f;
                    config.Tiles[5].Left = 0.5f;
                    config.Tiles[5].Right = 1.0f;
                    config.Tiles[5].Top = 2.0 / 3.0;
                    config.Tiles[5].Bottom = 1.0f;
                    break;

                // Three columns and two rows, indexed row by row; tile 4 is the middle of the
                // bottom row: 1/3..2/3 across and 0.5..1 down.
                case "3x2":
                    config.NbTiles = 6;
                    config.Tiles[0].Left = 0.0f;
                    config.Tiles[0].Right = 1.0 / 3.0;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 0.5f;
                    config.Tiles[1].Left = 1.0 / 3.0;
                    config.Tiles[1].Right = 2.0 / 3.0;
                    config.Tiles[1].Top = 0.0f;
                    config.Tiles[1].Bottom = 0.5f;
                    config.Tiles[2].Left = 2.0 / 3.0;
                    config.Tiles[2].Right = 1.0f;
                    config.Tiles[2].Top = 0.0f;
                    config.Tiles[2].Bottom = 0.5f;
                    config.Tiles[3].Left = 0.0f;
                    config.Tiles[3].Right = 1.0 / 3.0;
                    config.Tiles[3].Top = 0.5f;
                    config.Tiles[3].Bottom = 1.0f;
                    config.Tiles[4].Left = 1.0 / 3.0;
                    config.Tiles[4].Right = 2.0 / 3.0;
                    config.Tiles[4].Top = 0.5f;
                    config.Tiles[4].Bottom = 1.0f;
                    config.Tiles[5].Left = 2.0 / 3.0;
                    config.Tiles[5].Right = 1.0f;
                    config.Tiles[5].Top = 0.5f;
                    config.Tiles[5].Bottom = 1.0f;
                    break;

                // Three columns of thirds and four rows of quarters make twelve tiles, with index
                // = row * 3 + column. Tile 7 is row 2, column 1: 1/3..2/3 across and 0.5..0.75
                // down.
                case "3x4":
                    config.NbTiles = 12;
                    config.Tiles[0].Left = 0.0f;
                    config.Tiles[0].Right = 1.0 / 3.0;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 0.25f;
                    config.Tiles[1].Left = 1.0 / 3.0;
                    config.Tiles[1].Right = 2.0 / 3.0;
                    config.Tiles[1].Top = 0.0f;
                    config.Tiles[1].Bottom = 0.25f;
                    config.Tiles[2].Left = 2.0 / 3.0;
                    config.Tiles[2].Right = 1.0f;
                    config.Tiles[2].Top = 0.0f;
                    config.Tiles[2].Bottom = 0.25f;
                    config.Tiles[3].Left = 0.0f;
                    config.Tiles[3].Right = 1.0 / 3.0;
                    config.Tiles[3].Top = 0.25f;
                    config.Tiles[3].Bottom = 0.50f;
                    config.Tiles[4].Left = 1.0 / 3.0;
                    config.Tiles[4].Right = 2.0 / 3.0;
                    config.Tiles[4].Top = 0.25f;
                    config.Tiles[4].Bottom = 0.50f;
                    config.Tiles[5].Left = 2.0 / 3.0;
                    config.Tiles[5].Right = 1.0f;
                    config.Tiles[5].Top = 0.25f;
                    config.Tiles[5].Bottom = 0.50f;
                    config.Tiles[6].Left = 0.0f;
                    config.Tiles[6].Right = 1.0 / 3.0;
                    config.Tiles[6].Top = 0.50f;
                    config.Tiles[6].Bottom = 0.75f; ;
                    config.Tiles[7].Left = 1.0 / 3.0;
                    config.Tiles[7].Right = 2.0 / 3.0;
                    config.Tiles[7].Top = 0.50f;
                    config.Tiles[7].Bottom = 0.75f;
                    config.Tiles[8].Left = 2.0 / 3.0;
                    config.Tiles[8].Right = 1.0f;
                    config.Tiles[8].Top = 0.50f;
                    config.Tiles[8].Bottom = 0.75f;
                    config.Tiles[9].Left = 0.0f;
                    config.Tiles[9].Right = 1.0 / 3.0;
                    config.Tiles[9].Top = 0.75f;
                    config.Tiles[9].Bottom = 1.00f;
                    config.Tiles[10].Left = 1.0 / 3.0;
                    config.Tiles[10].Right = 2.0 / 3.0;
                    config.Tiles[10].Top = 0.75f;
                    config.Tiles[10].Bottom = 1.00f;
                    config.Tiles[11].Left = 2.0 / 3.0;
                    config.Tiles[11].Right = 1.0f;
                    config.Tiles[11].Top = 0.75f;
                    config.Tiles[11].Bottom = 1.00f;
                    break;

                // Four columns of quarters and three rows of thirds make twelve tiles, with index
                // = row * 4 + column. Tile 9 is row 2, column 1: 0.25..0.5 across and 2/3..1 down.
                case "4x3":
                    config.NbTiles = 12;
                    config.Tiles[0].Left = 0.00f;
                    config.Tiles[0].Right = 0.25f;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 1.0 / 3.0;
                    config.Tiles[1].Left = 0.25f;
                    config.Tiles[1].Right = 0.50f;
                    config.Tiles[1].Top = 0.0f;
                    config.Tiles[1].Bottom = 1.0 / 3.0;
                    config.Tiles[2].Left = 0.50f;
                    config.Tiles[2].Right = 0.75f;
                    config.Tiles[2].Top = 0.0f;
                    config.Tiles[2].Bottom = 1.0 / 3.0;
                    config.Tiles[3].Left = 0.75f;
                    config.Tiles[3].Right = 1.00f;
                    config.Tiles[3].Top = 0.0f;
                    config.Tiles[3].Bottom = 1.0 / 3.0;
                    config.Tiles[4].Left = 0.00f;
                    config.Tiles[4].Right = 0.25f;
                    config.Tiles[4].Top = 1.0 / 3.0;
                    config.Tiles[4].Bottom = 2.0 / 3.0;
                    config.Tiles[5].Left = 0.25f;
                    config.Tiles[5].Right = 0.50f;
                    config.Tiles[5].Top = 1.0 / 3.0;
                    config.Tiles[5].Bottom = 2.0 / 3.0;
                    config.Tiles[6].Left = 0.50f;
                    config.Tiles[6].Right = 0.75f;
                    config.Tiles[6].Top = 1.0 / 3.0;
                    config.Tiles[6].Bottom = 2.0 / 3.0; ;
                    config.Tiles[7].Left = 0.75f;
                    config.Tiles[7].Right = 1.00f;
                    config.Tiles[7].Top = 1.0 / 3.0;
                    config.Tiles[7].Bottom = 2.0 / 3.0;
                    config.Tiles[8].Left = 0.00f;
                    config.Tiles[8].Right = 0.25f;
                    config.Tiles[8].Top = 2.0 / 3.0;
                    config.Tiles[8].Bottom = 1.0f;
                    config.Tiles[9].Left = 0.25f;
                    config.Tiles[9].Right = 0.50f;
                    config.Tiles[9].Top = 2.0 / 3.0;
                    config.Tiles[9].Bottom = 1.0f;
                    config.Tiles[10].Left = 0.50f;
                    config.Tiles[10].Right = 0.75f;
                    config.Tiles[10].Top = 2.0 / 3.0;
                    config.Tiles[10].Bottom = 1.0f;
                    config.Tiles[11].Left = 0.75f;
                    config.Tiles[11].Right = 1.00f;
                    config.Tiles[11].Top = 2.0 / 3.0;
                    config.Tiles[11].Bottom = 1.0f;
                    break;

                // In the "NvM" layouts the left column holds N stacked tiles and the right column
                // holds M. Whichever column has fewer tiles is 0.6 of the width, and its tiles
                // come first in index order. Here the single left tile spans 0..0.6 at full
                // height, and tiles 1 and 2 split the right 0.4 into a top half and a bottom half.
                case "1v2":
                    config.NbTiles = 3;
                    config.Tiles[0].Left = 0.0f;
                    config.Tiles[0].Right = 0.6;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 1.0f;
                    config.Tiles[1].Left = 0.6;
                    config.Tiles[1].Right = 1.0f;
                    config.Tiles[1].Top = 0.0f;
                    config.Tiles[1].Bottom = 0.5f;
                    config.Tiles[2].Left = 0.6;
                    config.Tiles[2].Right = 1.0f;
                    config.Tiles[2].Top = 0.5f;
                    config.Tiles[2].Bottom = 1.0f;
                    break;

                // Tile 0 takes the left 0.6 at full height, and tiles 1 to 3 divide the right 0.4
                // into thirds, top to bottom.
                case "1v3":
                    config.NbTiles = 4;
                    config.Tiles[0].Left = 0.0f;
                    config.Tiles[0].Right = 0.6;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 1.0f;
                    config.Tiles[1].Left = 0.6;
                    config.Tiles[1].Right = 1.0f;
                    config.Tiles[1].Top = 0.0f;
                    config.Tiles[1].Bottom = 1.0 / 3.0;
                    config.Tiles[2].Left = 0.6;
                    config.Tiles[2].Right = 1.0f;
                    config.Tiles[2].Top = 1.0 / 3.0;
                    config.Tiles[2].Bottom = 2.0 / 3.0;
                    config.Tiles[3].Left = 0.6;
                    config.Tiles[3].Right = 1.0f;
                    config.Tiles[3].Top = 2.0 / 3.0;
                    config.Tiles[3].Bottom = 1.0f;
                    break;

                // Two tiles are stacked as halves in the left 0.6 and three as thirds in the right
                // 0.4. The two-tile column is listed first because it has fewer tiles.
                case "2v3":
                    config.NbTiles = 5;
                    config.Tiles[0].Left = 0.0f;
                    config.Tiles[0].Right = 0.6;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 0.5f;
                    config.Tiles[1].Left = 0.0f;
                    config.Tiles[1].Right = 0.6;
                    config.Tiles[1].Top = 0.5f;
                    config.Tiles[1].Bottom = 1.0f;
                    config.Tiles[2].Left = 0.6;
                    config.Tiles[2].Right = 1.0f;
                    config.Tiles[2].Top = 0.0f;
                    config.Tiles[2].Bottom = 1.0 / 3.0;
                    config.Tiles[3].Left = 0.6;
                    config.Tiles[3].Right = 1.0f;
                    config.Tiles[3].Top = 1.0 / 3.0;
                    config.Tiles[3].Bottom = 2.0 / 3.0;
                    config.Tiles[4].Left = 0.6;
                    config.Tiles[4].Right = 1.0f;
                    config.Tiles[4].Top = 2.0 / 3.0;
                    config.Tiles[4].Bottom = 1.0f;
                    break;

                // The wide single tile is on the right (0.40..1) yet keeps index 0, and tiles 1
                // and 2 stack in the left 0.40, so index order here does not run left to right.
                case "2v1":
                    config.NbTiles = 3;
                    config.Tiles[0].Left = 0.40;
                    config.Tiles[0].Right = 1.0f;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 1.0f;
                    config.Tiles[1].Left = 0.0f;
                    config.Tiles[1].Right = 0.40;
                    config.Tiles[1].Top = 0.0f;
                    config.Tiles[1].Bottom = 0.5f;
                    config.Tiles[2].Left = 0.0f;
                    config.Tiles[2].Right = 0.40;
                    config.Tiles[2].Top = 0.5f;
                    config.Tiles[2].Bottom = 1.0f;
                    break;

                // Tiles 0 and 1 are the upper and lower halves of the right 0.6; tiles 2 to 4 are
                // thirds of the left 0.4, top to bottom.
                case "3v2":
                    config.NbTiles = 5;
                    config.Tiles[0].Left = 0.40;
                    config.Tiles[0].Right = 1.0f;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 0.5f;
                    config.Tiles[1].Left = 0.40;
                    config.Tiles[1].Right = 1.0f;
                    config.Tiles[1].Top = 0.5f;
                    config.Tiles[1].Bottom = 1.0f;
                    config.Tiles[2].Left = 0.0f;
                    config.Tiles[2].Right = 0.40;
                    config.Tiles[2].Top = 0.0f;
                    config.Tiles[2].Bottom = 1.0 / 3.0;
                    config.Tiles[3].Left = 0.0f;
                    config.Tiles[3].Right = 0.40;
                    config.Tiles[3].Top = 1.0 / 3.0;
                    config.Tiles[3].Bottom = 2.0 / 3.0;
                    config.Tiles[4].Left = 0.0f;
                    config.Tiles[4].Right = 0.40;
                    config.Tiles[4].Top = 2.0 / 3.0;
                    config.Tiles[4].Bottom = 1.0f;
                    break;

                // The "N+M" layouts are the horizontal counterpart of "NvM": N tiles sit across
                // the top band and M across the bottom. The band with fewer tiles is 0.6 of the
                // height and is listed first. Here tile 0 spans the full width over 0..0.6, and
                // tiles 1 and 2 split the bottom 0.4 into left and right halves.
                case "1+2":
                    config.NbTiles = 3;
                    config.Tiles[0].Left = 0.0f;
                    config.Tiles[0].Right = 1.0f;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 0.6;
                    config.Tiles[1].Left = 0.0f;
                    config.Tiles[1].Right = 0.5f;
                    config.Tiles[1].Top = 0.6;
                    config.Tiles[1].Bottom = 1.0f;
                    config.Tiles[2].Left = 0.5f;
                    config.Tiles[2].Right = 1.0f;
                    config.Tiles[2].Top = 0.6;
                    config.Tiles[2].Bottom = 1.0f;
                    break;

                // A full-width tile covers 0..0.6, then three equal tiles run across the bottom
                // 0.4. 1 / 3.0 divides by a double literal, so it is one third rather than the
                // integer result 0, and it equals 1.0 / 3.0 exactly.
                case "1+3":
                    config.NbTiles = 4;
                    config.Tiles[0].Left = 0.0f;
                    config.Tiles[0].Right = 1.0f;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 0.6;
                    config.Tiles[1].Left = 0.0f;
                    config.Tiles[1].Right = 1 / 3.0;
                    config.Tiles[1].Top = 0.6;
                    config.Tiles[1].Bottom = 1.0f;
                    config.Tiles[2].Left = 1 / 3.0;
                    config.Tiles[2].Right = 2 / 3.0;
                    config.Tiles[2].Top = 0.6;
                    config.Tiles[2].Bottom = 1.0f;
                    config.Tiles[3].Left = 2 / 3.0;
                    config.Tiles[3].Right = 1.0f;
                    config.Tiles[3].Top = 0.6;
                    config.Tiles[3].Bottom = 1.0f;
                    break;

                // Two halves run across the top 0.6 and three thirds across the bottom 0.4, giving
                // five tiles in that index order.
                case "2+3":
                    config.NbTiles = 5;
                    config.Tiles[0].Left = 0.0f;
                    config.Tiles[0].Right = 0.5f;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 0.6;
                    config.Tiles[1].Left = 0.5f;
                    config.Tiles[1].Right = 1.0f;
                    config.Tiles[1].Top = 0.0f;
                    config.Tiles[1].Bottom = 0.6;
                    config.Tiles[2].Left = 0.0f;
                    config.Tiles[2].Right = 1 / 3.0;
                    config.Tiles[2].Top = 0.6;
                    config.Tiles[2].Bottom = 1.0f;
                    config.Tiles[3].Left = 1 / 3.0;
                    config.Tiles[3].Right = 2 / 3.0;
                    config.Tiles[3].Top = 0.6;
                    config.Tiles[3].Bottom = 1.0f;
                    config.Tiles[4].Left = 2 / 3.0;
                    config.Tiles[4].Right = 1.00f;
                    config.Tiles[4].Top = 0.6;
                    config.Tiles[4].Bottom = 1.0f;
                    break;

                // The full-width tile is the bottom band (0.40..1) but still has index 0; the two
                // top halves over 0..0.40 are indices 1 and 2.
                case "2+1":
                    config.NbTiles = 3;
                    config.Tiles[0].Left = 0.0f;
                    config.Tiles[0].Right = 1.0f;
                    config.Tiles[0].Top = 0.40;
                    config.Tiles[0].Bottom = 1.0f;
                    config.Tiles[1].Left = 0.0f;
                    config.Tiles[1].Right = 0.5f;
                    config.Tiles[1].Top = 0.0f;
                    config.Tiles[1].Bottom = 0.40;
                    config.Tiles[2].Left = 0.5f;
                    config.Tiles[2].Right = 1.0f;
                    config.Tiles[2].Top = 0.0f;
                    config.Tiles[2].Bottom = 0.40;
                    break;

                // Tiles 0 and 1 are the bottom halves over 0.40..1, and tiles 2 to 4 are the top
                // thirds over 0..0.40, left to right.
                case "3+2":
                    config.NbTiles = 5;
                    config.Tiles[0].Left = 0.0f;
                    config.Tiles[0].Right = 0.5f;
                    config.Tiles[0].Top = 0.40;
                    config.Tiles[0].Bottom = 1.0f;
                    config.Tiles[1].Left = 0.5f;
                    config.Tiles[1].Right = 1.0f;
                    config.Tiles[1].Top = 0.40;
                    config.Tiles[1].Bottom = 1.0f;
                    config.Tiles[2].Left = 0.0f;
                    config.Tiles[2].Right = 1 / 3.0;
                    config.Tiles[2].Top = 0.0f;
                    config.Tiles[2].Bottom = 0.40;
                    config.Tiles[3].Left = 1 / 3.0;
                    config.Tiles[3].Right = 2 / 3.0;
                    config.Tiles[3].Top = 0.0f;
                    config.Tiles[3].Bottom = 0.40;
                    config.Tiles[4].Left = 2 / 3.0;
                    config.Tiles[4].Right = 1.00f;
                    config.Tiles[4].Top = 0.0f;
                    config.Tiles[4].Bottom = 0.40;
                    break;

                // This layout does not follow the band pattern. Tiles 0 to 2 are the top-left,
                // top-right and bottom-left quadrants. The bottom-right quadrant is split into
                // four quarter-size tiles, 3 to 6, indexed row by row, for seven tiles in all.
                case "3+4":
                    config.NbTiles = 7;
                    config.Tiles[0].Left = 0.0f;
                    config.Tiles[0].Right = 0.5f;
                    config.Tiles[0].Top = 0.0f;
                    config.Tiles[0].Bottom = 0.5f;
                    config.Tiles[1].Left = 0.5f;
                    config.Tiles[1].Right = 1.0f;
                    config.Tiles[1].Top = 0.0f;
                    config.Tiles[1].Bottom = 0.5f;
                    config.Tiles[2].Left = 0.0f;
                    config.Tiles[2].Right = 0.5f;
                    config.Tiles[2].Top = 0.5f;
                    config.Tiles[2].Bottom = 1.0f;
                    config.Tiles[3].Left = 0.50f;
                    config.Tiles[3].Right = 0.75f;
                    config.Tiles[3].Top = 0.50f;
                    config.Tiles[3].Bottom = 0.75f;
                    config.Tiles[4].Left = 0.75f;
                    config.Tiles[4].Right = 1.00f;
                    config.Tiles[4].Top = 0.50f;
                    config.Tiles[4].Bottom = 0.75f;
                    config.Tiles[5].Left = 0.50f;
                    config.Tiles[5].Right = 0.75f;
                    config.Tiles[5].Top = 0.75f;
                    config.Tiles[5].Bottom = 1.00f;
                    config.Tiles[6].Left = 0.75f;
                    config.Tiles[6].Right = 1.00f;
                    config.Tiles[6].Top = 0.75f;
                    config.Tiles[6].Bottom = 1.00f;
                    break;
                
                // This layout sits on a 3 by 3 grid. Tile 0 merges the top-left 2 by 2 cells
                // (0..2/3 both ways), tiles 1 and 2 fill the right column of the top two rows, and
                // tiles 3 to 5 fill the bottom row left to right. 2/3.0 is a double division of
                // about 0.667, not integer division.
                case "1+5":
                    config.NbTiles = 6;
                    config.Tiles[0].Left = 0;
                    config.Tiles[0].Right = 2/3.0;
                    config.Tiles[0].Top = 0;
                    config.Tiles[0].Bottom = 2/3.0;

                    config.Tiles[1].Left = 2/3.0;
                    config.Tiles[1].Right = 1.0f;
                    config.Tiles[1].Top = 0;
                    config.Tiles[1].Bottom = 1/3.0;
                    
                    config.Tiles[2].Left = 2/3.0;
                    config.Tiles[2].Right = 1.0f;
                    config.Tiles[2].Top = 1/3.0;
                    config.Tiles[2].Bottom = 2/3.0;

                    config.Tiles[3].Left = 0;
                    config.Tiles[3].Right = 1/3.0;
                    config.Tiles[3].Top = 2/3.0;
                    config.Tiles[3].Bottom = 1.0f;

                    config.Tiles[4].Left = 1/3.0;
                    config.Tiles[4].Right = 2/3.0;
                    config.Tiles[4].Top = 2/3.0;
                    config.Tiles[4].Bottom = 1.0f;

                    config.Tiles[5].Left = 2/3.0;
                    config.Tiles[5].Right = 1.0f;
                    config.Tiles[5].Top = 2/3.0;
                    config.Tiles[5].Bottom = 1.0f;

                    break;

                // The mirror of 1+5: tile 0 is the top-right 2 by 2 block (1/3..1 across, 0..2/3
                // down). Tiles 1 and 2 fill the left column of the top two rows, and tiles 3 to 5
                // fill the bottom row.
                case "5+1":
                    config.NbTiles = 6;
                    config.Tiles[0].Left = 1/3.0;
                    config.Tiles[0].Right = 1.0f;
                    config.Tiles[0].Top = 0;
                    config.Tiles[0].Bottom = 2/3.0;
                    
                    config.Tiles[1].Left = 0;
                    config.Tiles[1].Right = 1/3.0;
                    config.Tiles[1].Top = 0;
                    config.Tiles[1].Bottom = 1/3.0;

                    config.Tiles[2].Left = 0;
                    config.Tiles[2].Right = 1/3.0;
                    config.Tiles[2].Top = 1/3.0;
                    config.Tiles[2].Bottom = 2/3.0;

                    config.Tiles[3].Left = 0;
                    config.Tiles[3].Right = 1/3.0;
                    config.Tiles[3].Top = 2/3.0;
                    config.Tiles[3].Bottom = 1.0f;

                    config.Tiles[4].Left = 1/3.0;
                    config.Tiles[4].Right = 2/3.0;
                    config.Tiles[4].Top = 2/3.0;
                    config.Tiles[4].Bottom = 1.0f;

                    config.Tiles[5].Left = 2/3.0;
                    config.Tiles[5].Right = 1.0f;
                    config.Tiles[5].Top = 2/3.0;
                    config.Tiles[5].Bottom = 1.0f;
                    break;

                // On the same 3 by 3 grid, tiles 0 and 1 are two cells wide (0..2/3) in the first
                // and second rows. Tiles 2 and 3 fill the right column beside them, and tiles 4 to
                // 6 fill the bottom row left to right.
                case "2+5":
                    config.NbTiles = 7;
                    config.Tiles[0].Left = 0;
                    config.Tiles[0].Right = 2/3.0;
                    config.Tiles[0].Top = 0;
                    config.Tiles[0].Bottom = 1/3.0;
                    
                    config.Tiles[1].Left = 0;
                    config.Tiles[1].Right = 2/3.0;
                    config.Tiles[1].Top = 1/3.0;
                    config.Tiles[1].Bottom = 2/3.0;

                    config.Tiles[2].Left = 2/3.0;
                    config.Tiles[2].Right = 1.0f;
                    config.Tiles[2].Top = 0;
                    config.Tiles[2].Bottom = 1/3.0;

                    config.Tiles[3].Left = 2/3.0;
                    config.Tiles[3].Right = 1.0f;
                    config.Tiles[3].Top = 1/3.0;
                    config.Tiles[3].Bottom = 2/3.0;

                    config.Tiles[4].Left = 0;
                    config.Tiles[4].Right = 1/3.0;
                    config.Tiles[4].Top = 2/3.0;
                    config.Tiles[4].Bottom = 1.0f;

                    config.Tiles[5].Left = 1/3.0;
                    config.Tiles[5].Right = 2/3.0;
                    config.Tiles[5].Top = 2/3.0;
                    config.Tiles[5].Bottom = 1.0f;

                    config.Tiles[6].Left = 2/3.0;
                    config.Tiles[6].Right = 1.0f;
                    config.Tiles[6].Top = 2/3.0;
                    config.Tiles[6].Bottom = 1.0f;
                    break;

                // The mirror of 2+5: tiles 0 and 1 span the right two columns of the top two rows.
                // Tiles 2 to 4 fill the whole left column top to bottom, and tiles 5 and 6 take
                // the middle and right cells of the bottom row.
                case "5+2":
                    config.NbTiles = 7;
                    config.Tiles[0].Left = 1/3.0;
                    config.Tiles[0].Right = 1.0f;
                    config.Tiles[0].Top = 0;
                    config.Tiles[0].Bottom = 1/3.0;
                    
                    config.Tiles[1].Left = 1/3.0;
                    config.Tiles[1].Right = 1.0f;
                    config.Tiles[1].Top = 1/3.0;
                    config.Tiles[1].Bottom = 2/3.0;

                    config.Tiles[2].Left = 0;
                    config.Tiles[2].Right = 1/3.0;
                    config.Tiles[2].Top = 0;
                    config.Tiles[2].Bottom = 1/3.0;

                    config.Tiles[3].Left = 0;
                    config.Tiles[3].Right = 1/3.0;
                    config.Tiles[3].Top = 1/3.0;
                    config.Tiles[3].Bottom = 2/3.0;

                    config.Tiles[4].Left = 0;
                    config.Tiles[4].Right = 1/3.0;
                    config.Tiles[4].Top = 2/3.0;
                    config.Tiles[4].Bottom = 1.0f;

                    config.Tiles[5].Left = 1/3.0;
                    config.Tiles[5].Right = 2/3.0;
                    config.Tiles[5].Top = 2/3.0;
                    config.Tiles[5].Bottom = 1.0f;

                    config.Tiles[6].Left = 2/3.0;
                    config.Tiles[6].Right = 1.0f;
                    config.Tiles[6].Top = 2/3.0;
                    config.Tiles[6].Bottom = 1.0f;
                    break;

                // This layout uses a 4 by 4 grid. Tile 0 is the top-left 3 by 3 block (0..0.75
                // both ways), tiles 1 to 3 fill the right column of the top three rows, and tiles
                // 4 to 7 fill the bottom row. 3/4.0f divides an int by a float literal, giving
                // 0.75 rather than the integer 0.
                case "1+7":
                    config.NbTiles = 8;
                    config.Tiles[0].Left = 0;
                    config.Tiles[0].Right = 3/4.0f;
                    config.Tiles[0].Top = 0;
                    config.Tiles[0].Bottom = 3/4.0f;

                    config.Tiles[1].Left = 3/4.0f;
                    config.Tiles[1].Right = 1.0f;
                    config.Tiles[1].Top = 0;
                    config.Tiles[1].Bottom = 1/4.0f;

                    config.Tiles[2].Left = 3/4.0f;
                    config.Tiles[2].Right = 1.0f;
                    config.Tiles[2].Top = 1/4.0f;
                    config.Tiles[2].Bottom = 2/4.0f;
                    
                    config.Tiles[3].Left = 3/4.0f;
                    config.Tiles[3].Right = 1.0f;
                    config.Tiles[3].Top = 2/4.0f;
                    config.Tiles[3].Bottom = 3/4.0f;

                    config.Tiles[4].Left = 0;
                    config.Tiles[4].Right = 1/4.0f;
                    config.Tiles[4].Top = 3/4.0f;
                    config.Tiles[4].Bottom = 1.0f;

                    config.Tiles[5].Left = 1/4.0f;
                    config.Tiles[5].Right = 2/4.0f;
                    config.Tiles[5].Top = 3/4.0f;
                    config.Tiles[5].Bottom = 1.0f;

                    config.Tiles[6].Left = 2/4.0f;
                    config.Tiles[6].Right = 3/4.0f;
                    config.Tiles[6].Top = 3/4.0f;
                    config.Tiles[6].Bottom = 1.0f;

                    config.Tiles[7].Left = 3/4.0f;
                    config.Tiles[7].Right = 1.0f;
                    config.Tiles[7].Top = 3/4.0f;
                    config.Tiles[7].Bottom = 1.0f;
                    break;

                // The mirror of 1+7: tile 0 is the top-right 3 by 3 block (0.25..1 across, 0..0.75
                // down). Tiles 1 to 4 fill the left column in all four rows, and tiles 5 to 7 take
                // the rest of the bottom row.
                case "7+1":
                    config.NbTiles = 8;
                    config.Tiles[0].Left = 1/4.0f;
                    config.Tiles[0].Right = 1.0f;
                    config.Tiles[0].Top = 0;
                    config.Tiles[0].Bottom = 3/4.0f;

                    config.Tiles[1].Left = 0;
                    config.Tiles[1].Right = 1/4.0f;
                    config.Tiles[1].Top = 0;
                    config.Tiles[1].Bottom = 1/4.0f;

                    config.Tiles[2].Left = 0;
                    config.Tiles[2].Right = 1/4.0f;
                    config.Tiles[2].Top = 1/4.0f;
                    config.Tiles[2].Bottom = 2/4.0f;

                    config.Tiles[3].Left = 0;
                    config.Tiles[3].Right = 1/4.0f;
                    config.Tiles[3].Top = 2/4.0f;
                    config.Tiles[3].Bottom = 3/4.0f;

                    config.Tiles[4].Left = 0;
                    config.Tiles[4].Right = 1/4.0f;
                    config.Tiles[4].Top = 3/4.0f;
                    config.Tiles[4].Bottom = 1.0f;

                    config.Tiles[5].Left = 1/4.0f;
                    config.Tiles[5].Right = 2/4.0f;
                    config.Tiles[5].Top = 3/4.0f;
                    config.Tiles[5].Bottom = 1.0f;

                    config.Tiles[6].Left = 2/4.0f;
                    config.Tiles[6].Right = 3/4.0f;
                    config.Tiles[6].Top = 3/4.0f;
                    config.Tiles[6].Bottom = 1.0f;

                    config.Tiles[7].Left = 3/4.0f;
                    config.Tiles[7].Right = 1.0f;
                    config.Tiles[7].Top = 3/4.0f;
                    config.Tiles[7].Bottom = 1.0f;
                    break;

                // "custom" shares the default label, so it throws too; custom strings are handled
                // only by FromCustomLayout. Matching is exact and case sensitive, so a null
                // layout, "2X2" or a name with spaces is rejected the same way.
                case "custom":
                default:
                    throw new ArgumentOutOfRangeException($"Unsupported DisplayView layout '{layout}'.");
            }

            // Returns the struct by value. The returned copy holds the same Tiles array reference,
            // so editing a tile through one copy changes it for every copy.
            return config;
        }

        /// <summary>
        /// Constructs a layout from a custom string (i.e. "milestone: x1 y1 x2 y2, x3 y3 x4 y4").
        /// Example 1: milestone: 0 0 1000 1000, 0 0 500 500, 250 500 500 750
        /// Example 2: altetix; 0 0 1000 1000, 0 0 500 500, 250 500 500 750
        /// </summary>
        /// <param name="customLayout">The customLayout layout string.</param>
        /// <param name="tileBorders">The number of borders (pixels) around tiles.</param>
        /// <param name="stretchTileContent">Stretch video to fit tile?</param>
        /// <returns></returns>
        public static ViewLayoutConfiguration FromCustomLayout(string customLayout, int tileBorders = 0, bool stretchTileContent = false)
        {
            // Setup is the same as in FromLayout: a new 16-entry Tiles array, zeroed edges, and
            // the border and stretch settings copied in. This all happens before the format is
            // known, so every parser receives a ready array and fills only its leading entries.
            var config = new ViewLayoutConfiguration();
            config.Tiles = new ViewLayoutTile[MAX_VIEW_TILES];
            config.TileBorder = tileBorders;
            config.StretchToFit = stretchTileContent;

            // Default to zero size tiles
            for (int i = 0; i < MAX_VIEW_TILES; i++)
            {
                // Each entry starts as an empty rectangle, so a parser that writes only the first
                // NbTiles entries leaves the rest at zero.
                config.Tiles[i].Left = 0;
                config.Tiles[i].Right = 0;
                config.Tiles[i].Top = 0;
                config.Tiles[i].Bottom = 0;
            }

            // Splitting on both ',' and ':' isolates the prefix whether it is followed by ':'
            // (milestone) or ',' (alritra). An empty string yields a single empty part and takes
            // the "" case. A null string throws NullReferenceException here.
            string[] parts = customLayout.Split(",:".ToCharArray());
            // The prefix match is exact and case sensitive on the text before the first separator,
            // so "Milestone:..." or " milestone:..." with a leading space falls to default. Each
            // parser splits the full string again itself; parts only chooses the branch.
            switch (parts[0])
            {
                // For "alritra,4:1,1,2" the split gives "alritra", "4", "1", "1", "2", so parts[0]
                // selects this branch. The parser then needs the ',' after the prefix to find its
                // column count.
                case "alritra":
                    config = ParseAlriTraLayout(customLayout, config);
                    break;

                // Each parser takes config by value and returns the updated copy, so this
                // assignment is what carries NbTiles back. Tile edges written through the shared
                // Tiles array reach this config either way.
                case "milestone":
                    config = ParseMilestoneLayout(customLayout, config);
                    break;

                case "altetix":
                    config = ParseAltetixLayout(customLayout, config);
                    break;

                // The returned copy is not assigned. The local config already has NbTiles 0 from
                // construction, so an empty string still yields a layout with no tiles.
                case "":
                    ParseEmptyLayout(config);
                    break;

                // Any other prefix, such as "grid" in "grid:1,2", throws
                // ArgumentOutOfRangeException. Format errors after a recognised prefix come
                // instead from the parsers as Exception, FormatException or
                // IndexOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException($"Unsupported DisplayView custom layout '{parts[0]}'.");
            }

            // NbTiles here is at most 16, however many areas or sizes the string lists.
            return config;
        }

        /// <summary>
        /// Gets the number of tiles in a layout (if know).
        /// </summary>
        /// <param name="layout">The layout string.</param>
        /// <returns>The number of tiles in the layout.</returns>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static int GetLayoutTileCount(string layout)
        {
            // Returns, for each name, the same count that the matching FromLayout case stores in
            // NbTiles, without building rectangles. For example, "3+4" gives 7 and "4x4" gives
            // MAX_VIEW_TILES (16). A named layout added to FromLayout also needs a case here with
            // the same count, or this method throws for a name FromLayout accepts.
            int ntiles = 0;
            switch (layout)
            {
                // The empty string counts as zero tiles, as in FromLayout.
                case "":  
                    ntiles = 0;
                    break;
                case "1x1":
                    ntiles = 1;
                    break;

                case "2x2":
                    ntiles = 4;
                    break;

                case "3x3":
                    ntiles = 9;
                    break;

                case "4x4":
                    ntiles = MAX_VIEW_TILES;
                    break;

                case "1x2":
                    ntiles = 2;
                    break;

                case "2x1":
                    ntiles = 2;
                    break;

                case "1x3":
                    ntiles = 3;
                    break;

                case "2x3":
                    ntiles = 6;
                    break;

                case "3x1":
                    ntiles = 3;
                    break;

                case "3x2":
                    ntiles = 6;
                    break;

                case "3x4":
                    ntiles = 12;
                    break;

                case "4x3":
                    ntiles = 12;
                    break;

                case "1v2":
                    ntiles = 3;
                    break;

                case "1v3":
                    ntiles = 4;
                    break;

                case "2v3":
                    ntiles = 5;
                    break;

                case "2v1":
                    ntiles = 3;
                    break;

                case "3v2":
                    ntiles = 5;
                    break;

                case "1+2":
                    ntiles = 3;
                    break;

                case "1+3":
                    ntiles = 4;
                    break;

                case "2+3":
                    ntiles = 5;
                    break;

                case "2+1":
                    ntiles = 3;
                    break;

                case "3+2":
                    ntiles = 5;
                    break;

                case "3+4":
                    ntiles = 7;
                    break;

                case "1+5":
                    ntiles = 6;
                    break;

                case "5+1":
                    ntiles = 6;
                    break;

                case "2+5":
                    ntiles = 7;
                    break;

                case "5+2":
                    ntiles = 7;
                    break;

                case "1+7":
                    ntiles = 8;
                    break;

                case "7+1":
                    ntiles = 8;
                    break;

                // There is no "custom" label here, but "custom", null and any unlisted or
                // differently cased name all throw through this default.
                default:
                    throw new ArgumentOutOfRangeException($"Unsupported DisplayView layout '{layout}'.");
            }

            return ntiles;
        }

        /// <summary>
        /// Gets the number of tiles for custom layouts (if it can be determined).
        /// </summary>
        /// <param name="customLayout">The customLayout layout string.</param>
        /// <returns>The number of tiles in the layout.</returns>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if layout is not supported.</exception>
        public static int GetCustomLayoutTileCount(string customLayout)
        {
            // Picks the counter using the same prefix split as FromCustomLayout, but there is no
            // "" case. An empty string reaches default and throws ArgumentOutOfRangeException,
            // whereas FromCustomLayout returns a zero-tile layout for it. The counters return the
            // raw number of entries, not capped at 16.
            int ntiles = 0;
            string[] parts = customLayout.Split(",:".ToCharArray());
            switch (parts[0])
            {
                case "alritra":
                   // Counts the size entries after ':' only. The column count and the sizes
                   // themselves are not parsed, so a string counted here can still fail in
                   // ParseAlriTraLayout.
                   ntiles = GetAlriTraLayoutTileCount(customLayout);
                    break;

                case "milestone":
                    ntiles = GetMilestoneLayoutTileCount(customLayout);
                    break;

                case "altetix":
                    ntiles = GetAltetixLayoutTileCount(customLayout);
                    break;

                default:
                    throw new ArgumentOutOfRangeException($"Unsupported DisplayView custom layout '{parts[0]}'.");
            }

            return ntiles;
        }

        /// <summary>
        /// Parses the alritra layout.
        ///
        /// The layout string is split on ':' into exactly two parts; the second entry of the
        /// comma separated first part gives the number of columns, and the comma separated
        /// second part gives the size of each tile.
        /// The tiles are then arranged in a matrix of 48 x numMaxViewColumns.
        /// </summary>
        /// <param name="customLayout">The customLayout layout string.</param>
        /// <param name="config">The current layout configuration to update</param>
        private static ViewLayoutConfiguration ParseAlriTraLayout(string customLayout, ViewLayoutConfiguration config)
        {
            // Empty entries are dropped, so "alritra::1,1" still yields two parts, while any
            // extra ':' makes more than two and is rejected.
            string[] arrayWithTileSettings = customLayout.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Exactly two parts are needed: "alritra,4" before the ':' and the comma-separated
            // square sizes after it. Any other count throws a plain Exception carrying the whole
            // string.
            if (arrayWithTileSettings.Length != 2)
            {
                throw new Exception("Invalid custom layout format: " + customLayout);
            }

            // For "alritra,4:1,1,2" this gives "alritra" and "4". Fields after the second are
            // ignored.
            string[] arrayTileData     = arrayWithTileSettings[0].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Each entry is the side length, in grid cells, of a square tile. "1,1,2" gives three
            // tiles, the last twice as wide and tall as the others. Empty entries such as those
            // from ",," are dropped and add no tile.
            string[] arrayColumns      = (arrayWithTileSettings.Length == 2) ? arrayWithTileSettings[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries) : new string[0];
            // Stays 0 until the first arrangement pass writes the number of occupied rows into it.
            int numMaxViewRows         = 0;
            // The second comma-separated field of the part before ':' is the column count, as in
            // "alritra,4:...". Convert.ToInt32 throws FormatException on non-numeric text, and a
            // missing field throws IndexOutOfRangeException.
            int numMaxViewColumns      = System.Convert.ToInt32(arrayTileData[1]);
            // One tile per size entry, before capping.
            int numViewTiles           = arrayColumns.Length;

            numViewTiles = System.Math.Max(0, numViewTiles);
            // Caps NbTiles at 16. With 20 sizes, all 20 are still placed in the grid and can raise
            // the row count, but only the first 16 get rectangles.
            numViewTiles = System.Math.Min(MAX_VIEW_TILES, numViewTiles);
            config.NbTiles = numViewTiles;
            // The first pass places every tile only to measure how many of the 48 rows end up
            // occupied, and stores that in numMaxViewRows. With showTiles false no Tiles entry is
            // written, because the row count that serves as the vertical divisor is not yet known.
            ArrangeAlriTraCustomLayout(arrayColumns, numMaxViewColumns, ref numMaxViewRows, false, config);
            // The second pass repeats the same deterministic placement, so each tile lands on the
            // same cells, and now divides by the measured row count. Running it first, with
            // numMaxViewRows still 0, would divide by zero and give NaN or infinite Top and Bottom
            // values.
            ArrangeAlriTraCustomLayout(arrayColumns, numMaxViewColumns, ref numMaxViewRows, true, config);

            // Only NbTiles changed on this copy; the tile edges went straight into the shared
            // Tiles array during the second pass.
            return config;
        }

        /// <summary>
        /// arange the original ordered layoutTiles into a AlriTra layout.
        /// layoutTiles = {1, 1, 1, 1, 1, 2}
        ///
        /// go through layoutTiles initial, and search a place for tiles of size
        ///   layoutTiles[i] = 1 .. look into a maxColumns x 48 matrix for a empty row / column entry.
        ///   place at matrix row x and column y a "x".
        ///
        /// layout should look like ...
        ///
        ///     x   1  1  1  1  1  2 
        ///     x xxx  x  x  x  x  x 
        ///     x   x  x  x  x  x  x 
        ///     x   x xxx x  x  x  x 
        /// 
        /// sets maxRows to the actual number of occupied rows
        /// and sets the tile information if showTiles is set.
        /// </summary>
        /// <param name="layoutTiles">The tile layout string to parse.</param>
        /// <param name="maxColumns">the maximum number of columns the layout will use.</param>
        /// <param name="maxRows">mixmum number of rows of tiles</param>
        /// <param name="showTiles">control if we really want to show / draw the tiles.</param>
        /// <param name="config">destination for the parsing result</param>
        private static void ArrangeAlriTraCustomLayout( string[] layoutTiles, 
                                                         int maxColumns, 
                                                         ref int maxRows, 
                                                         bool showTiles, 
                                                         ViewLayoutConfiguration config )
        { 
            // Packs square tiles first-fit into a grid of c_AlriTraMaxRows (48) rows by maxColumns
            // columns. Each size goes to the first free block found scanning rows top to bottom
            // and, within a row, columns left to right. config arrives by value, but its Tiles
            // array is shared with the caller, so edges written here update the caller's layout;
            // NbTiles is not touched. A negative maxColumns makes this allocation throw.
            bool[,] layoutReal    = new bool[c_AlriTraMaxRows,maxColumns];
            // Counts every size processed, including those past 16, and selects which Tiles entry
            // gets filled.
            int     tileIndex     = 0;

            // squeze the tiles layout into the real layout
            // establish an empty layout that we sequentiall expand
            // when we want to place new tiles.
            for (int i = 0; i < c_AlriTraMaxRows; ++i)
            { 
                for (int j = 0; j  < maxColumns; ++j)
                { 
                    // False means free and true means covered by an already placed tile.
                    layoutReal[i,j] = false;
                }
            }
            
            // loop over the layoutCustom and ...
            foreach (string strAlriTraTileSize in layoutTiles)
            { 
                // placing the tile in the first available place
                // starting from the top left corner.
                int tileSize   = System.Convert.ToInt32(strAlriTraTileSize);
                // Convert.ToInt32 throws FormatException for a non-numeric size; spaces around the
                // number are accepted. row and col are declared outside the loops so that after
                // the breaks below they still hold where the search stopped, which becomes the
                // tile's top-left cell.
                int row        = 0;
                int col        = 0;
                // Stays false if no free block of this size exists anywhere. In that case row ends
                // at 48, and the marking loop below indexes past the grid and throws
                // IndexOutOfRangeException for any size of 1 or more. A size larger than
                // maxColumns, as in "alritra,2:3", always ends this way.
                bool foundSlot = false;
                
                // loop over rows
                for (row = 0; row < c_AlriTraMaxRows; row++)
                { 
                    // loop over columns
                    for (col = 0; col < maxColumns; col++)
                    { 
                        // check if the given tile would fit into the available areas first ..
                        if (col + tileSize <= maxColumns &&
                            row + tileSize <= c_AlriTraMaxRows)
                        {   
                            // and check if we have enough free space to place the current tiles.
                            bool spaceIsFree = false;
                            
                            // check slots free in the current rows starting from col 
                            for (int methodcol = 0; methodcol < tileSize; ++methodcol)
                            { 
                                // spaceIsFree ORs the occupied flags, so it turns true if any cell
                                // of the tileSize by tileSize block starting at (row, col) is
                                // already taken. The block is usable only when it stays false.
                                for (int methodrow = 0; methodrow < tileSize; ++methodrow)
                                    spaceIsFree |= layoutReal[row + methodrow, col + methodcol];
                            }

                            // A size of 0 passes at (0, 0) with no cells checked, so it is placed
                            // there without occupying any cell.
                            if (spaceIsFree == false)
                            { 
                                // we found a space where to place our current tile ...
                                foundSlot = true;
                                // Leaves col at the found column. The outer break below then stops
                                // the row loop before its increment, so row is kept too.
                                break; // breaks out the col loop
                            }
                        }
                    }

                    // check if we found a slot on the current row.
                    if (foundSlot)
                    { 
                        // Without this break the row loop would move on to later rows and
                        // overwrite col with a different slot.
                        break; // breaks out the row loop
                    }
                }

                // row and col are the start indices for our tileSize
                // we reserve the actual outout matix positions for out tile.
                // eg. when tileSize = 2;
                // |y|y|y|y|y|y| using  = 0,0, then
                // |.|.|y|y|y|y| using (max)mum = 4,2 and so on
                // |x|x|.|.|y|y| till 
                // |x|x|.|.|.|.| maximum = 5,5
                for (int fromRow = 0; fromRow < tileSize; ++fromRow)
                { 
                    for (int fromCol = 0; fromCol < tileSize; ++fromCol)
                    { 
                        // Marks the tile's cells as occupied in both passes, because later tiles
                        // in the same pass must avoid them. With "alritra,3:2,1,1", the 2 takes
                        // rows 0-1 and columns 0-1, the first 1 lands at row 0, column 2, and the
                        // second at row 1, column 2, so maxRows becomes 2.
                        layoutReal[row + fromRow, col + fromCol] = true;
                    }
                }

                // fill the according tile information.
                if (showTiles && tileIndex < MAX_VIEW_TILES)
                { 
                    // Fractions of the occupied area, not of the full 48-row grid. With
                    // "alritra,4:1,1,2", the 2-size tile sits at col 2, row 0, and maxRows is 2,
                    // so it gets Left 0.5, Right 1.0, Top 0, Bottom 1.0. The two 1-size tiles each
                    // get Top 0 and Bottom 0.5.
                    config.Tiles[tileIndex].Left = (double)(col) / maxColumns;
                    // Horizontal fractions divide by maxColumns, counting every declared column
                    // even if some stay empty. "alritra,4:1" yields one tile spanning 0..0.25
                    // across but 0..1 down, because only one row is used.
                    config.Tiles[tileIndex].Right = (double)(col + tileSize) / maxColumns;
                    config.Tiles[tileIndex].Top = (double)(row) / maxRows;
                    config.Tiles[tileIndex].Bottom = (double)(row + tileSize) / maxRows;
                }

                // Advances even when the tile was not written, so Tiles indices follow the order
                // of sizes in the string.
                ++tileIndex;
            }

            // new we calculate the actually used rows for the tile layout.
            // by finding the last used row in our layoutReal
            // the variable maxRows will then hold the actual used rows up to c_AlriTraMaxRows.
            for (int i = 0; i < c_AlriTraMaxRows; ++i)
            { 
                for (int j = 0; j < maxColumns; ++j)
                { 
                    if (layoutReal[i,j])
                    { 
                        // Overwritten for each occupied cell, so it ends as one more than the
                        // index of the lowest occupied row. If no cell is occupied, it keeps the
                        // value passed in.
                        maxRows = i + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the alritra tile layout count.
        /// </summary>
        /// <param name="customLayout">The custom layout</param>
        /// <returns></returns>
        /// <exception cref="Exception">Unrecognized alritra layout format</exception>
        private static int GetAlriTraLayoutTileCount(string customLayout)
        { 
            // Uses the same ':' split and two-part rule as ParseAlriTraLayout, so the same strings
            // throw the same plain Exception here.
            string[] arrayWithTileSettings = customLayout.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (arrayWithTileSettings.Length != 2)
            {
                throw new Exception("Invalid custom layout format: " + customLayout);
            }
            // Counts the size entries after ':' with empty ones dropped and no cap at 16;
            // "alritra,4:1,1,2" gives 3 and "alritra,4:1,,1" gives 2.
            return (arrayWithTileSettings[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Length);
        }

        /// <summary>
        /// Parses the specified custom layout for the view (milestone: x1 y1 x2 y2, x3 y3 x4 y4)
        /// </summary>
        /// <param name="customLayout">The custom layout string.</param>
        /// <param name="config">The current configuration to update.</param>
        /// <exception cref="System.FormatException"></exception>
        private static ViewLayoutConfiguration ParseMilestoneLayout(string customLayout, ViewLayoutConfiguration config)
        {
            // Split 'milestone' from the remaining numbers
            string[] parts = customLayout.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Needs exactly one non-empty piece on each side of a single ':'. "milestone" alone,
            // or a string with a second ':', throws a plain Exception carrying the full string.
            if (parts.Length != 2)
            {
                throw new Exception("Invalid custom layout format: " + customLayout);
            }

            // Each comma-separated area becomes one tile; the summary's first example, "milestone:
            // 0 0 1000 1000, 0 0 500 500, 250 500 500 750", yields three areas.
            string[] areaInformation = (parts.Length == 2) ? parts[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries) : new string[0];
            int numViewTiles = areaInformation.Length;

            numViewTiles = System.Math.Max(0, numViewTiles);
            // With more than 16 areas only the first 16 become tiles; the loop never reaches the
            // rest, so their contents are not checked.
            numViewTiles = System.Math.Min(MAX_VIEW_TILES, numViewTiles);
            config.NbTiles = numViewTiles;
            for (int i = 0; i < numViewTiles; i++)
            {
                // Splitting on spaces with empty entries dropped tolerates the space after ':' and
                // after each ','. An area with fewer than four numbers throws
                // IndexOutOfRangeException at the missing index, and numbers past the fourth are
                // ignored.
                string[] numbers = areaInformation[i].Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                // Convert.ToInt32 throws FormatException for text that is not an integer, so a
                // value such as 0.5 is rejected and coordinates must be whole thousandths.
                int x1 = Convert.ToInt32(numbers[0]);
                int y1 = Convert.ToInt32(numbers[1]);
                int x2 = Convert.ToInt32(numbers[2]);
                int y2 = Convert.ToInt32(numbers[3]);

                // Coordinates are thousandths of the view, given as x1 y1 x2 y2 and stored as
                // Left, Top, Right, Bottom. The area "250 500 500 750" becomes Left 0.25, Top 0.5,
                // Right 0.5, Bottom 0.75. Values are neither clamped nor ordered, so 1200 gives
                // 1.2, and an x2 below x1 gives Right less than Left.
                config.Tiles[i].Left = (x1 / 1000.0);
                config.Tiles[i].Top = (y1 / 1000.0);
                config.Tiles[i].Right = (x2 / 1000.0);
                config.Tiles[i].Bottom = (y2 / 1000.0);
            }

            // The returned copy carries NbTiles; the edges are already in the shared Tiles array.
            return config;
        }

        /// <summary>
        /// Gets the layout tile count for Milestone layout.
        /// </summary>
        /// <param name="customLayout">The custom layout</param>
        /// <returns></returns>
        /// <exception cref="Exception">Unrecognized Milestone layout format</exception>
        private static int GetMilestoneLayoutTileCount(string customLayout)
        {
            // Split 'milestone' from the remaining numbers
            string[] parts = customLayout.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Applies the same two-part ':' rule and plain Exception as ParseMilestoneLayout.
            if (parts.Length != 2)
            {
                throw new Exception("Invalid custom layout format: " + customLayout);
            }
            // Counts areas without parsing their numbers and without the 16 cap; twenty areas give
            // 20 here, while the parser keeps 16.
            return (parts[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Length);
        }

        /// <summary>
        /// Gets the custom layout configuration for ioDirector
        /// </summary>
        /// <param name="customLayout">The custom layout string.</param>
        /// <param name="config">The current configuration to populate</param>
        /// <exception cref="System.FormatException"></exception>
        private static ViewLayoutConfiguration ParseAltetixLayout(string customLayout, ViewLayoutConfiguration config)
        {
            // Exactly one ':' must separate the prefix from the areas, as in ParseMilestoneLayout;
            // otherwise a plain Exception with the full string is thrown.
            string[] parts = customLayout.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2)
            {
                throw new Exception("Invalid custom layout format: " + customLayout);
            }

            string[] areaInformation = (parts.Length == 2) ? parts[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries) : new string[0];
            int numViewTiles = areaInformation.Length;

            numViewTiles = Math.Max(0, numViewTiles);
            numViewTiles = Math.Min(MAX_VIEW_TILES, numViewTiles);
            // Capped at 16 as in the milestone parser; the loop below skips areas past the
            // sixteenth.
            config.NbTiles = numViewTiles;
            for (int i = 0; i < numViewTiles; i++)
            {
                // Each area needs at least four space-separated integers. Three give
                // IndexOutOfRangeException, and any extras are ignored.
                string[] numbers = areaInformation[i].Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                int x1 = Convert.ToInt32(numbers[0]);
                int y1 = Convert.ToInt32(numbers[1]);
                int x2 = Convert.ToInt32(numbers[2]);
                int y2 = Convert.ToInt32(numbers[3]);

                // Same thousandths scale and x1 y1 x2 y2 order as the milestone format. The
                // altetix format is parsed identically apart from its prefix.
                config.Tiles[i].Left = (x1 / 1000.0);
                config.Tiles[i].Top = (y1 / 1000.0);
                config.Tiles[i].Right = (x2 / 1000.0);
                config.Tiles[i].Bottom = (y2 / 1000.0);
            }

            return config;
        }

        /// <summary>
        /// Gets the empty custom layout configuration.
        /// </summary>
        /// <param name="config">The current configuration to update.</param>
        private static ViewLayoutConfiguration ParseEmptyLayout(ViewLayoutConfiguration config)
        {
            // Sets NbTiles only on its own copy of config, so the change is seen only by a caller
            // that keeps the returned value. The Tiles array is left as the caller set it.
            config.NbTiles = 0;
            return config;
        }

        /// <summary>
        /// Gets the layout tile count for alteTix layout.
        /// </summary>
        /// <param name="customLayout">The custom layout</param>
        /// <returns></returns>
        /// <exception cref="Exception">Unrecognized layout format</exception>
        private static int GetAltetixLayoutTileCount(string customLayout)
        {
            // Applies the same split and two-part check as ParseAltetixLayout, so a string that
            // passes here also gets past the ':' check in the parser.
            string[] parts = customLayout.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2)
            {
                throw new Exception("Invalid custom layout format: " + customLayout);
            }
            // Uncapped count of comma-separated areas, matching how ParseAltetixLayout splits
            // them.
            return (parts[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Length);
        }

    }
}
