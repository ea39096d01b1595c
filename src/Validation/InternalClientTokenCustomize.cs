/*
 * Gives each internal-client token a fresh SessionId claim of the form "uuid:<new GUID>;id=IC".
 * Clearing ClientClaimsPrefix makes the claim appear as plain "SessionId" instead of carrying
 * IdentityServer's default "client_" prefix.
 */
using System;
using System.Security.Claims;
using IdentityServer4.Validation;
using System.Threading.Tasks;

namespace IdServer.Validation
{
    /// <summary>
    /// Implementation of ITokenCustomize for internal client.
    /// </summary>
    public class InternalClientTokenCustomize : ITokenCustomize
    {
        /// <inheritdoc/>
        public async Task Customize(CustomTokenRequestValidationContext context)
        {
            context.Result.ValidatedRequest.ClientClaims.Add(await GetClaim());
            context.Result.ValidatedRequest.Client.ClientClaimsPrefix = "";
        }

        /// <summary>
        /// Gets the claims.
        /// </summary>
        /// <returns>Claim</returns>
        private Task<Claim> GetClaim()
        {
            string sessionId = $"uuid:{Guid.NewGuid()};id=IC";

            Claim claim = new Claim("SessionId", sessionId);
            return Task.FromResult(claim);
        }
    }
}
