/*
 * Bundles the credentials, ICE servers and URLs for one stream, and rebuilds the stream id on
 * every read from the JWT's payload claims, prefixed by StreamAccountId and a slash.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming
{
    public class DolbyStream : IPublishStream, ISubscribeStream
    {
        public string Jwt { get; set; } = string.Empty;
        public IEnumerable<IceServer> IceServers { get; set; } = Enumerable.Empty<IceServer>();
        public IEnumerable<string> Urls { get; set; } = Enumerable.Empty<string>();
        public string SessionId { get; private set; } = string.Empty;
        public string StreamId
        {
            // Jwt needs at least one dot; the default empty string splits into a single part, so
            // taking part 1 throws.
            get
            {
                //decode the jwt explicitly to obtain the streamId
                var temp = Jwt.Split('.')[1];
                temp = temp.Replace('_', '/').Replace('-', '+');
                // Restores base64 padding: a 10-character segment gives 10 % 4 = 2 and gains '=='.
                switch (temp.Length % 4)
                {
                    case 2: { temp += "=="; break; }
                    case 3: { temp += "="; break; }
                }
                var jwt = global::System.Convert.FromBase64String(temp);
                var jobj = JsonNode.Parse(Encoding.Default.GetString(jwt));

                var id = jobj?["millicast"]?["streamName"]?.GetValue<string>();
                return StreamAccountId + "/" + id;
            }
        }

        private string StreamAccountId { get; set; } = string.Empty;
        public bool SubscribeRequiresAuth { get; set; } = true;
    }
}
