/*
 * Declares an API client whose only member is an empty parameterless constructor, so creating one
 * sets up no state or connection.
 */
using Newtonsoft.Json;
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.IdentityModel.Tokens;
using Ion.Lantedor.Client.Data;

namespace Ion.Lantedor.Client
{
    public class LantedorApiClient
    {
        public LantedorApiClient()
        {

        }
    }
}
