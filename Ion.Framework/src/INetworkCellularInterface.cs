namespace Ion.Framework
{
	/// <summary>
	/// Cellular network interface.
	/// </summary>
	public interface INetworkCellularInterface : INetworkInterface, INetworkInterfaceVpn
	{
		/// <summary>
		/// Gets the name of the operator.
		/// </summary>
		string Operator { get; }

		/// <summary>
		/// Gets the type cell.
		/// </summary>
		CellType CellType { get; }
	}
}
