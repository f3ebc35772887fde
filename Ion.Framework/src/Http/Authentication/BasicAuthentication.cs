using System;
using System.Text;

namespace Ion.Framework.Http.Authentication
{
    /// <summary>
    /// Basic HTTP authentication mechanism
    /// </summary>
    public class BasicAuthentication : AuthModule
    {
        #region Constructors        
        /// <summary>
        /// Constructor for the BasicAuthentication class
        /// </summary>
        /// <param name="authenticator">Authenticator for authenticating client</param>
        /// <param name="authRequiredDelegate">Call this delegate, returns true if authentication is required for that http request</param>
        public BasicAuthentication(AuthenticationHandler authenticator, AuthRequiredDelegate authRequiredDelegate)
            : base (authenticator, authRequiredDelegate)
        {
        }

        /// <summary>
        /// Constructor for BasicAuthentication
        /// </summary>
        /// <param name="authenticator">Authenticator for authenticating client</param>
        public BasicAuthentication(AuthenticationHandler authenticator) : base(authenticator)
        {
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Create a WWW-Authentication header, challenging client to submit authentication   
        /// </summary>
        /// <returns>WWW-Authentication header</returns>
        public override string[] CreateResponse(string realm, params object[] options)
        {
            if (string.IsNullOrEmpty(realm))
            {
                throw new ArgumentNullException("realm");
            }

            // Example: realm api gives Basic realm="api". Quotes inside realm are not escaped.
            return new string[] { "Basic realm=\"" + realm + "\"" };
        }

        /// <summary>
        /// Authenticate a request - return a Id for Authentication. 
        /// </summary>
        /// <param name="authenticationHeader">Authentication header, this will be a "WWW-Authenticate : Basic Base64Encoded(Username:Password)"</param>
        /// <param name="realm">From our WWW-Authenticate header response, we only accept browser submissions for this realm</param>
        /// <param name="httpVerb">HTTP verb, this is required to make responses (you are allowed to return different authorized resources, depending on which realm you are accessing, the http verb etc.)</param>
        /// <param name="options">Out parameter for options which were used for validating client</param>
        /// <returns>null, if authentication parameters were incorrect: HttpListener returns HttpStatusCode.Unauthorized</returns>
        public override object Authenticate(string authenticationHeader, string realm, string httpVerb, out object[] options)
        {
            // authenticationHeader must start with the six characters "Basic " followed by the
            // Base64 of "user:pass". Those six characters are removed without checking, and
            // invalid Base64 throws FormatException rather than returning null.
            options = null;
            if (string.IsNullOrEmpty(authenticationHeader))
            {
                throw new ArgumentNullException("authenticationHeader");
            }

            if (string.IsNullOrEmpty(realm))
            {
                throw new ArgumentNullException("realm");
            }

            if (string.IsNullOrEmpty(httpVerb))
            {
                throw new ArgumentNullException("httpVerb");
            }

            //remove leading Authorization and trim away, giving us a base64 encoded string containing "Username:Password"
            authenticationHeader = authenticationHeader.Remove(0, 6);
            //convert string into byte array, convert from base64, get string       
            string plainText = Encoding.UTF8.GetString(Convert.FromBase64String(authenticationHeader));

            //find the index of the character separating the username and password. Get the username and password based on this index.
            int separatorIndex = plainText.IndexOf(':');
            // Splits at the first colon, so passwords may contain colons. For example, "a:b:c"
            // gives user "a" and password "b:c".
            if (separatorIndex == -1)
            {
                return null;
            }

            string password = plainText.Substring(separatorIndex + 1, plainText.Length - separatorIndex - 1);

            string passwordFromClient = password;

            object id;
            // passwordFromClient is passed by ref. The request is authenticated only if it still
            // equals the client's password after the call, and the returned id is whatever this
            // call set.
            CheckAuthentication(realm, plainText.Substring(0, separatorIndex), ref passwordFromClient, out id);

            //passwords don't match, we are not authenticated, return null
            if (password != passwordFromClient)
            {
                return null;
            }

            //if all goes well, the person is authenticated, return the ID given to us in CheckAuthentication
            return id;
        }

        /// <summary>
        /// A string which is automatically appended to the HTTP header WWW-Authenticate on responses 
        /// </summary>
        public override string Name
        {
            // Lower-case scheme name, unlike the "Basic" written in CreateResponse.
            get { return "basic"; }
        }

        #endregion
    }
}
