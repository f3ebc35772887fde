/*
 * Declares a sealed configuration type tied by attribute to DeviceConfiguration.xml and
 * configuration.xsd. Its constructor passes the create info to the base Configuration. Then, only
 * when the root node has child elements, it fills in each known device setting that reads as null:
 * nine string keys get an empty string and Secured gets false. Each default is written in its own
 * transaction scope, and settings that already have a value keep it.
 */
using System;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Devices.Data
{
	/// <summary>
    /// Base class for a Device Configuration element
	/// </summary>
	[XmlDataProvider("DeviceConfiguration.xml",
		"configuration.xsd")]
	public sealed class DeviceConfiguration : Configuration
	{
		#region constructors
		/// <summary>
		/// The defaults are applied after the base constructor has run, so the indexer reads
		/// whatever the base built from info.
		/// </summary>
		public DeviceConfiguration(ConfigurationCreateInfo info)
			: base(info)
		{
			// An element with no child elements gets no defaults at all.
			if (info.RootNode.HasElements)
			{
				try
				{
					// A key that already holds any value, even an empty string, is kept; only a
					// null read leads to a default being written.
					if (null == this["Model"])
					{
						// Required joins the caller's ambient transaction if there is one,
						// otherwise it starts a new one; every key below uses the same pattern.
						using (System.Transactions.TransactionScope transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
						{
							this["Model"] = String.Empty;
							// Complete marks the scope to commit when it is disposed; without it
							// the write is rolled back when the using block ends.
							transaction.Complete();
						}
					}

					if (null == this["SerialNumber"])
					{
						using (System.Transactions.TransactionScope transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
						{
							this["SerialNumber"] = String.Empty;
							transaction.Complete();
						}
					}

					if (null == this["Url"])
					{
						using (System.Transactions.TransactionScope transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
						{
							this["Url"] = String.Empty;
							transaction.Complete();
						}
					}

					if (null == this["ProtocolVersion"])
					{
						using (System.Transactions.TransactionScope transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
						{
							this["ProtocolVersion"] = String.Empty;
							transaction.Complete();
						}
					}

					if (null == this["StreamingUri"])
					{
						using (System.Transactions.TransactionScope transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
						{
							this["StreamingUri"] = String.Empty;
							transaction.Complete();
						}
					}

					if (null == this["PrimaryH264Profile"])
					{
						using (System.Transactions.TransactionScope transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
						{
							this["PrimaryH264Profile"] = String.Empty;
							transaction.Complete();
						}
					}

					if (null == this["SecondaryH264Profile"])
					{
						using (System.Transactions.TransactionScope transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
						{
							this["SecondaryH264Profile"] = String.Empty;
							transaction.Complete();
						}
					}

					if (null == this["PrimaryMJPEGProfile"])
					{
						using (System.Transactions.TransactionScope transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
						{
							this["PrimaryMJPEGProfile"] = String.Empty;
							transaction.Complete();
						}
					}

					if (null == this["MacAddress"])
					{
						using (System.Transactions.TransactionScope transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
						{
							this["MacAddress"] = String.Empty;
							transaction.Complete();
						}
					}

					if (null == this["Secured"])
					{
						using (System.Transactions.TransactionScope transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
						{
							// Secured is the only default that is a boolean instead of an empty
							// string.
							this["Secured"] = false;
							transaction.Complete();
						}
					}

				}
				catch
				{
				}
			}
		}
		#endregion
	}
}
