/*
 * Sends the recovery password to the device, encrypted with a key agreed by Diffie-Hellman against
 * the challenge value that InitiateRecovery placed in the context. EncryptPassword makes a fresh
 * local key pair, derives an AES key from the shared secret and encrypts the UTF-8 password.
 * RunStep then posts the local public value, the IV and the ciphertext as base64 in a small XML
 * document. It succeeds only when the device answers with a "recover" result of "success".
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace RenderUselessRecover
{
	public class PerformRecovery : RecoveryHelperStep
	{
		public override bool RunStep(ref RecoveryStepContext context)
		{
			State = RecoveryHelpStepState.Running;

			try
			{
				byte[] iv;
				byte[] localPubKey;
				// Relies on context.PublicKey set by InitiateRecovery; RecoveryHelper reaches this
				// step only after that one succeeded.
				byte[] encryptedPassword = EncryptPassword(context, out iv, out localPubKey);

				// The body has the form system.ion > uselessrecover > publickey, iv, password,
				// each value base64 text.
				var xmlDoc = new XElement("system.ion", new XElement("uselessrecover"
					, new XElement("publickey", System.Convert.ToBase64String(localPubKey))
					, new XElement("iv", System.Convert.ToBase64String(iv))
					, new XElement("password", System.Convert.ToBase64String(encryptedPassword))
				));

				var urlServices = new UriBuilder("http", context.DeviceIp.ToString(), context.Port, "services/system.ion")
				{
					Query = "sel=renderuseless&cmd=recover"
				}.ToString();
				System.Net.WebRequest recoverRequest = System.Net.WebRequest.Create(urlServices);
				recoverRequest.ContentType = "text/xml";
				recoverRequest.Method = "POST";
				((System.Net.HttpWebRequest)recoverRequest).ProtocolVersion = new Version(1, 1);
				recoverRequest.Timeout = 1200;
				var netCred = new System.Net.NetworkCredential(context.Username, context.Password);
				recoverRequest.PreAuthenticate = true;
				recoverRequest.Credentials = netCred.GetCredential(recoverRequest.RequestUri, "Digest");

				byte[] buffer = System.Text.Encoding.UTF8.GetBytes(xmlDoc.ToString());
				// ContentLength comes from the UTF-8 byte count, not the string length, and must
				// be set before the request stream is opened.
				recoverRequest.ContentLength = buffer.Length;
				using (System.IO.Stream reqStream = recoverRequest.GetRequestStream())
				{
					reqStream.Write(buffer, 0, buffer.Length);
				}

				using (System.Net.WebResponse response = recoverRequest.GetResponse())
				{
					using (System.IO.Stream dataStream = response.GetResponseStream())
					{
						var doc = XDocument.Load(dataStream);
						// As in InitiateRecovery, a reply without a "recover" element makes the
						// next line throw and the step fail without a message.
						var parentElement = doc.Descendants()
							.Where((xElemResp) => xElemResp.Name == "recover")
							.FirstOrDefault();
						if (parentElement.Element("result")?.Value == "success")
						{
							State = RecoveryHelpStepState.Succeded;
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

		private byte[] EncryptPassword(RecoveryStepContext context, out byte[] ivData, out byte[] localPubKey)
		{
			var aesEnc = new System.Security.Cryptography.AesCryptoServiceProvider();
			var keyExchanger = new Mono.Security.Cryptography.DiffieHellmanManaged();

			// The device derives the same secret only if it uses the same group parameters as this
			// default-constructed instance.
			localPubKey = keyExchanger.CreateKeyExchange();
			var remotePubKey = System.Convert.FromBase64String(context.PublicKey);

			var localKey = keyExchanger.DecryptKeyExchange(remotePubKey);
			// With the provider's default 256-bit key size this takes the first 32 bytes of the
			// shared secret; a shorter secret makes Array.Copy throw, which fails the step.
			byte[] key = new byte[aesEnc.KeySize / 8];
			Array.Copy(localKey, key, aesEnc.KeySize / 8);

			aesEnc.Key = key;

			// The IV is randomly generated by the provider and sent along so the device can
			// decrypt with the same default CBC and PKCS7 setup.
			ivData = aesEnc.IV;

			byte[] cryptedData;

			using (System.IO.MemoryStream outStream = new System.IO.MemoryStream())
			{
				using (System.Security.Cryptography.ICryptoTransform encTrans = aesEnc.CreateEncryptor())
				{
					using (System.Security.Cryptography.CryptoStream cryptStreamWrite = new System.Security.Cryptography.CryptoStream(outStream, encTrans, System.Security.Cryptography.CryptoStreamMode.Write))
					{
						byte[] plainData = System.Text.Encoding.UTF8.GetBytes(context.RecoveryPassword);
						// Disposing the CryptoStream at the end of this block writes the final
						// padded block, so ToArray has to come after it, as here.
						cryptStreamWrite.Write(plainData, 0, plainData.Length);
					}
				}

				cryptedData = outStream.ToArray();
			}

			return cryptedData;
		}
	}
}
