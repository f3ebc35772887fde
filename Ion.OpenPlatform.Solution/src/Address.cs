namespace Ion.OpenPlatform.Solution
{
    /// <summary>
    /// Organization street address: the fields of a civic address that the organization
    /// information carries (streetnumber, streetname, city, state, countrycode, zipcode).
    /// </summary>
    public class Address : CivicAddress
    {
    }
}
