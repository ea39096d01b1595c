using IdentityServer4.Validation;
using IdServer.Helpers;
using IdServer.Services;
using System;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace IdServer.Validation
{
    /// <summary>
    /// Implementation of ITokenCustomize for operator client.
    /// </summary>
    /// <seealso cref="ITokenCustomize" />
    public class OperatorClientTokenCustomize : ITokenCustomize
    {
        private readonly IWcfClient _wcfClient;

        /// <summary>
        /// Initializes new instance of <see cref="OperatorClientTokenCustomize"/>.
        /// </summary>
        public OperatorClientTokenCustomize(IWcfClient wcfClient)
        {
            _wcfClient = wcfClient ?? throw new ArgumentNullException(nameof(wcfClient));
        }

        /// <inheritdoc/>
        public async Task Customize(CustomTokenRequestValidationContext context)
        {
            //Update the session only if it is requires update.
            if (!string.IsNullOrEmpty(context.Result.ValidatedRequest.Raw?["UpdateSession"])
                && string.Compare(context.Result.ValidatedRequest.Raw?["UpdateSession"], "false", true) == 0)
            {
                return;
            }

            await this.UpdateSessionInfo(context);
        }

        /// <summary>
        /// Update the session.
        /// </summary>
        /// <returns></returns>
        private async Task UpdateSessionInfo(CustomTokenRequestValidationContext context)
        {
            var sessionId = GetSessionId(context.Result.ValidatedRequest.Subject);

            // SessionTimeoutInMin is storing in secs.
            int sessionTimeout = context.Result.ValidatedRequest.AccessTokenLifetime;
            var client = _wcfClient.GetClientProxyConnection();
            try
            {
                await client.UpdateSessionInfoAsync(sessionId, sessionTimeout);
            }
            finally
            {
                WcfClient.CloseConnection(client);
            }
        }

        /// <summary>
        /// Gets the session identifier.
        /// </summary>
        /// <param name="identity">The identity.</param>
        /// <returns>Session id.</returns>
        private string GetSessionId(ClaimsPrincipal identity)
        {
            var sessionID = string.Empty;
            if (identity.Claims.Count() > 0)
            {
                // First throws when the subject has claims but none named SessionId; with no
                // claims at all an empty id is sent.
                var claim = identity.Claims.Where(x => x.Type == "SessionId").First();
                sessionID = claim.Value;
            }

            return sessionID;
        }
    }
}
