/*
 * Logs operators on through the proxy's SynchronLogonAsync and keeps the returned WCF session id.
 * GetGrantResult puts that id into the token's SessionId claim. As in the other validator, the
 * proxy is closed in a finally block, and a null reply throws WCFException. GetGrantResult must
 * follow a successful Validate on the same instance. Password change is not offered for this
 * client.
 */
using BISClientProxy;
using IdentityServer4.Validation;
using IdServer.Services;
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;

namespace IdServer.User.Validation
{
    /// <summary>
    /// Implements the validation logic for operator login client.
    /// </summary>
    /// <seealso cref="IUserValidation" />
    public class OperatorLoginValidation : IUserValidation
    {
        private readonly IWcfClient _wcfClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="OperatorLoginValidation"/> class.
        /// </summary>
        public OperatorLoginValidation(IWcfClient wcfClient)
        {
            this._wcfClient = wcfClient ?? throw new ArgumentNullException(nameof(wcfClient));
        }

        /// <inheritdoc/>
        public IUserInfo LoggedInUser { get; set; }

        /// <inheritdoc/>
        public Task<ELogonResult> ChangePassword(string userName, string oldPassword, string newPassword, string host)
        {
            // Throws on the call itself rather than through a faulted task, since the method is
            // not async.
            throw new NotImplementedException("Change a password is not supported for the current workflow.");
        }

        /// <inheritdoc/>
        public GrantValidationResult GetGrantResult()
        {
            // Carries the proxy session id, which the operator token customizer reads back from
            // the SessionId claim to refresh that session.
            List<Claim> claims = new List<Claim>()
            {
                new Claim("SessionId", LoggedInUser.SessionId)
            };

            // Hardcoded provider name hence not required to configured sub tenant.
            return new GrantValidationResult(subject: LoggedInUser.UserName, authenticationMethod: "pwd", claims: claims, identityProvider: "local", customResponse: null);
        }

        /// <inheritdoc/>
        public async Task<ELogonResult> Validate(string userName, string password, string host)
        {
            var client = this._wcfClient.GetClientProxyConnection();
            AuthenticationResult authenticationResult;
            try
            {
                authenticationResult = await client.SynchronLogonAsync(host, userName, password, _wcfClient.TimeOut);
            }
            finally
            {
                WcfClient.CloseConnection(client);
            }

            // Checked before the result is read, so a missing reply never reaches the ELogonResult
            // access.
            if (authenticationResult == null)
            {
                throw new Exceptions.WCFException("WCF_ERROR", "Internal error in BIS client proxy WCF service");
            }

            if (authenticationResult.ELogonResult == ELogonResult.Success)
            {
                LoggedInUser = new OperatorInfo { SessionId = authenticationResult.WcfSession, UserName = userName };
            }
            
            return authenticationResult.ELogonResult;
        }
    }
}
