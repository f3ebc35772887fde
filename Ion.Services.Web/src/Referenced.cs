namespace Ion.Services.Web
{
    /// <summary>
    /// Messages of the configuration classes.
    /// </summary>
    internal static class Referenced
    {
        public const string CannotEnlistTransaction = "The configuration cannot enlist in the transaction.";
    }
}
