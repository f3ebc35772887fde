/*
 * Chooses which device services to register: none unless the product supports the IP camera
 * feature. Listed touch boards then get the device manager without any license check, and one of
 * them also gets the open platform service. Other boards get the device manager only when
 * licensing allows it. The collected list goes to the base registration in a single call.
 */
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Interfaces;
using Ion.Framework.Service;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ion.Services.Devices
{
	[DisplayName("Device Services Providers")]
	[Description("Publish and register all device services")]
	[ServiceIdentifier("DeviceServicesProviders")]
	[ServiceCategory("02D4E93E-7FE6-4cbd-A2E2-A20D134A2233")]
	[ServiceVersion("1.0")]
	public class ServiceProvider : BaseServiceProvider
	{
        public ServiceProvider()
            : base("DeviceServicesProviders")
        {
        }

		/// <summary>
        /// Registers the device services.
		/// </summary>
		public override void RegisterServices()
		{
            // Stays empty when no branch adds a service, so the final call then registers an empty
            // list.
            var contractsList = new List<IService>();
		    var productManager = ProductManager.GetInstance();

            if (productManager.IsFeatureSupported("ip.camera") == true)
		    {

                var boardType = BoardInfoWrapper.GetBoardType();
                if (boardType != BoardInfoBoardType.HeroTouch &&
                    boardType != BoardInfoBoardType.HeroNetbookTouch &&
                    boardType != BoardInfoBoardType.HeroNetbookBTTouch)
                {
                    // A null result skips the license check and adds the service; otherwise the
                    // license option decides.
                    var value = productManager.FeatureLicensed("ip.camera");

                    if (value != null)
                    {

                        string option = Ion.Integration.LicenseManager.GetInstance().GetLicenseOption(value);
                        if (String.IsNullOrEmpty(option) == false)
                        {
                            // Example: option "0" adds nothing and "2" adds the service; a
                            // non-numeric option makes Convert.ToInt32 throw a FormatException.
                            if (Convert.ToInt32(option) > 0)
                            {
                                contractsList.Add(new DeviceManagerService());

                            }
 						}
                    }
                    else
                    {
                        contractsList.Add(new DeviceManagerService());
                    }
                }
                else
                {
                    contractsList.Add(new DeviceManagerService());
                    // Only this board type registers a second service.
                    if (boardType == BoardInfoBoardType.HeroNetbookBTTouch)
                    {
                        contractsList.Add(new OpenPlatformService());
                    }
                }
		    }

            RegisterServices(contractsList);
		}
	}
}
