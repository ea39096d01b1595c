/*
 * Runs on each token request. It looks up a customizer by client id and runs it, then adds the
 * client's access token lifetime and sliding refresh token lifetime to the token response. No
 * exception escapes. One whose message is UNKNOWN_SESSION, in any case, marks the request as
 * failed; any other is only logged, and the token request goes on.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IdentityServer4.Validation;
using log4net;

namespace IdServer.Validation
{
    /// <summary>
    /// Class which implements ICustomTokenRequestValidator
    /// </summary>
    public class CustomClientRequestValidator : ICustomTokenRequestValidator
    {
        private readonly ITokenValidatorFactory _tokenRequestValidatorFactory;

        private readonly ILog logger = LogHelper.LogInstance;

        /// <summary>
        /// Initializes new instance of <see cref="CustomClientRequestValidator"/>
        /// </summary>
        /// <param name="tokenRequestValidatorFactory">Implementation of <see cref="ITokenValidatorFactory"/>.</param>
        public CustomClientRequestValidator(ITokenValidatorFactory tokenRequestValidatorFactory)
        {
            _tokenRequestValidatorFactory = tokenRequestValidatorFactory ?? throw new ArgumentNullException(nameof(tokenRequestValidatorFactory));
        }

        /// <inheritdoc/>
        public async Task ValidateAsync(CustomTokenRequestValidationContext context)
        {
            try
            {
                IdentityServer4.Models.Client client = context.Result.ValidatedRequest.Client;
                // Null for clients other than OperatorClient and InternalClient, which skips
                // customization.
                ITokenCustomize customTokenValidation = _tokenRequestValidatorFactory.GetTokenRequestValidatorType(client.ClientId);
                if (customTokenValidation != null)
                {
                    await customTokenValidation.Customize(context);
                }

                // Skipped when customization throws, so such responses lack the lifetime entries.
                AddCustomResponse(context);                
            }
            catch (Exception ex)
            {
                // ToUpper makes the match ignore case, e.g. "Unknown_Session" also fails the
                // request with that message as its error.
                if (ex.Message.ToUpper() == "UNKNOWN_SESSION")
                {
                    context.Result.IsError = true;
                    context.Result.Error = ex.Message;
                    context.Result.ErrorDescription = "Session not exists in WCF";
                }

                // Every exception is logged, the UNKNOWN_SESSION case included.
                this.logger.Error(ex);
            }
        }

        private void AddCustomResponse(CustomTokenRequestValidationContext context)
        {
            if (context.Result != null)
            {
                //Added for Customized error messages /custom responses for resfresh token and access token.
                if (context.Result.CustomResponse == null)
                {
                    // Created only when none exists yet, so entries already placed there are kept.
                    context.Result.CustomResponse = new Dictionary<string, object>();
                }                

                // Dictionary.Add throws if either key is already present; ValidateAsync catches
                // and logs that.
                context.Result.CustomResponse.Add("absolute_token_expires_in", context.Result.ValidatedRequest.Client.AccessTokenLifetime);
                context.Result.CustomResponse.Add("refresh_token_expires_in", context.Result.ValidatedRequest.Client.SlidingRefreshTokenLifetime);
            }
        }
    }
}
