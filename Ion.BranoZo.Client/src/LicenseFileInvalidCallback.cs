namespace Ion.BranoZo.Client
{
    /// <summary>
    /// LicenseFileInvalid notification
    /// </summary>
    public delegate void LicenseFileInvalid();
}
