/*
 * Connects to a document store as a service principal and then issues the store's tenant-scoped
 * REST calls synchronously. InitializeConnectInstance reads a JSON connection file and picks the
 * document-store address on the caller's own subnet. It then signs an RS256 assertion with the
 * file's RSA key and exchanges that assertion for a bearer token. If that fails, it tries the
 * listed addresses in order. The bearer token is stored as a default header on m_ClientHttp, so
 * every evidence, resource, device, user and relation method depends on a successful
 * initialization. Those methods share m_BaseAddress and m_TenantId, and return null on any
 * non-success status.
 */
using Ion.Lantedor.Client.Data;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Ion.Lantedor.Client
{
    public class BWCRoleClient
    {
        /// <summary>
        /// Starts empty so the check after the subnet scan can tell that nothing matched. It is not
        /// cleared when initialization runs again, so a second call keeps the earlier address if no
        /// endpoint matches. A successful fallback may replace it.
        /// </summary>
        private string m_BaseAddress = "";
        /// <summary>
        /// Copied from the connection file. It is placed after "/tenant/" in every request path and
        /// after "@" in the client id.
        /// </summary>
        private string m_TenantId = "";
        /// <summary>
        /// Signed once per initialization and reused unchanged by every AssignNewBearerToken call,
        /// including each fallback attempt.
        /// </summary>
        private string m_AssertionToken = "";
        /// <summary>
        /// Stays null until AssignNewBearerToken succeeds, so calling an API method earlier throws
        /// NullReferenceException. Each successful token exchange replaces it with a new client
        /// holding the new bearer header.
        /// </summary>
        private HttpClient m_ClientHttp;
        private ConnectionFileData m_JsonData;
        private readonly object m_Lock = new object();

        /// <summary>
        /// UTC time at which the current bearer token lapses, taken from the token response.
        /// Nothing here renews the token automatically, so a caller must call AssignNewBearerToken
        /// again before this time passes.
        /// </summary>
        public DateTime TokenExpiration { get; set; }

        public string BaseAddress
        {
            get
            {
                return m_BaseAddress;
            }
        }

        public void InitializeConnectInstance(string filePath, string ipAddress, string subnet)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("The following JSON file was not found: " + filePath);
            }

            string readJson = File.ReadAllText(filePath);

            // Missing JSON fields deserialize to null. A null address list or key part then fails
            // with an exception further down, not here.
            m_JsonData = JsonConvert.DeserializeObject<ConnectionFileData>(readJson);

            foreach (string endpoint in m_JsonData.DocumentStoreBaseAddresses)
            {
                var uri = new Uri(endpoint);
                if (CheckInSameNetwork(ipAddress, subnet, uri.Host))
                {
                    m_BaseAddress = endpoint;
                    break;
                }
            }

            if (string.IsNullOrEmpty(m_BaseAddress))
            {
                throw new Exception("The base address is NULL or empty.");
            }

            m_TenantId = m_JsonData.TenantId;

            // Each JWK field is base64url text and is decoded to raw big-endian bytes for the
            // matching RSA CRT parameter. All eight parts are needed to build a private key that
            // can sign.
            RSAParameters servicePrincipalKey =
                new RSAParameters
                {
                    Modulus =
                        Microsoft.IdentityModel.Tokens.Base64UrlEncoder.DecodeBytes(m_JsonData.ServicePrincipalKey.n),
                    Exponent =
                        Microsoft.IdentityModel.Tokens.Base64UrlEncoder.DecodeBytes(m_JsonData.ServicePrincipalKey.e),
                    D =
                        Microsoft.IdentityModel.Tokens.Base64UrlEncoder.DecodeBytes(m_JsonData.ServicePrincipalKey.d),
                    P =
                        Microsoft.IdentityModel.Tokens.Base64UrlEncoder.DecodeBytes(m_JsonData.ServicePrincipalKey.p),
                    Q =
                        Microsoft.IdentityModel.Tokens.Base64UrlEncoder.DecodeBytes(m_JsonData.ServicePrincipalKey.q),
                    DP =
                        Microsoft.IdentityModel.Tokens.Base64UrlEncoder.DecodeBytes(m_JsonData.ServicePrincipalKey.dp),
                    DQ =
                        Microsoft.IdentityModel.Tokens.Base64UrlEncoder.DecodeBytes(m_JsonData.ServicePrincipalKey.dq),
                    InverseQ =
                        Microsoft.IdentityModel.Tokens.Base64UrlEncoder.DecodeBytes(m_JsonData.ServicePrincipalKey.qi)
                };

            // The client id takes the form "<ServicePrincipalId>@<TenantId>". The token endpoint
            // request body reuses the same string.
            m_AssertionToken = GenerateToken(m_JsonData.ServicePrincipalId + "@" + m_TenantId, servicePrincipalKey);

            if (m_AssertionToken == null)
            {
                throw new Exception("Couldn't generate assertion token.");
            }

            // ServicePointManager.CertificatePolicy is process-wide. Setting it therefore changes
            // server-certificate acceptance for other ServicePointManager-based requests in the
            // process, not just this client's.
            if (!IsWindowsPlatform())
            {
                ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy { TrustedThumbprints = m_JsonData.CertificateThumbprints };
            }

            // The fallback scans the full address list in file order, so it retries the
            // subnet-matched address as well. The first endpoint that issues a token becomes the
            // new m_BaseAddress.
            if (!AssignNewBearerToken(m_BaseAddress))
            {
                // Stays true only when no endpoint issued a token, in which case the throw below
                // runs.
                var success = true;

                foreach (string endpoint in m_JsonData.DocumentStoreBaseAddresses)
                {
                    if (AssignNewBearerToken(endpoint))
                    {
                        success = false;
                        m_BaseAddress = endpoint;
                        break;
                    }
                }

                if (success)
                {
                    throw new Exception("Failed to assign a new bearer token");
                }
            }
        }

        /// <summary>
        /// Posts the assertion grant to "&lt;endpoint&gt;/connect/token". Timeouts and transport
        /// errors return false without throwing, which lets the initialization fallback move on.
        /// The caller must initialize first, because m_JsonData and m_AssertionToken are read here.
        /// </summary>
        public bool AssignNewBearerToken(string endpoint)
        {
            // The JSON is assembled by string concatenation, so the id and the assertion are
            // inserted without escaping. Base64url JWT text contains no characters that need it.
            var postData = new StringContent("{\"client_id\": \"" + m_JsonData.ServicePrincipalId + "@" + m_TenantId +
                "\", \"grant_type\": \"urn:ietf:params:oauth:grant-type:jwt-bearer\", \"assertion\": \"" + m_AssertionToken + "\"}",
                Encoding.UTF8, "application/json");

            var clientHttp = new HttpClient();
            // The short 5 second limit keeps the endpoint fallback loop from stalling on addresses
            // that cannot be reached. A timeout returns false so the next endpoint can be tried.
            clientHttp.Timeout = new TimeSpan(0, 0, 5);

            HttpResponseMessage responseMessage;
            try
            {
                // HttpClient signals its own timeout as a TaskCanceledException, which the
                // OperationCanceledException handler below catches.
                responseMessage = clientHttp.PostAsync(endpoint + "/connect/token", postData).GetAwaiter().GetResult();
            }
            catch (OperationCanceledException)
            {
                return false;
            }
            catch (HttpRequestException)
            {
                return false;
            }

            // Only a success status is read as a token response; an error status returns false.
            if (responseMessage.IsSuccessStatusCode && responseMessage.Content != null)
            {
                // The body is read dynamically, so a response without access_token yields a null
                // token. Without expires_in, Convert.ToInt32 of null gives 0.
                dynamic responseBody = JsonConvert.DeserializeObject(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
                string accessToken = responseBody.access_token;
                int expiresIn = Convert.ToInt32(responseBody.expires_in);

                // With expires_in 3600, the expiry falls one hour after the current UTC time. With
                // expires_in 0, it equals the current time.
                TokenExpiration = DateTime.UtcNow.AddSeconds(expiresIn);

                // A fresh client is created instead of editing headers on the old one, because
                // DefaultRequestHeaders.Add would append a second Authorization value.
                m_ClientHttp = new HttpClient();
                m_ClientHttp.DefaultRequestHeaders.Add("accept", "application/json");
                m_ClientHttp.DefaultRequestHeaders.Add("Authorization", "Bearer " + accessToken);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates an evidence for a specified tenant.
        /// </summary>
        /// <param name="evidence">Evidence to create</param>
        /// <returns>EvidenceModel</returns>
        public EvidenceModel CreateEvidence(Evidence evidence)
        {
            // Ignoring nulls leaves unset optional properties out of the body entirely. Most other
            // create and update methods here send them as JSON null.
            var serializeSettings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };

            StringContent postData = new StringContent(JsonConvert.SerializeObject(evidence, serializeSettings), Encoding.UTF8, "application/json");

            // Resulting URL: "<base>/tenant/<tenantId>/evidence". The ids in this and the later
            // paths are concatenated without URL escaping.
            var requestUrl = m_BaseAddress + "/tenant/" + m_TenantId + "/evidence";
            HttpResponseMessage responseMessage = m_ClientHttp.PostAsync(requestUrl, postData).GetAwaiter().GetResult();

            if (responseMessage.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<EvidenceModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }

            return null;
        }

        /// <summary>
        /// Marks an evidence as complete so that it can be cleaned up.
        /// </summary>
        /// <param name="completeEvidence">All the information to set this complete.</param>
        /// <param name="evidenceId">id of the evidence to complete</param>
        /// <returns></returns>
        public EvidenceModel CompleteEvidence(CompleteEvidence completeEvidence, string evidenceId)
        {
            // Serialized with default settings, so null members go out as explicit nulls.
            StringContent postData = new StringContent(JsonConvert.SerializeObject(completeEvidence), Encoding.UTF8, "application/json");

            // Posting to the "/complete" sub-path of the evidence changes its state. The
            // deserialized response carries the updated model.
            var requestUrl = m_BaseAddress + "/tenant/" + m_TenantId + "/evidence/" + evidenceId + "/complete";
            HttpResponseMessage responseMessage = m_ClientHttp.PostAsync(requestUrl, postData).GetAwaiter().GetResult();

            if (responseMessage.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<EvidenceModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }

            return null;
        }

        /// <summary>
        /// Gets the Evidence item.
        /// </summary>
        /// <param name="evidenceId">id of the evidence to get</param>
        /// <returns></returns>
        public EvidenceModel GetEvidence(string evidenceId)
        {
            // A missing evidence id or any other non-success status returns null. Transport errors
            // and timeouts propagate as exceptions.
            var requestUrl = m_BaseAddress + "/tenant/" + m_TenantId + "/evidence/" + evidenceId;
            HttpResponseMessage responseMessage = m_ClientHttp.GetAsync(requestUrl).GetAwaiter().GetResult();

            if (responseMessage.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<EvidenceModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }

            return null;
        }

        /// <summary>
        /// Creates a resource for a specified tenant.
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="evidenceId"></param>
        /// <returns></returns>
        public ProtectedResourceModel CreateResource(Resource resource, string evidenceId)
        {
            var serializeSettings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };

            StringContent postData = new StringContent(JsonConvert.SerializeObject(resource, serializeSettings), Encoding.UTF8, "application/json");

            // The resource is created under an existing evidence, so evidenceId must come from an
            // earlier CreateEvidence result.
            var requestUrl = m_BaseAddress + "/tenant/" + m_TenantId + "/evidence/" + evidenceId + "/resource";
            HttpResponseMessage responseMessage = m_ClientHttp.PostAsync(requestUrl, postData).GetAwaiter().GetResult();

            if (responseMessage.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<ProtectedResourceModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }

            return null;
        }

        /// <summary>
        /// Marks a resource as complete so that it can be cleaned up.
        /// </summary>
        /// <param name="completeResource"></param>
        /// <param name="evidenceId"></param>
        /// <param name="resourceId"></param>
        /// <returns></returns>
        public ResourceModel CompleteResource(CompleteResource completeResource, string evidenceId, string resourceId)
        {
            StringContent postData = new StringContent(JsonConvert.SerializeObject(completeResource), Encoding.UTF8, "application/json");

            // Unlike CreateResource, the response here deserializes to ResourceModel rather than
            // ProtectedResourceModel.
            var requestUrl = m_BaseAddress + "/tenant/" + m_TenantId + "/evidence/" + evidenceId + "/resource/" + resourceId + "/complete";
            HttpResponseMessage responseMessage = m_ClientHttp.PostAsync(requestUrl, postData).GetAwaiter().GetResult();

            if (responseMessage.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<ResourceModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }

            return null;
        }

        /// <summary>
        /// Gets the resource and a SAS token.
        /// </summary>
        /// <param name="evidenceId"></param>
        /// <param name="resourceId"></param>
        /// <param name="concurrencyId"></param>
        /// <param name="expiryInMinutes">Amount of minutes the desired action is valid before it expires.</param>
        /// <param name="desiredAction"></param>
        /// <returns></returns>
        public ProtectedResourceModel GetResource(string evidenceId, string resourceId, string concurrencyId, int expiryInMinutes, DesiredAction desiredAction)
        {
            // The enum is formatted by name. For example, ("e1","r1","c1",15,value X) gives
            // "<base>/tenant/<t>/evidence/e1/resource/r1?concurrencyId=c1&expiryInMinutes=15&desiredAction=X".
            // Query values are not escaped.
            var requestUrl = string.Format("{0}/tenant/{1}/evidence/{2}/resource/{3}?concurrencyId={4}&expiryInMinutes={5}&desiredAction={6}", m_BaseAddress, m_TenantId, evidenceId, resourceId, concurrencyId, expiryInMinutes, desiredAction);
            HttpResponseMessage responseMessage = m_ClientHttp.GetAsync(requestUrl).GetAwaiter().GetResult();

            if (responseMessage.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<ProtectedResourceModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }

            return null;
        }

        public UploadTokenModel ObtainSasTokenResource(int expiryInMinutes, string evidenceId, string resourceId)
        {
            var requestUrl = string.Format("{0}/tenant/{1}/evidence/{2}/resource/{3}/renewuploadtoken?expiryInMinutes={4}", m_BaseAddress, m_TenantId, evidenceId, resourceId, expiryInMinutes);
            // The POST has no body. The expiry travels only in the query string.
            HttpResponseMessage responseMessage = m_ClientHttp.PostAsync(requestUrl, null).GetAwaiter().GetResult();

            if (responseMessage.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<UploadTokenModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }

            return null;
        }

        /// <summary>
        /// The file stream is closed when the upload returns, whatever the response status.
        /// </summary>
        public HttpResponseMessage UploadVideoToResource(string uri, string videoPath)
        {
            using (var fileStream = File.OpenRead(videoPath))
            {
                return UploadVideoToResource(uri, fileStream);
            }
        }

        /// <summary>
        /// The request goes straight to the given uri and bypasses m_BaseAddress. Disposing the
        /// StreamContent also disposes the stream passed in, so the caller cannot reuse it
        /// afterwards.
        /// </summary>
        public HttpResponseMessage UploadVideoToResource(string uri, Stream fileStream)
        {
            using (var content = new StreamContent(fileStream))
            {
                // A blob PUT needs this header to say which blob type to create. Without it the
                // storage service rejects the upload.
                content.Headers.Add("x-ms-blob-type", "BlockBlob");

                // The uri is expected to be a full blob URL carrying its own SAS token. The bearer
                // Authorization header from m_ClientHttp is not sent with it.
                using (var blobClient = new HttpClient())
                {
                    // A non-success status is not thrown. The raw response is returned so the
                    // caller can inspect it.
                    return blobClient.PutAsync(new Uri(uri), content).GetAwaiter().GetResult();
                }
            }
        }

        /// <summary>
        /// Creates a device for a specified tenant.
        /// </summary>
        /// <param name="device">Device to create</param>
        /// <returns>DeviceModel</returns>
        public DeviceModel CreateDevice(Device device)
        {
            // The device body is serialized with default settings, so null members are sent
            // explicitly.
            StringContent postData = new StringContent(JsonConvert.SerializeObject(device), Encoding.UTF8, "application/json");

            var requestUrl = m_BaseAddress + "/tenant/" + m_TenantId + "/device";
            HttpResponseMessage responseMessage = m_ClientHttp.PostAsync(requestUrl, postData).GetAwaiter().GetResult();

            if (responseMessage.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<DeviceModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }

            return null;
        }

        /// <summary>
        /// Gets the device
        /// </summary>
        /// <param name="deviceId">id of the device to get</param>
        /// <returns></returns>
        public DeviceModel GetDevice(string deviceId)
        {
            // GET on the device path. Any non-success status, such as an unknown id, returns null.
            var requestUrl = m_BaseAddress + "/tenant/" + m_TenantId + "/device/" + deviceId;
            HttpResponseMessage responseMessage = m_ClientHttp.GetAsync(requestUrl).GetAwaiter().GetResult();

            if (responseMessage.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<DeviceModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }

            return null;
        }

        /// <summary>
        /// Updates a specified device id.
        /// </summary>
        /// <param name="deviceUpdate">the properties to update on the device</param>
        /// <param name="deviceId">id of the device property to update</param>
        /// <returns></returns>
        public DeviceModel UpdateDevice(DeviceUpdate deviceUpdate, string deviceId)
        {
            StringContent postData = new StringContent(JsonConvert.SerializeObject(deviceUpdate), Encoding.UTF8, "application/json");

            var requestUrl = m_BaseAddress + "/tenant/" + m_TenantId + "/device/" + deviceId;
            // PUT sends the whole DeviceUpdate object. PatchDevice below sends a DevicePatchModel
            // with the PATCH verb.
            HttpResponseMessage responseMessage = m_ClientHttp.PutAsync(requestUrl, postData).GetAwaiter().GetResult();

            if (responseMessage.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<DeviceModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }

            return null;
        }

        /// <summary>
        /// Patches a device based on request.
        /// </summary>
        /// <param name="devicePatch">the properties to update on the device</param>
        /// <param name="deviceId">id of the device property to update</param>
        /// <returns></returns>
        public DeviceModel PatchDevice(DevicePatchModel devicePatch, string deviceId)
        {
            StringContent postData = new StringContent(JsonConvert.SerializeObject(devicePatch), Encoding.UTF8, "application/json");
            var requestUrl = m_BaseAddress + "/tenant/" + m_TenantId + "/device/" + deviceId;
            // The request message is built by hand so the PATCH verb goes through SendAsync and
            // still carries the client's default accept and bearer headers.
            var request = new HttpRequestMessage(new HttpMethod("PATCH"), requestUrl);
            request.Content = postData;

            HttpResponseMessage responseMessage = m_ClientHttp.SendAsync(request).GetAwaiter().GetResult();

            if (responseMessage.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<DeviceModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }

            return null;
        }

        /// <summary>
        /// Gets the device based on the manufacture and serial number provided
        /// </summary>
        /// <param name="manufacturer">the device manufacturer e.g. axon, panasonic, or future device manufacturers.</param>
        /// <param name="serialNumber">the device serial number e.g. X8004211</param>
        /// <returns></returns>
        public DeviceModel GetDeviceBySerialNumber(string manufacturer, string serialNumber)
        {
            // Manufacturer and serial number become two path segments. For example,
            // ("axon","X8004211") gives ".../device/manufacturer/axon/serialNumber/X8004211".
            var requestUrl = m_BaseAddress + "/tenant/" + m_TenantId + "/device/manufacturer/" + manufacturer + "/serialNumber/" + serialNumber;
            HttpResponseMessage responseMessage = m_ClientHttp.GetAsync(requestUrl).GetAwaiter().GetResult();

            if (responseMessage.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<DeviceModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }

            return null;
        }

        /// <summary>
        /// Creates a user for a specified tenant.
        /// </summary>
        /// <param name="user">User to create</param>
        /// <returns>UserPrincipalModel</returns>
        public UserPrincipalModel CreateUser(User user)
        {
            StringContent postData = new StringContent(JsonConvert.SerializeObject(user), Encoding.UTF8, "application/json");

            var requestUrl = m_BaseAddress + "/tenant/" + m_TenantId + "/user";
            HttpResponseMessage responseMessage = m_ClientHttp.PostAsync(requestUrl, postData).GetAwaiter().GetResult();

            if (responseMessage.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<UserPrincipalModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }

            return null;
        }

        /// <summary>
        /// Gets the user
        /// </summary>
        /// <param name="usernameOrId">id or user name of the user to get</param>
        /// <returns></returns>
        public UserPrincipalModel GetUser(string usernameOrId)
        {
            // The same path segment accepts either a user id or a username.
            var requestUrl = m_BaseAddress + "/tenant/" + m_TenantId + "/user/" + usernameOrId;
            HttpResponseMessage responseMessage = m_ClientHttp.GetAsync(requestUrl).GetAwaiter().GetResult();

            if (responseMessage.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<UserPrincipalModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }

            return null;
        }

        /// <summary>
        /// Updates a specified user id.
        /// </summary>
        /// <param name="userUpdate">the properties to update on the user</param>
        /// <param name="userId">id of the user property to update</param>
        /// <returns></returns>
        public UserPrincipalModel UpdateUser(UserUpdate userUpdate, string userId)
        {
            StringContent postData = new StringContent(JsonConvert.SerializeObject(userUpdate), Encoding.UTF8, "application/json");

            // PUT on the user path, matching the device update pattern above.
            var requestUrl = m_BaseAddress + "/tenant/" + m_TenantId + "/user/" + userId;
            HttpResponseMessage responseMessage = m_ClientHttp.PutAsync(requestUrl, postData).GetAwaiter().GetResult();

            if (responseMessage.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<UserPrincipalModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }

            return null;
        }

        /// <summary>
        /// Gets the relation by device Id
        /// </summary>
        /// <param name="deviceId">the device Id</param>
        /// <returns></returns>
        public DeviceUsersRelationsModel GetRelationByDeviceId(string deviceId)
        {
            // Device-to-user relations share the "/relations" suffix with the user-side calls
            // further down. Only the entity segment differs.
            var requestUrl = m_BaseAddress + "/tenant/" + m_TenantId + "/device/" + deviceId + "/relations";
            HttpResponseMessage responseMessage = m_ClientHttp.GetAsync(requestUrl).GetAwaiter().GetResult();

            if (responseMessage.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<DeviceUsersRelationsModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }

            return null;
        }
        
        /// <summary>
        /// Creates a relation by device Id
        /// </summary>
        /// <param name="userRelation"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public DeviceUsersRelationsModel CreateRelationByDeviceId(UserRelation userRelation, string deviceId)
        {
            StringContent postData = new StringContent(JsonConvert.SerializeObject(userRelation), Encoding.UTF8, "application/json");

            // POST to the same relations URL that GetRelationByDeviceId reads.
            var requestUrl = m_BaseAddress + "/tenant/" + m_TenantId + "/device/" + deviceId + "/relations";
            HttpResponseMessage responseMessage = m_ClientHttp.PostAsync(requestUrl, postData).GetAwaiter().GetResult();

            if (responseMessage.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<DeviceUsersRelationsModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }

            return null;
        }

        /// <summary>
        /// Gets the relation by user Id
        /// </summary>
        /// <param name="userId">the user Id</param>
        /// <returns></returns>
        public UserDevicesRelationsModel GetRelationByUserId(string userId)
        {
            // Mirror of the device-side lookup, keyed by user id instead.
            var requestUrl = m_BaseAddress + "/tenant/" + m_TenantId + "/user/" + userId + "/relations";
            HttpResponseMessage responseMessage = m_ClientHttp.GetAsync(requestUrl).GetAwaiter().GetResult();

            if (responseMessage.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<UserDevicesRelationsModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }

            return null;
        }

        /// <summary>
        /// Creates a relation by User Id
        /// </summary>
        /// <param name="deviceRelation"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public UserDevicesRelationsModel CreateRelationByUserId(DeviceRelation deviceRelation, string userId)
        {
            StringContent postData = new StringContent(JsonConvert.SerializeObject(deviceRelation), Encoding.UTF8, "application/json");

            // POST to the same relations URL that GetRelationByUserId reads.
            var requestUrl = m_BaseAddress + "/tenant/" + m_TenantId + "/user/" + userId + "/relations";
            HttpResponseMessage responseMessage = m_ClientHttp.PostAsync(requestUrl, postData).GetAwaiter().GetResult();

            if (responseMessage.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<UserDevicesRelationsModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }

            return null;
        }

        /// <summary>
        /// Generates the signed assertion token used to request a bearer token.
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="servicePrincipalKey"></param>
        /// <returns></returns>
        private string GenerateToken(string clientId, RSAParameters servicePrincipalKey)
        {
            // Only Issuer is set explicitly. Every other claim and header comes from the handler's
            // defaults, and RS256 over the decoded key produces the signature.
            JwtSecurityTokenHandler handler = new JwtSecurityTokenHandler();

            SecurityTokenDescriptor tokenDescriptor = new SecurityTokenDescriptor
            {
                Issuer = clientId,
                SigningCredentials = new SigningCredentials(new RsaSecurityKey(servicePrincipalKey), SecurityAlgorithms.RsaSha256)
            };

            // The cast holds because JwtSecurityTokenHandler.CreateToken returns a
            // JwtSecurityToken. WriteToken then serializes it to the compact
            // header.payload.signature form.
            JwtSecurityToken token = (JwtSecurityToken)handler.CreateToken(tokenDescriptor);
            return handler.WriteToken(token);
        }

        /// <summary>
        /// Checks if the platform is Windows.
        /// </summary>
        /// <returns></returns>
        public static bool IsWindowsPlatform()
        {
            // Returns true for all four Windows platform ids and false for every other platform,
            // including Unix and MacOSX.
            switch (Environment.OSVersion.Platform)
            {
                case PlatformID.Win32NT:
                case PlatformID.Win32S:
                case PlatformID.Win32Windows:
                case PlatformID.WinCE:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Checks whether two IP addresses are on the same network for the given subnet mask.
        /// </summary>
        /// <param name="firstIP"></param>
        /// <param name="subnet"></param>
        /// <param name="secondIP"></param>
        /// <returns></returns>
        private static bool CheckInSameNetwork(string firstIP, string subnet, string secondIP)
        {
            uint subnetMask = ConvertIPToUint(subnet);
            uint hostIP1 = ConvertIPToUint(firstIP);
            uint hostIP2 = ConvertIPToUint(secondIP);
            uint resultOne = hostIP1 & subnetMask;
            uint resultTwo = hostIP2 & subnetMask;


            if (resultOne == resultTwo)
            {
                return true;
            }

            return false;

        }
        /// <summary>
        /// Packs the first four address bytes into a uint with byte 0 in the low position. Any
        /// unparseable string makes IPAddress.Parse throw FormatException.
        /// </summary>
        public static uint ConvertIPToUint(string ipAddress)
        {
            byte[] bytes = IPAddress.Parse(ipAddress).GetAddressBytes();
            // flip big-endian(network order) to little-endian
            return (uint)bytes[3] << 24 | (uint)bytes[2] << 16 | (uint)bytes[1] << 8 | (uint)bytes[0];
        }

    }

    /// <summary>
    /// Accepts valid certificates and, failing that, certificates whose thumbprint is listed in the connection file.
    /// </summary>
    public class TrustAllCertificatePolicy : ICertificatePolicy
    {
        /// <summary>
        /// Thumbprints from the connection file. Spaces are allowed and letter case is ignored when
        /// comparing.
        /// </summary>
        public string[] TrustedThumbprints { get; set; }

        /// <summary>
        /// Called with problem 0 when the certificate passed normal validation. A non-zero value
        /// falls back to the thumbprint list.
        /// </summary>
        public bool CheckValidationResult(ServicePoint sp, X509Certificate cert, WebRequest req, int problem)
        {
            if (problem == 0)
            {
                return true;
            }

            // With no certificate or no list, nothing can match, so the certificate is rejected.
            if (cert == null || TrustedThumbprints == null)
            {
                return false;
            }

            string thumbprint = new X509Certificate2(cert).Thumbprint;

            foreach (string trusted in TrustedThumbprints)
            {
                // Spaces are stripped before an ordinal case-insensitive compare, so the entry "ab
                // cd 12" matches the thumbprint "ABCD12". Null entries are skipped.
                if (trusted != null && string.Equals(trusted.Replace(" ", ""), thumbprint, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
