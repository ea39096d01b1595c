/*
 * Checks operator credentials and changes passwords through the remote client proxy, remembering
 * the user on success for a later grant. Each call opens a new proxy and closes it in a finally
 * block, whether or not the call throws. A null reply becomes a WCFException, and a Success reply
 * stores an OperatorInfo in LoggedInUser. GetGrantResult reads that property, so it must follow a
 * successful Validate or ChangePassword on the same instance, or it throws on a null LoggedInUser.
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
    /// Implements the validation logic for operator check.
    /// </summary>
    /// <seealso cref="IUserValidation" />
    public class OperatorCheckValidation : IUserValidation
    {
        private readonly IWcfClient _wcfClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="OperatorCheckValidation"/> class.
        /// </summary>
        public OperatorCheckValidation(IWcfClient wcfClient)
        {
            this._wcfClient = wcfClient ?? throw new ArgumentNullException(nameof(wcfClient));
        }

        /// <inheritdoc/>
        public IUserInfo LoggedInUser { get; set; }

        /// <inheritdoc/>
        public async Task<ELogonResult> ChangePassword(string userName, string oldPassword, string newPassword, string host)
        {
            var client = this._wcfClient.GetClientProxyConnection();
            AuthenticationResult result;
            try
            {
                // TimeOut is the client's value, falling back to the configured TimeOutSeconds
                // while unset.
                result = await client.ChangePasswordAsync(host, userName, oldPassword, newPassword, _wcfClient.TimeOut);
            }
            finally
            {
                WcfClient.CloseConnection(client);
            }

            // A null reply means the service gave no answer; the WCFException thrown below reaches
            // callers using .Result wrapped in AggregateException.
            if (result != null)
            {
                if (result.ELogonResult == ELogonResult.Success)
                {
                    // Set only on Success; a failed attempt leaves any earlier LoggedInUser on
                    // this instance as it was.
                    LoggedInUser = new OperatorInfo { SessionId = result.WcfSession, UserName = userName };
                }
            }
            else
            {
                throw new Exceptions.WCFException("WCF_ERROR", "Internal error in BIS client proxy WCF service.");
            }

            return result.ELogonResult;
        }

        /// <inheritdoc/>
        public GrantValidationResult GetGrantResult()
        {
            // A new GUID rather than the proxy's WcfSession, so this token's SessionId does not
            // name the proxy session.
            List<Claim> claims = new List<Claim>()
            {
                new Claim("SessionId", Guid.NewGuid().ToString()),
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
                authenticationResult = await client.CheckUserAuthenticationAsync(host, userName, password, _wcfClient.TimeOut);
            }
            finally
            {
                WcfClient.CloseConnection(client);
            }

            if (authenticationResult != null)
            {
                if (authenticationResult.ELogonResult == ELogonResult.Success)
                {
                    LoggedInUser = new OperatorInfo { SessionId = authenticationResult.WcfSession, UserName = userName };
                }
            }
            else
            {
                throw new Exceptions.WCFException("WCF_ERROR", "Internal error in BIS client proxy WCF service");
            }
            
            return authenticationResult.ELogonResult;
        }
    }
}
