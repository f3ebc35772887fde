/*
 * Requests a recovery challenge from the device and accepts it only if it was signed by the key
 * embedded here. The reply's base64 challenge is checked with RSA over its SHA-256 hash. On
 * success the challenge string is written into the shared context as PublicKey, which
 * PerformRecovery later uses as the device's key-exchange value. Because context is passed by ref,
 * that write lands in RecoveryHelper's own context.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace RenderUselessRecover
{
	public class InitiateRecovery : RecoveryHelperStep
	{
		public override bool RunStep(ref RecoveryStepContext context)
		{
			State = RecoveryHelpStepState.Running;

			try
			{
				var urlServices = new UriBuilder("http", context.DeviceIp.ToString(), context.Port, "services/system.ion")
				{
					Query = "sel=renderuseless&cmd=initiaterecover"
				}.ToString();
				System.Net.WebRequest recoverRequest = System.Net.WebRequest.Create(urlServices);
				((System.Net.HttpWebRequest)recoverRequest).ProtocolVersion = new Version(1, 1);
				recoverRequest.Timeout = 2500;
				var netCred = new System.Net.NetworkCredential(context.Username, context.Password);
				recoverRequest.PreAuthenticate = true;
				recoverRequest.Credentials = netCred.GetCredential(recoverRequest.RequestUri, "Digest");

				using (System.Net.WebResponse response = recoverRequest.GetResponse())
				{
					using (System.IO.Stream dataStream = response.GetResponseStream())
					{
						var doc = XDocument.Load(dataStream);

						// If no "initiaterecover" element exists, parentElement is null and the
						// next line throws, which the catch below turns into a plain Failed with
						// no message.
						var parentElement = doc.Descendants().Where((xElem) => xElem.Name == "initiaterecover").FirstOrDefault();
						if (parentElement.Element("result")?.Value == "success")
						{
							//Check sig
							string challenge = parentElement.Element("challenge").Value;
							string signature = parentElement.Element("signature").Value;

							// The signature covers the decoded challenge bytes, not the base64
							// text.
							byte[] data = System.Convert.FromBase64String(challenge);

							if (ValidateSignature(data, data.Length, signature))
							{
								State = RecoveryHelpStepState.Succeded;
								// The base64 text is stored as received; PerformRecovery decodes
								// it again.
								context.PublicKey = challenge;
							}
							else
							{
								State = RecoveryHelpStepState.Failed;
								Message = ErrorCodes.ERROR_INV_SIG;
							}
						}
						else
						{
							State = RecoveryHelpStepState.Failed;
							Message = ErrorCodes.ERROR_CALL_FAILED;
						}
					}
				}
			}
			catch
			{
				State = RecoveryHelpStepState.Failed;
			}

			return State == RecoveryHelpStepState.Succeded;
		}

		private bool ValidateSignature(byte[] data, int dataSize, string signature)
		{
			var hasher = new System.Security.Cryptography.SHA256CryptoServiceProvider();
			byte[] hashedData = hasher.ComputeHash(data, 0, dataSize);

			byte[] signatureData = System.Convert.FromBase64String(signature);
			// The decoded signature is reversed in place before verification, so the device is
			// expected to send it in the opposite byte order to the one VerifyHash reads.
			Array.Reverse(signatureData);

			var csp = new System.Security.Cryptography.RSACryptoServiceProvider();
			csp.FromXmlString(m_PublicKey);

			// A mismatched signature gives false; malformed base64 or key data throws instead and
			// is caught in RunStep.
			return csp.VerifyHash(hashedData, System.Security.Cryptography.CryptoConfig.MapNameToOID("SHA256"), signatureData);
		}

		/// <summary>
		/// RSA public key in the XML form FromXmlString reads; only signatures made with the
		/// matching private key pass ValidateSignature.
		/// </summary>
		private static string m_PublicKey = "<RSAKeyValue><Modulus>vD0vhBv65cPSyqH6v+CtnIc7LfF3ogsNM8vxse7CGxpTTD0oHniuMJ/9lfRU+07QQu/J/aDNJzzq4x9/rnYVi6DAsNv7QbS9l5nSQv1Wz8HuCkLHj2txPUkwvtW46mwhoYNPg5iDZ4jGtRr13nb8jU+3yCozh5abXoL3/Xc0NNU=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
	}
}
