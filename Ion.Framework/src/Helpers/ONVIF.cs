namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Data item type.
    /// Values are explicit, so reordering the members does not change their numbers.
    /// </summary>
    public enum OnvifItemType
    {
        /// <summary>
        /// Value is an element which may or may not contain child element.
        /// </summary>
        ElementItem = 0,

        /// <summary>
        /// Value is a simple value.
        /// </summary>
        SimpleItem = 1,

        // Names the services pass for a simple (string) value.
        ValueString = SimpleItem,
        Simple = SimpleItem,
        DataItem = SimpleItem,
    }

    public enum OnvifMessageType
    {
        Metadata = 0,
        Eventing = 1
    }

    /// <summary>
    /// Bounds are fractions of the whole view. For example, Left 0.5, Right 1.0, Top 0.0, Bottom
    /// 0.5 covers a quarter of the view.
    /// </summary>
    public struct ViewLayoutTile
    {
        /// <summary>
        /// Rectangle boundary - Left side (in percentage from 0.0 to 1.0)
        /// </summary>
        public double Left;

        /// <summary>
        /// Rectangle boundary - Right side (in percentage from 0.0 to 1.0)
        /// </summary>
        public double Right;

        /// <summary>
        /// Rectangle boundary - Top (in percentage from 0.0 to 1.0)
        /// </summary>
        public double Top;

        /// <summary>
        /// Rectangle boundary - Bottom (in percentage from 0.0 to 1.0)
        /// </summary>
        public double Bottom;
    }
}
