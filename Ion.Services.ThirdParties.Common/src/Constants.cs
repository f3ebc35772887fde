/*
 * Holds one GUID-formatted string constant for other code to read.
 */
namespace Ion.Services.ThirdParties.Common
{
    public sealed class Constants
    {
        public const string ThirdPartiesLantedorStore = "61368846-A745-47D9-9C46-8BC12FFC5FEC";
    }
}
