/*
 * Fills in defaults for three settings that are still null after the base constructor runs,
 * writing each one in its own required transaction scope that this object must enlist in first.
 */
using System;
using System.Xml.XPath;
using System.Xml.Schema;
using System.ServiceProcess;
using System.Security.Cryptography.X509Certificates;
using System.Transactions;

using Ion;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Applications.Data
{
	[XmlDataProvider("SetupServiceConfiguration.xml", "configuration.xsd")]
	public sealed class SetupServiceConfiguration : Configuration
	{
		public SetupServiceConfiguration( ConfigurationCreateInfo info )
		: base( info )
		{
			// Only a null value counts as missing, so any stored value is kept.
			if ( this[ "KeyboardLayout" ] == null ) {
				using ( var scope = new TransactionScope( TransactionScopeOption.Required ) ) {
					// If enlisting fails, the exception ends construction and the scope is
					// disposed uncompleted, so its transaction rolls back.
					if ( !Enlist( true ) ) {
						throw new Exception( "??" );
					}
					this[ "KeyboardLayout" ] = "0409:00000409";
					// Without Complete, disposing the scope rolls back the write.
					scope.Complete();
				}
			}

			if ( this[ "OSLanguage" ] == null ) {
				using ( var scope = new TransactionScope( TransactionScopeOption.Required ) ) {
					if ( !Enlist( true ) ) {
						throw new Exception( "??" );
					}
					this[ "OSLanguage" ] = "English";
					scope.Complete();
				}
			}

			if ( this[ "EnableFirewall" ] == null ) {
				using ( var scope = new TransactionScope( TransactionScopeOption.Required ) ) {
					if ( !Enlist( true ) ) {
						throw new Exception( "??" );
					}
					// Stored as a boolean, unlike the two string defaults above.
					this[ "EnableFirewall" ] = false;
					scope.Complete();
				}
			}
		}
	}
}
