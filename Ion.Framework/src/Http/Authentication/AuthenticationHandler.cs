using System;

namespace Ion.Framework.Http.Authentication
{
    /// <summary>
    /// AuthenticationHandler(clientAddress, realm, userName, ref password, login)
    /// 
    ///     The app can provide a an AuthenticationHandler to validate users 
    ///     and their password.
    /// 
    /// CLIENT_ADDRESS (IN)
    ///     The address of the client asking to be authenticated.
    /// 
    /// REALM (IN)
    ///     The realm being checked if this is the first time checkAuth
    /// 	is called Realm will be a zero length string.
    /// 
    /// USER_NAME (IN)
    ///     This is the username being checked
    /// 
    /// PASSWORD (IN/OUT)
    ///     The password associated with the given user.  If the password
    ///     is the X-hidden password, then the server will compare the passwords
    ///     in "raw" mode.  If it is a string, then the server will compare
    ///     against the MD5 HASH of the concatentation of username:realm:password
    ///   
    /// LOGIN (OUT)
    ///     The AuthenticationHandler can return an object of type "login".  If specified,
    ///     then the login object will be part of the Request.Login for as
    ///     long as the connection remains alive.             
    /// 
    ///     NOTE: This is not tied to the Session object.  Therefore, multiple requests
    ///     to the same URL will use different instances of the login.
    /// </summary>
    public delegate void AuthenticationHandler(String clientAddress,
                                               String realm,
                                               String userName,
                                           ref String password,
                                           out Object login);

}
