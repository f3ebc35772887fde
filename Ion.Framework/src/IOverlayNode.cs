using System.Xml;
using System.Security.Cryptography.X509Certificates;

namespace Ion.Framework
{
	/// <summary>
	/// Overlay node.
	/// </summary>
	public interface IOverlayNode
	{
		/// <summary>
		/// Gets the IP addres of the node.
		/// </summary>
		/// <remarks>
		/// These must be thread safe, this means any manipulation of interna structures must ensure
		/// they are protected.
		/// </remarks>
		string Host { get; }

		/// <summary>
		/// Gets port.
		/// </summary>
		int Port { get; }

		/// <summary>
		/// Gets the certificate.
		/// </summary>
		X509Certificate2 Certificate { get; }

		/// <summary>
		/// Gets the MAC address of the node.
		/// </summary>
		string Mac { get; }

		/// <summary>
		/// Gets the unique node identifier.
		/// </summary>
		ulong Id { get; }

		/// <summary>
		/// Serializes the node data to the stream.
		/// </summary>
		/// <param name="writer">Data stream.</param>
		void WriteXml(XmlWriter writer);
	}
}
