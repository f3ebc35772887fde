/*
 * Checks start argument parsing in ConfigurationSettings and feature queries on the ProductManager
 * singleton, including a feature bound to a licence option.
 */
using Ion.Common;
using Ion.Framework.Core;
using Ion.Framework.Interfaces;
using Ion.Integration;
using Xunit;

namespace Ion.Framework.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void StartArgumentsOverrideThePortsAndAreKeptByName()
        {
            ConfigurationSettings settings = new ConfigurationSettings();
            // -1 marks a port that has no override.
            Assert.Equal(-1, settings.OverrideWebServerPort);

            // -http and -id each take the next item as their value, while -dev is a flag with no
            // value.
            settings.ParseGlobalArguments(new[] { "-http", "8080", "-dev", "-id", "X" });

            Assert.Equal(8080, settings.OverrideWebServerPort);
            Assert.Equal("X", settings.GetGlobalArguments("-id"));
            Assert.True(settings.IsDevMode);
            Assert.Equal(-1, settings.OverrideSSLServerPort);
            // An argument that was not given returns null.
            Assert.Null(settings.GetGlobalArguments("-ct"));
        }

        [Fact]
        public void ListedFeatureIsSupportedAndLicensedFeatureStaysClosedWithoutLicence()
        {
            IProductManager products = ProductManager.GetInstance();

            Assert.True(products.IsFeatureSupported("http.server"));
            Assert.False(products.IsFeatureSupported("bodycam"));

            // ip.camera is enabled by the product but bound to a licence option, which this
            // machine has not got.
            Assert.True(products.IsFeatureSupported("ip.camera"));
            // FeatureLicensed gives the licence option id the feature is bound to; an empty option
            // from LicenseManager means that licence is not held.
            string licenceId = products.FeatureLicensed("ip.camera");
            Assert.False(string.IsNullOrEmpty(licenceId));
            Assert.True(string.IsNullOrEmpty(LicenseManager.GetInstance().GetLicenseOption(licenceId)));
        }
    }
}
