/*
 * Asks the device over HTTP whether its render-useless state is "Triggered", which must hold
 * before recovery goes on. The step sends a Digest-authenticated GET and scans the XML reply for
 * the matching attribute element. It then sets State and Message and returns true only when the
 * state matches, so RecoveryHelper moves on to the next step.
 */
using System;
using System.Linq;

namespace RenderUselessRecover
{
	public class CheckUnitState : RecoveryHelperStep
	{
		public override bool RunStep(ref RecoveryStepContext context)
		{
			State = RecoveryHelpStepState.Running;

			try
			{
				var urlServices = new UriBuilder("http", context.DeviceIp.ToString(), context.Port, "services/configuration.ion")
				{
					Query = "sel=paramlist&params=system.renderuselessstate"
				}.ToString();
				System.Net.WebRequest recoverRequest = System.Net.WebRequest.Create(urlServices);
				((System.Net.HttpWebRequest)recoverRequest).ProtocolVersion = new Version(1, 1);
				recoverRequest.Timeout = 5000;
				var netCred = new System.Net.NetworkCredential(context.Username, context.Password);
				recoverRequest.PreAuthenticate = true;
				recoverRequest.Credentials = netCred.GetCredential(recoverRequest.RequestUri, "Digest");

				using (System.Net.WebResponse response = recoverRequest.GetResponse())
				{
					using (System.IO.Stream dataStream = response.GetResponseStream())
					{
						var doc = System.Xml.Linq.XDocument.Load(dataStream);
						// Matches the first element named "attribute" whose name attribute is
						// "renderuselessstate", anywhere in the reply; elements without a name
						// attribute are skipped through the null-conditional.
						var valElement = doc.Descendants().Where((xElem) => xElem.Name == "attribute" && xElem.Attribute("name")?.Value == "renderuselessstate").FirstOrDefault();

						if (valElement != null)
						{
							if (valElement.Value == "Triggered")
							{
								State = RecoveryHelpStepState.Succeded;
							}
							else
							{
								State = RecoveryHelpStepState.Failed;
								Message = ErrorCodes.ERROR_INV_STATE;
							}
						}
						else
						{
							State = RecoveryHelpStepState.Failed;
							Message = ErrorCodes.ERROR_INV_RESP;
						}
					}
				}
			}
			catch
			{
				// Timeouts, HTTP errors and malformed XML all land here; Message is left as it
				// was, which Start clears to empty.
				State = RecoveryHelpStepState.Failed;
			}

			return State == RecoveryHelpStepState.Succeded;
		}
	}
}
