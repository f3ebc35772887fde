/*
 * Shows a text string as a display item, converting it to character indices whenever the text
 * actually changes and optionally padding it to a fixed width first.
 */
namespace Ion.Services.Core.Oled
{
    public class DisplayTextItem : DisplayItem
    {
        private string m_Msg;

        private readonly bool m_AutoPadMsg;
        private readonly int m_AutoPadMsgLength;
        private readonly AutoPadStyle m_AutoPadStyle;

        public DisplayTextItem(bool autoPadMsg = false,
            AutoPadStyle autoPadStyle = AutoPadStyle.PaddingSpacesRight,
            int autoPadMsgLength = 16,
            string initialMessage = "")
        {
            m_AutoPadMsg = autoPadMsg;
            m_AutoPadMsgLength = autoPadMsgLength;
            m_AutoPadStyle = autoPadStyle;
            this.Msg = initialMessage;
        }

        /// <summary>
        /// Stores the message as given, without padding, since the padding fields keep their false
        /// and zero values here.
        /// </summary>
        public DisplayTextItem(string msg)
        {
            m_Msg = msg;
            UpdateData();
        }

        private void UpdateData()
        {
            this.Data = DisplayItem.GetStrData(this.Msg);
        }

        public string Msg
        {
            set
            {
                string newVal = value;
                // Padding widens but never truncates: with the default length 16, "Hi" becomes
                // "Hi" followed by 14 spaces on the right, or 14 spaces then "Hi" on the left; a
                // 20-character text stays 20.
                if(m_AutoPadMsg)
                {
                    switch(m_AutoPadStyle)
                    {
                        case AutoPadStyle.PaddingSpacesRight: newVal = newVal.PadRight(m_AutoPadMsgLength, ' '); break;
                        case AutoPadStyle.PaddingSpacesLeft: newVal = newVal.PadLeft(m_AutoPadMsgLength, ' '); break;
                    }
                }
                if (newVal != m_Msg)
                {
                    m_Msg = newVal;
                    UpdateData();
                }
            }
            get
            {
                return m_Msg;
            }
        }
    }
}
