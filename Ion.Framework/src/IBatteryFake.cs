namespace Ion.Framework
{
    /// <summary>
    /// Readings such as level, voltage and health come back as strings; only rank and the low and
    /// full flags are typed.
    /// </summary>
    public interface IBatteryFake
    {
        /// <summary>
        /// Gets the rank.
        /// </summary>
        /// <value>The rank.</value>
        BatteryRank BatteryRank { get; }

        /// <summary>
        /// Gets the level.
        /// </summary>
        /// <value>The level.</value>
        string BatteryLevel { get; }

        /// <summary>
        /// Gets the temperature.
        /// </summary>
        /// <value>The temperature.</value>
        string BatteryTemperature { get; }

        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <value>The status.</value>
        string BatteryStatus { get; }

        /// <summary>
        /// Gets the Voltage.
        /// </summary>
        /// <value>The Voltage.</value>
        string BatteryVoltage { get; }

        /// <summary>
        /// Gets the Current.
        /// </summary>
        /// <value>The Current.</value>
        string BatteryCurrent { get; }

        /// <summary>
        /// Gets the health.
        /// </summary>
        /// <value>The health.</value>
        string BatteryHealth { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is low.
        /// </summary>
        /// <value><c>true</c> if this instance is low; otherwise, <c>false</c>.</value>
        bool BatteryIsLow { get; }

        /// <summary>
        /// Full-charge flag, the counterpart of BatteryIsLow.
        /// </summary>
        bool BatteryIsFull { get; }
    }
}
