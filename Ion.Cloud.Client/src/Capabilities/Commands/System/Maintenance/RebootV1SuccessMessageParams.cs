/*
 * Single-value parameter set that RebootV1SuccessMessage creates as its default MessageParameters.
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    public class RebootV1SuccessMessageParams : IContextMessageParameters
    {
        public int RebootDelay { set; get; } = 5;

        /// <summary>
        /// With the default this gives "( RebootDelay: 5 )", which the message's ToString embeds.
        /// </summary>
        public override string ToString() => $"( RebootDelay: {RebootDelay} )";
    }
}
