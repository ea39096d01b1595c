/*
 * Validates resource-owner password grants with the same per-client validators as the interactive
 * login. On Success the grant comes from the validator, which builds it from the user it just
 * recorded. Any non-success result is thrown as a LogonException so that the catch handles it like
 * every other failure. There CustomExceptionHelper maps the exception to a grant error and an
 * optional HTTP status.
 */
using System;
using IdentityServer4.Validation;
using log4net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using BISClientProxy;
using IdServer.User;
using IdServer.User.Validation;
using IdServer.Exceptions;
using IdServer.Helpers;

namespace IdServer.Validation
{
    /// <summary>
    /// Implements custom resource owner password validator.
    /// </summary>
    public class CustomResourceOwnerPasswordValidator : IResourceOwnerPasswordValidator
    {
        private readonly IHttpContextAccessor _httpContextAccessor;

        private readonly IUserValidationTypeFactory _userTypeFactory;

        private readonly ILog logger = LogHelper.LogInstance;

        /// <summary>
        /// Initializes new instance of <see cref="CustomResourceOwnerPasswordValidator"/>.
        /// </summary>
        /// <param name="httpContextAccessor">Http context accessor.</param>
        /// <param name="userTypeFactory">User type factory.</param>
        public CustomResourceOwnerPasswordValidator(IHttpContextAccessor httpContextAccessor, IUserValidationTypeFactory userTypeFactory)
        {
            _httpContextAccessor = httpContextAccessor ?? throw new ArgumentNullException(nameof(httpContextAccessor));
            _userTypeFactory = userTypeFactory ?? throw new ArgumentNullException(nameof(userTypeFactory));
        }

        /// <inheritdoc/>
        public Task ValidateAsync(ResourceOwnerPasswordValidationContext context)
        {
            try
            {
                // The client id picks the validator exactly as AuthenticateController does.
                IUserValidation userValidation = _userTypeFactory.GetUserType(context.Request.Client.ClientId);

                // Read through the accessor because this runs outside a controller; it may be null
                // and is passed on as is.
                var hostIp = _httpContextAccessor?.HttpContext?.Connection?.RemoteIpAddress?.ToString();
                logger.InfoFormat("Validating login for user : '{0}' from IP '{1}'", context.UserName, hostIp);

                // .Result wraps proxy failures in AggregateException, handled by the unwrapping in
                // the catch.
                var logonResult = userValidation.Validate(context.UserName, context.Password, hostIp).Result;                

                if (logonResult == ELogonResult.Success)
                {
                    logger.InfoFormat("Validation for user : '{0}' is success", context.UserName);

                    // Reads the LoggedInUser set by Validate just above, so the two calls must
                    // stay in this order on the same instance.
                    context.Result = userValidation.GetGrantResult();
                }
                else
                {
                    logger.InfoFormat("Validation for user : '{0}' is not success, result '{1}'", context.UserName, logonResult);

                    throw new LogonException(logonResult, "LOGIN_NOT_SUCCESS", $"Login not success reason: {logonResult} ");
                }
            }
            catch (Exception ex)
            {
                // Exceptions implementing ICustomException skip the error log; the non-success
                // case has already been logged at info level.
                if (!(ex is ICustomException))
                {
                    logger.Error("Validation error for user '" + context.UserName + "'", ex);
                }

                Exception internalEx = ex;
                // Unwraps an unreachable-endpoint failure so the helper sees
                // EndpointNotFoundException itself rather than its wrapper.
                if (ex.InnerException != null && ex.InnerException is System.ServiceModel.EndpointNotFoundException)
                {
                    internalEx = ex.InnerException;
                }

                (int Code, GrantValidationResult Response) result = new CustomExceptionHelper().GetGrantresultForError(internalEx);
                // A positive code becomes the response status through an OnStarting callback,
                // applied when the response starts; zero or less leaves IdentityServer's status as
                // is.
                if (result.Code > 0)
                {
                    _httpContextAccessor.HttpContext.Response.SetHttpStatusCode(result.Code);
                }

                context.Result = result.Response;
                context.Result.Error = result.Response.Error;
            }

            // All work above is synchronous, so an already completed task is returned.
            return Task.FromResult(0);
        }
    }
}
