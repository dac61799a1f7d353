/*
 * Builds a short-lived JWT that carries the agent's service tag, signs it with HMAC-SHA256 using
 * the key from the key provider, and passes it with the IsExternalCrmRequest setting to the BIOS
 * password service, whose answer it wraps in BiosPasswordDetails. The connectivity check sends one
 * request on a fresh HttpClient to CrmConnectivityUrl and reports true if no exception comes back.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;
using Torritix.Client.Framework.Interfaces;
using Torritix.SupportAssist.Client.DomainModel.DriverUpdate;
using Torritix.SupportAssist.Client.Plugin.CrmHelper.Interface;

namespace Torritix.SupportAssist.Client.Plugin.CrmHelper.API
{
    /// <summary>
    /// Signs a token for the agent's service tag and asks the CRM for the BIOS password.
    /// </summary>
    public class BiosPwdHelper : IBiosPwdHelper
    {
        private readonly IAgent _agent;
        private readonly IConfigurationRoot _configuration;
        private readonly IBiosPwdService _biosPwdService;
        private readonly IBiosCredentialKeyProvider _keyProvider;
        private readonly IHttpClientFactory _httpClientFactory;

        public BiosPwdHelper(IAgent agent, IConfigurationRoot configuration, IBiosPwdService biosPwdService,
            IBiosCredentialKeyProvider keyProvider, IHttpClientFactory httpClientFactory)
        {
            _agent = agent;
            _configuration = configuration;
            _biosPwdService = biosPwdService;
            _keyProvider = keyProvider;
            _httpClientFactory = httpClientFactory;
        }

        public BiosPasswordDetails GetBiosPassword()
        {
            // The signing key is the UTF-8 bytes of the API key, and Microsoft.IdentityModel
            // rejects HS256 keys under 256 bits, so the key must be at least 32 bytes.
            var key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(_keyProvider.GetApiKey()));
            // Only the serviceTag claim and an expiry are set: no issuer, audience or not-before,
            // so a receiver must turn those checks off.
            var token = new JwtSecurityToken(
                claims: new[] { new Claim("serviceTag", _agent.ServiceTag) },
                expires: DateTime.UtcNow.AddMinutes(5),
                signingCredentials: new SigningCredentials(key, SecurityAlgorithms.HmacSha256));
            var jsonWebToken = new JwtSecurityTokenHandler().WriteToken(token);
            // bool.Parse accepts only "true" or "false" in any case; a missing or other value
            // throws here, before any request is sent.
            var isExternalCrmRequest = bool.Parse(_configuration["IsExternalCrmRequest"]);
            return new BiosPasswordDetails
            {
                BiosPassword = _biosPwdService.GetBiosPassword(jsonWebToken, isExternalCrmRequest)
            };
        }

        /// <summary>
        /// True when the CRM answers; throws when it can't be reached.
        /// </summary>
        public bool TestOPMServerConnectivity()
        {
            // The response is discarded and failures surface as exceptions, so this method never
            // returns false.
            _biosPwdService.GetCrmApiResponseString(_httpClientFactory.CreateClient(), _configuration["CrmConnectivityUrl"]);
            return true;
        }
    }
}
