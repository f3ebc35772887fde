/*
 * Declares the callback for internet connectivity changes on an interface, and the authentication
 * methods numbered 0 to 3.
 */
#region inclusions
using Ion.Framework;

#endregion

namespace Ion.Services.Core
{
    public delegate void InternetConnectionChanged(INetworkInterface networkInterface, bool isConnected);

    public enum IonAuthenticationMethod
    {
        Standard = 0,
        TwoPassword = 1,
        TwoFactor = 2,
        DualLogin = 3
    }

}
