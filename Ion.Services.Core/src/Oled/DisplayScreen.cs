/*
 * Composes text for a character display out of items: a DisplayItem holds one byte index per
 * character, taken from a fixed character table, and a DisplayScreen places items at row and
 * column positions and merges them into per-row byte lists. Items and screens refer to each other:
 * Add registers the screen on the item, and when an item's Data changes it tells each registered
 * screen, which updates its rows and, with an OledManager attached, pushes the item's bytes to
 * each of its positions. Attaching or detaching the OledManager notifies items of their active
 * state and rebuilds every row in item order. Each object guards its own collections with its own
 * lock.
 */
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ion.Services.Core.Oled
{
    public abstract class DisplayItem
    {
        /// <summary>
        /// Maps each supported character to its display index: printable ASCII from space to '~'
        /// take 0 to 94 in order, and a set of accented letters and symbols follow from 95 to 142.
        /// </summary>
        private static Dictionary<char, byte> ms_CharData;

        private List<byte> m_Data;
        /// <summary>
        /// Screens showing this item, maintained by DisplayScreen through AddScreen and
        /// removeScreen and guarded by m_DataUpdateLock.
        /// </summary>
        private HashSet<DisplayScreen> m_Screens;

        private object m_DataUpdateLock = new object();

        /// <summary>
        /// Length of the last stored data; it only grows, because shorter new data is padded up to
        /// it.
        /// </summary>
        private int m_DataLen;

        static DisplayItem()
        {
            ms_CharData = new Dictionary<char, byte>
            {
                {' ',0},
                {'!',1},
                {'"',2},
                {'#',3},
                {'$',4},
                {'%',5},
                {'&',6},
                {'\'',7},
                {'(',8},
                {')',9},
                {'*',10},
                {'+',11},
                {',',12},
                {'-',13},
                {'.',14},
                {'/',15},
                {'0',16},
                {'1',17},
                {'2',18},
                {'3',19},
                {'4',20},
                {'5',21},
                {'6',22},
                {'7',23},
                {'8',24},
                {'9',25},
                {':',26},
                {';',27},
                {'<',28},
                {'=',29},
                {'>',30},
                {'?',31},
                {'@',32},
                {'A',33},
                {'B',34},
                {'C',35},
                {'D',36},
                {'E',37},
                {'F',38},
                {'G',39},
                {'H',40},
                {'I',41},
                {'J',42},
                {'K',43},
                {'L',44},
                {'M',45},
                {'N',46},
                {'O',47},
                {'P',48},
                {'Q',49},
                {'R',50},
                {'S',51},
                {'T',52},
                {'U',53},
                {'V',54},
                {'W',55},
                {'X',56},
                {'Y',57},
                {'Z',58},
                {'[',59},
                {'\\',60},
                {']',61},
                {'^',62},
                {'_',63},
                {'`',64},
                {'a',65},
                {'b',66},
                {'c',67},
                {'d',68},
                {'e',69},
                {'f',70},
                {'g',71},
                {'h',72},
                {'i',73},
                {'j',74},
                {'k',75},
                {'l',76},
                {'m',77},
                {'n',78},
                {'o',79},
                {'p',80},
                {'q',81},
                {'r',82},
                {'s',83},
                {'t',84},
                {'u',85},
                {'v',86},
                {'w',87},
                {'x',88},
                {'y',89},
                {'z',90},
                {'{',91},
                {'|',92},
                {'}',93},
                {'~',94},

                {'Ç',95},
                {'ü',96},
                {'é',97},
                {'â',98},
                {'ä',99},
                {'à',100},
                {'å',101},
                {'ç',102},
                {'ê',103},
                {'ë',104},
                {'è',105},
                {'ï',106},
                {'î',107},
                {'ì',108},
                {'Ä',109},
                {'Å',110},
                {'É',111},
                {'æ',112},
                {'Æ',113},
                {'ô',114},
                {'ö',115},
                {'ò',116},
                {'û',117},
                {'ù',118},
                {'ÿ',119},
                {'Ö',120},
                {'Ü',121},
                {'¢',122},
                {'£',123},
                {'¥',124},
                {'₧',125},
                {'ƒ',126},
                {'á',127},
                {'í',128},
                {'ó',129},
                {'ú',130},
                {'ñ',131},
                {'Ñ',132},
                {'ª',133},
                {'º',134},
                {'¿',135},
                {'⌐',136},
                {'¬',137},
                {'½',138},
                {'¼',139},
                {'¡',140},
                {'«',141},
                {'»',142},
            };
        }

        /// <summary>
        /// Unmapped characters, including control characters and anything outside the table, fall
        /// back to the index of '?', which is 31.
        /// </summary>
        public static byte GetCharData(char c)
        {
            if (!ms_CharData.ContainsKey(c))
            {
                return ms_CharData['?']; // default character
            }

            return ms_CharData[c];
        }

        /// <summary>
        /// Turns a string into one index per character, e.g. "A1" gives [33, 17]; null gives an
        /// empty list.
        /// </summary>
        public static List<byte> GetStrData(string str)
        {
            if (str == null)
            {
                return new List<byte>();
            }

            return str.Select(c => GetCharData(c)).ToList();
        }

        public DisplayItem()
        {
            m_Data = new List<byte>();
            m_Screens = new HashSet<DisplayScreen>();
            this.m_DataLen = 0;
        }

        internal List<byte> Data
        {
            set
            {
                // Add some padding, at a minimum, to ensure the item is at least as long as it was before.
                List<byte> dataNew = value.Concat(Enumerable.Repeat(GetCharData(' '), Math.Max(0, m_DataLen - value.Count))).ToList();

                // Padding uses the space index 0: if the previous data was 5 long and the new
                // value is "AB", dataNew is [33, 34, 0, 0, 0], which blanks the old tail on
                // screen. Identical content of the same length is ignored, so screens are redrawn
                // only on a real change.
                bool haveSameShape = dataNew.SequenceEqual(m_Data) && m_DataLen == dataNew.Count;
                if (!haveSameShape)
                {
                    m_Data = dataNew;
                    m_DataLen = dataNew.Count;
                    UpdateScreens();
                }
            }

            get
            {
                return m_Data;
            }
        }

        /// <summary>
        /// Copies the screen set under the lock, then calls each screen without holding it;
        /// DisplayScreen.Add, Remove and Clear take the screen's lock before this one, so taking a
        /// screen's lock while holding this one could deadlock.
        /// </summary>
        internal void UpdateScreens()
        {
            DisplayScreen[] screens;
            lock (m_DataUpdateLock)
            {
                screens = m_Screens.ToArray();
            }
            foreach(DisplayScreen screen in screens)
            {
                screen.updateItem(this);
            }
        }

        internal void AddScreen(DisplayScreen screen)
        {
            lock (m_DataUpdateLock)
            {
                m_Screens.Add(screen);
            }
        }

        internal void removeScreen(DisplayScreen screen)
        {
            lock (m_DataUpdateLock)
            {
                m_Screens.Remove(screen);
            }
        }

        /// <summary>
        /// Called by DisplayScreen with true when an OledManager is attached to a screen holding
        /// this item and false when it is detached; the base does nothing.
        /// </summary>
        internal virtual void UpdateActive(bool isActive)
        {
            // by default, who cares what happens if this item is not active.
        }
    }

    public class DisplayScreen
    {
        private class Position
        {
            public int Row;
            public int Col;

            public Position(int row, int col)
            {
                this.Row = row;
                this.Col = col;
            }
        }

        /// <summary>
        /// Shared blank screen whose Add, Remove and Clear do nothing, so it never holds items;
        /// OledManager treats it as no screen shown.
        /// </summary>
        private class EmptyScreen : DisplayScreen
        {
            public EmptyScreen()
                : base(autoClearOledDuringRefresh: true)
            {
            }
            public override void Add(int row, int col, DisplayItem item)
            {
            }

            public override void Remove(DisplayItem item)
            {
            }

            public override void Clear()
            {
            }
        }

        /// <summary>
        /// When true, Refresh clears the whole display before redrawing rows, so nothing from an
        /// earlier layout remains.
        /// </summary>
        private readonly bool m_AutoClearOledDuringRefresh;
        private OledManager m_OledManager;
        /// <summary>
        /// Composed bytes per row index; rows are created on demand, so only rows that have held an
        /// item exist.
        /// </summary>
        private Dictionary<int, List<byte>> m_Rows;
        private List<DisplayItem> m_Items;
        /// <summary>
        /// Every position an item has on this screen; adding the same item again adds another
        /// position, even an identical one.
        /// </summary>
        private Dictionary<DisplayItem, List<Position>> m_Positions;

        private object m_LockObject = new object();

        private static readonly DisplayScreen ms_Empty = new EmptyScreen();
        public static DisplayScreen Empty { get { return ms_Empty; } }

        public DisplayScreen(bool autoClearOledDuringRefresh = true)
        {
            this.m_Rows = new Dictionary<int, List<byte>>();
            this.m_Items = new List<DisplayItem>();
            this.m_Positions = new Dictionary<DisplayItem, List<Position>>();
            this.m_AutoClearOledDuringRefresh = autoClearOledDuringRefresh;
        }

        /// <summary>
        /// A new item is appended, given its first position and registered so its data changes
        /// reach this screen; an item already present only gains another position. Either way the
        /// item is then drawn at once.
        /// </summary>
        public virtual void Add(int row, int col, DisplayItem item)
        {
            Position pos = new Position(row, col);
            lock (m_LockObject)
            {
                if (!m_Items.Contains(item))
                {
                    m_Items.Add(item);
                    m_Positions.Add(item, new List<Position> { pos });
                    item.AddScreen(this);
                }
                else
                {
                    m_Positions[item].Add(pos);
                }
                updateItem(item);
            }
        }

        /// <summary>
        /// Unregisters the item and drops all its positions, then rebuilds every row so the removed
        /// text disappears; an item not on the screen changes nothing but still triggers the
        /// rebuild.
        /// </summary>
        public virtual void Remove(DisplayItem item)
        {
            lock (m_LockObject)
            {
                item.removeScreen(this);
                m_Items.Remove(item);
                m_Positions.Remove(item);
                Refresh();
            }
        }

        public override string ToString()
        {
            List<byte> row;
            if (!m_Rows.TryGetValue(0, out row))
            {
                return string.Empty;
            }
            return DecodeRow(row);
        }

        /// <summary>
        /// Builds the reverse map by asking GetCharData for every char value and keeping the first
        /// char found for each index. It is seeded with '?' for index 31 because char 0 comes first
        /// and, being unmapped, also yields 31; without the seed 31 would decode to char 0. Bytes
        /// absent from the map decode to '?'.
        /// </summary>
        private static string DecodeRow(List<byte> row)
        {
            byte unknown = DisplayItem.GetCharData('?');
            Dictionary<byte, char> glyphs = new Dictionary<byte, char> { { unknown, '?' } };
            for (int c = char.MinValue; c <= char.MaxValue; c++)
            {
                byte b = DisplayItem.GetCharData((char)c);
                if (!glyphs.ContainsKey(b))
                {
                    glyphs.Add(b, (char)c);
                }
            }
            return new string(row.Select(b => glyphs.ContainsKey(b) ? glyphs[b] : '?').ToArray());
        }

        /// <summary>
        /// Unregisters this screen from every item so they stop notifying it, empties both lists,
        /// then rebuilds the rows, which with autoclear on blanks an attached display.
        /// </summary>
        public virtual void Clear()
        {
            lock (m_LockObject)
            {
                foreach (DisplayItem i in m_Items)
                {
                    i.removeScreen(this);
                }
                m_Items.Clear();
                m_Positions.Clear();
                Refresh();
            }
        }

        /// <summary>
        /// Called by Add and by DisplayItem.UpdateScreens; items not on this screen are ignored.
        /// With a manager attached it sends only the item's bytes at each of its positions, not
        /// whole rows.
        /// </summary>
        internal void updateItem(DisplayItem item)
        {
            lock (m_LockObject)
            {
                if (m_Items.Contains(item))
                {
                    UpdateItemInternal(item);

                    if (m_OledManager != null)
                    {
                        foreach (Position pos in this.m_Positions[item])
                        {
                            m_OledManager.SetdMsg(pos.Row, pos.Col, item.Data.ToArray());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splices the item into each of its rows: keeps the first Col bytes, pads with spaces up
        /// to Col, inserts the data, then keeps whatever lay beyond Col plus the data length. E.g.
        /// row "ABCDEF" with "xy" at column 2 gives "ABxyEF"; row "ABC" with "1" at column 5 gives
        /// "ABC  1". The nested lock is the same reentrant monitor the callers already hold.
        /// </summary>
        private void UpdateItemInternal(DisplayItem item)
        {
            try
            {
                lock (m_LockObject)
                {
                    foreach (Position pos in m_Positions[item])
                    {
                        if (!m_Rows.ContainsKey(pos.Row))
                        {
                            m_Rows.Add(pos.Row, new List<byte>());
                        }
                        
                        List<byte> existing = m_Rows[pos.Row];

                        var firstPart = existing.Take(pos.Col);
                        firstPart = firstPart.Concat(Enumerable.Repeat(DisplayItem.GetCharData(' '), pos.Col - firstPart.Count()));
                        firstPart = firstPart.Concat(item.Data);
                        firstPart = firstPart.Concat(existing.Skip(pos.Col + item.Data.Count));

                        m_Rows[pos.Row] = firstPart.ToList();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Attaching or detaching a manager first tells every item whether it is now active, then
        /// rebuilds and sends all rows; with null, Refresh does nothing.
        /// </summary>
        internal OledManager OledManager
        {
            set
            {
                lock (m_LockObject)
                {
                    this.m_OledManager = value;
                    UpdateActive();

                    Refresh();
                }
            }

            get
            {
                return this.m_OledManager;
            }
        }

        private void UpdateActive()
        {
            lock (m_LockObject)
            {
                foreach (DisplayItem item in m_Items)
                {
                    item.UpdateActive(this.m_OledManager != null);
                }
            }
        }

        /// <summary>
        /// Does nothing without a manager. Rows are rebuilt from empty in item order, so where
        /// items overlap the later one wins: "HELLO" at (0,0) then "xy" at (0,2) gives "HExyO".
        /// Each row is then sent whole from column 0.
        /// </summary>
        private void Refresh()
        {
            if (m_OledManager != null)
            {
                lock (m_LockObject)
                {
                    if (m_AutoClearOledDuringRefresh)
                    {
                        m_OledManager.Clear();
                    }
                    m_Rows.Clear();

                    // The goal here is to correctly upate m_Rows in order of item addition
                    foreach (DisplayItem i in m_Items)
                    {
                        UpdateItemInternal(i);
                    }

                    foreach (KeyValuePair<int, List<byte>> kvp in m_Rows)
                    {
                        m_OledManager.SetdMsg(kvp.Key, 0, kvp.Value.ToArray());
                    }
                }
            }
        }
    }
}
