/*
 * Runs AltetixQrCodeParser on the raw ASCII bytes of a code's text and checks the type and failure
 * reason of the configuration it hands back through its out parameter.
 */
using System;
using System.Text;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Core.PerceptServices.QrCodeHelper;
using Ion.Services.Core.PerceptServices.QrCodeHelper.Interfaces;
using Xunit;

namespace Ion.Services.Core.Tests
{
    /// <summary>
    /// The AlteTix codes a body camera scans: lines "id=value", the id in hexadecimal.
    /// </summary>
    public class AltetixQrCodeParserTests
    {
        private static IQrCodeConfiguration Parse(string content)
        {
            IQrCodeConfiguration config;
            // The return value of ParseQrCode is ignored; only the configuration it fills in is
            // checked.
            new AltetixQrCodeParser(IonLogger.GetInstance(), ServiceManager.GetInstance()).ParseQrCode(Encoding.ASCII.GetBytes(content), out config);
            return config;
        }

        private static string Base64(string text)
        {
            // Values go into the code as Base64 of their UTF-8 bytes.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        [Fact]
        public void AWearerCodeWithLanguageAndWearerIdIsAWearerCode()
        {
            Assert.Equal(QrCodeType.AltetixWearerIdConfig, Parse("03=en\r\n09=" + Base64("Officer 7")).QrCodeType);
        }

        [Fact]
        public void WifiCredentialsWhoseBase64HoldsASlashAreRead()
        {
            // "Sunny?day1" is "U3Vubnk/ZGF5MQ==" in Base64.
            IQrCodeConfiguration config = Parse("04=" + Base64("HomeNet") + "/" + Base64("Sunny?day1"));

            // The slash between network name and password must be taken as the separator even
            // though the password's own Base64 holds one too.
            Assert.Equal(QrCodeType.AltetixNetworkConfig, config.QrCodeType);
            Assert.Equal(QrCodeFailureReason.None, config.FailureReason);
        }
    }
}
