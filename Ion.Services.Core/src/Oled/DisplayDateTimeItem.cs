/*
 * Shows the current local time on the display, rendered with a format string and shifted by the
 * system GMT offset property. A timer refreshes it every 250 ms while the item is active and stops
 * while it is inactive.
 */
namespace Ion.Services.Core.Oled
{
    using Framework.Core;
    using Framework.Service;
    using System;
    using System.Threading;

    public class DisplayDateTimeItem : DisplayItem, IDisposable
    {
        #region Methods 

        public DisplayDateTimeItem(string format)
        {
            // A Timer built with only a callback has no due time, so nothing fires until
            // UpdateActive starts it; the constructor renders once so Data is never empty.
            m_Timer = new Timer((args) => { UpdateData(); });
            m_Format = format;
            m_GmtOffset = ServiceManager.GetInstance().GetPropertyDescription("system.gmtoffset");
            UpdateData();
        }

        public void Dispose()
        {
            m_Timer.Dispose();
        }

        private void UpdateData()
        {
            Data = GetStrData(DateStr());
        }

        private string DateStr()
        {
            int offset = Convert.ToInt32(m_GmtOffset.Value);
            DateTime time = DateTime.UtcNow;
            // The offset is taken as minutes and subtracted: an offset of 300 turns 12:00 UTC into
            // 07:00.
            time = time.AddMinutes(offset * -1);
            return time.ToString(m_Format);
        }

        internal override void UpdateActive(bool isActive)
        {
            if (isActive)
            {
                m_Timer.Change(0, 250);
            }
            else
            {
                // A due time and period of -1 stop the timer without disposing it, so it can be
                // restarted when the item becomes active again.
                m_Timer.Change(-1, -1);
            }
        }

        #endregion

        #region Properties

        public string Format
        {
            get { return m_Format; }
            set
            {
                m_Format = value;
                // Re-renders at once so a new format shows without waiting for the next tick.
                UpdateData();
            }
        }
        #endregion

        #region Fields

        private Timer m_Timer;
        private string m_Format = string.Empty;
        private PropertyDescription m_GmtOffset;
        #endregion
    }
}
