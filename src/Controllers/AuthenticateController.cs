/*
 * Serves the login page's JSON API behind IdentityServer: login, password change, logout and error
 * lookup. Login and ChangePassword follow the same path. They resolve the authorization context
 * from the return URL, pick a validator by the context's client id, and check the credentials
 * against the remote client proxy. On success they issue the local sign-in with a new SessionId
 * claim and hand back the return URL. Every failure, thrown or returned, is folded into a
 * LoginResult carrying a Status and error code. Logout and Error only read IdentityServer's logout
 * and error contexts by id, and Logout also signs out the current cookie.
 */
using IdentityServer4.Models;
using IdentityServer4.Services;
using log4net;
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;
using System.ServiceModel;
using BISClientProxy;
using IdentityServer4.Events;
using IdServer.Models;
using IdServer.User.Validation;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting;
using IdServer.User;
using IdentityModel;

namespace IdServer.Controllers
{
    /// <summary>
    /// Controller for authentication.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class AuthenticateController : Controller
    {
        /// <summary>
        /// Resolves authorization, logout and error contexts; a null authorization context means
        /// the return URL is not an authorize request for a known client, reported as
        /// NO_CONTEXT_FOUND.
        /// </summary>
        private readonly IIdentityServerInteractionService _interaction;
        /// <summary>
        /// Only consulted through IsDevelopment, which decides whether exception text and error
        /// descriptions reach the caller.
        /// </summary>
        private readonly IWebHostEnvironment _environment;
        /// <summary>
        /// The validator it returns keeps the logged-in user between the credential call and the
        /// sign-in that reads LoggedInUser.
        /// </summary>
        private readonly IUserValidationTypeFactory _userTypeFactory;
        
        /// <summary>
        /// Logs user name and remote IP per request; no log call in this controller includes a
        /// password.
        /// </summary>
        private readonly ILog logger = LogHelper.LogInstance;

        /// <summary>
        /// Initializes new instance of <see cref="AuthenticateController"/>.
        /// </summary>
        /// <param name="interaction">Implementation of <see cref="IIdentityServerInteractionService"/>.</param>
        /// <param name="environment">Implementation of <see cref="IWebHostEnvironment"/>.</param>
        /// <param name="userTypeFactory">Implementation of <see cref="IUserValidationTypeFactory"/>.</param>
        public AuthenticateController(
            IIdentityServerInteractionService interaction,            
            IWebHostEnvironment environment,
            IUserValidationTypeFactory userTypeFactory)
        {
            _interaction = interaction ?? throw new ArgumentNullException(nameof(interaction));            
            _environment = environment ?? throw new ArgumentNullException(nameof(environment));
            _userTypeFactory = userTypeFactory ?? throw new ArgumentNullException(nameof(userTypeFactory));            
        }

        /// <summary>
        /// Implements login functionality.
        /// </summary>
        /// <param name="request">Login request object.</param>
        /// <returns>IActionResult.</returns>
        [HttpPost]
        public async Task<IActionResult> Login([FromBody]LoginRequest request)
        {
            // Assigned on every branch of the try and catch, so the final Ok always has a value.
            LoginResult result;

            try
            {
                // A null request body throws here inside the try and ends as
                // INTERNAL_SERVER_ERROR; request?.Username in the catch guards that case.
                var context = await _interaction.GetAuthorizationContextAsync(request.ReturnUrl);
                if (context != null)
                {
                    // "OperatorClient" in any letter case gets the operator logon validator; every
                    // other client id gets the plain credential check.
                    IUserValidation userValidation = _userTypeFactory.GetUserType(context.ClientId);

                    // May be null when the connection has no remote address; it is passed on to
                    // the proxy unchanged.
                    string hostIP = this.HttpContext?.Connection?.RemoteIpAddress?.ToString();
                    logger.InfoFormat("login request for user : '{0}' from IP '{1}'", request.Username, hostIP);

                    // .Result blocks and wraps any proxy exception in AggregateException, which is
                    // why the catch below inspects InnerException.
                    var loginResult = userValidation.Validate(request.Username, request.Password, hostIP).Result;

                    // Any other ELogonResult is reported by name, so a non-success value X gives
                    // error_code "X" and a description ending in "reason: X".
                    if (loginResult == ELogonResult.Success)
                    {
                        // A fresh GUID on each sign-in, not the WCF session id the validator
                        // received.
                        List<Claim> claims = new List<Claim>()
                        {
                            new Claim("SessionId", Guid.NewGuid().ToString()),
                        };

                        // Hardcoded provider name hence not required to configured sub tenant.
                        await HttpContext.SignInAsync(userValidation.LoggedInUser.UserName, request.Username, claims.ToArray());

                        // RedirectUrl echoes the caller's ReturnUrl so the front end can resume
                        // the authorize request.
                        result = new LoginResult()
                        {
                            Status = "SUCCESS",
                            RedirectUrl = request.ReturnUrl
                        };
                    }
                    else
                    {
                        result = new LoginResult()
                        {
                            Status = "FAIL",
                            error = "LOGIN_NOT_SUCCESS",
                            error_description = $"Login not success reason: {loginResult} ",
                            error_code = loginResult.ToString()
                        };
                    }
                }
                else
                {
                    result = new LoginResult()
                    {
                        Status = "FAIL",
                        error = "NO_CONTEXT_FOUND",
                        error_description = "Client configuration is not valid",
                        error_code = "NO_CONTEXT_FOUND"
                    };
                }
            }
            catch (Exception ex)
            {
                // An unreachable proxy surfaces here wrapped by .Result; this case is reported as
                // WCF_UNAVAILABLE without being logged.
                if (ex.InnerException != null && ex.InnerException is EndpointNotFoundException)
                {
                    result = new LoginResult()
                    {
                        Status = "FAIL",
                        error = "WCF_UNAVAILABLE",
                        error_description = "BIS client proxy WCF service unavailable",
                        error_code = "WCF_UNAVAILABLE"
                    };
                }
                else
                {
                    logger.Error("Login error for user '" + request?.Username + "'", ex);

                    // The full exception text, stack trace included, reaches the response only in
                    // Development.
                    result = new LoginResult()
                    {
                        Status = "FAIL",
                        error = "INTERNAL_SERVER_ERROR",
                        error_description = _environment.IsDevelopment() ? $"Internal server error : {ex}" : "Internal server error",
                        error_code = "INTERNAL_SERVER_ERROR"
                    };
                }
            }

            // Every outcome, failures included, is sent with HTTP 200, so callers must read Status
            // rather than the status code.
            return Ok(result);
        }

        /// <summary>
        /// Shows the logout prompt. 
        /// If the user first visit the logout end point, then user get the option whether to logout the current logged in session or not.
        /// If we call this end point again with the <paramref name="logoutId"/> then the user will be logged out and signout callback URL gets executed(if any).
        /// </summary>
        /// <param name="logoutId">The logout id.</param>
        /// <returns>IActionResult</returns>
        [HttpGet]
        [Route("Logout")]
        public async Task<IActionResult> Logout(string logoutId)
        {
            // build a model so the logout page knows what to display
            var context = await _interaction.GetLogoutContextAsync(logoutId);
            var showSignoutPrompt = true;
            // The prompt defaults to true when there is no logout context or the context does not
            // turn it off.
            if (context?.ShowSignoutPrompt == false)
            {
                showSignoutPrompt = false;
            }

            // The local cookie is cleared on this call whatever the prompt flag says; the returned
            // fields let the front end run the post-logout redirect and sign-out iframe.
            if (User?.Identity.IsAuthenticated == true)
            {
                await this.HttpContext.SignOutAsync();
            }
            
            // clientName falls back to ClientId when the display name is empty; every context
            // field is null when logoutId matches nothing.
            return Ok(new
            {
                showSignoutPrompt,
                clientName = string.IsNullOrEmpty(context?.ClientName) ? context?.ClientId : context?.ClientName,
                postLogoutRedirectUri = context?.PostLogoutRedirectUri,
                signOutIFrameUrl = context?.SignOutIFrameUrl,
                logoutId
            });
        }

        /// <summary>
        /// Shows the error page for logout functionality.
        /// </summary>
        /// <param name="errorId">The error id.</param>
        /// <returns></returns>
        [HttpGet]
        [Route("Error")]
        public async Task<IActionResult> Error(string errorId)
        {
            // The context may be null for an unknown id and is then returned as is.
            var error = await _interaction.GetErrorContextAsync(errorId);

            // when in production, don't show exception details
            if (error != null && !_environment.IsDevelopment())
            {
                // Outside Development the description is cleared before the context is returned.
                error.ErrorDescription = null;
            }

            return Ok(error);
        }

        /// <summary>
        /// Change a password.
        /// </summary>
        /// <param name="request">Change password request object.</param>
        /// <returns>IActionResult.</returns>
        [HttpPost]
        [Route("ChangePassword")]
        public async Task<IActionResult> ChangePassword([FromBody] ChangePasswordRequest request)
        {
            // Mirrors Login step for step, with CHANGE_PASSWORD_SUCCESSFUL and
            // CHANGE_PASSWORD_FAILED as its Status values.
            LoginResult result;

            try
            {
                var context = await _interaction.GetAuthorizationContextAsync(request.ReturnUrl);
                if (context != null)
                {
                    // For "OperatorClient" this validator's ChangePassword throws
                    // NotImplementedException on call, which lands in the generic catch and is
                    // returned as INTERNAL_SERVER_ERROR.
                    IUserValidation userValidation = _userTypeFactory.GetUserType(context.ClientId);

                    string hostIP = this.HttpContext?.Connection?.RemoteIpAddress?.ToString();
                    logger.InfoFormat("Change password requested for the user '{0}' from IP '{1}'.", request.Username, hostIP);

                    // Blocks on .Result like Login, so proxy failures arrive wrapped in
                    // AggregateException.
                    var loginResult = userValidation.ChangePassword(request.Username, request.OldPassword, request.NewPassword,  hostIP).Result;

                    if (loginResult == ELogonResult.Success)
                    {
                        List<Claim> claims = new List<Claim>()
                        {
                            new Claim("SessionId", Guid.NewGuid().ToString()),
                        };

                        // Hardcoded provider name hence not required to configured sub tenant.
                        await HttpContext.SignInAsync(userValidation.LoggedInUser.UserName, request.Username, claims.ToArray());

                        // On success the user is signed in with the new password in the same
                        // request, with no separate login.
                        result = new LoginResult()
                        {
                            Status = "CHANGE_PASSWORD_SUCCESSFUL",                            
                            RedirectUrl = request.ReturnUrl,
                        };
                    }
                    else
                    {
                        result = new LoginResult()
                        {
                            Status = "CHANGE_PASSWORD_FAILED",
                            error = "CHANGE_PASSWORD_FAILED",
                            error_description = $"Failed to change a password, reason: {loginResult} ",
                            error_code = loginResult.ToString()
                        };
                    }
                }
                else
                {
                    result = new LoginResult()
                    {
                        Status = "CHANGE_PASSWORD_FAILED",
                        error = "NO_CONTEXT_FOUND",
                        error_description = "Client configuration is not valid",
                        error_code = "NO_CONTEXT_FOUND"
                    };
                }
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null && ex.InnerException is EndpointNotFoundException)
                {
                    result = new LoginResult()
                    {
                        Status = "CHANGE_PASSWORD_FAILED",
                        error = "WCF_UNAVAILABLE",
                        error_description = "BIS client proxy WCF service unavailable",
                        error_code = "WCF_UNAVAILABLE"
                    };
                }
                else
                {
                    logger.Error("Change password error for user '" + request?.Username + "'", ex);

                    result = new LoginResult()
                    {
                        Status = "CHANGE_PASSWORD_FAILED",
                        error = "INTERNAL_SERVER_ERROR",
                        error_description = _environment.IsDevelopment() ? $"Internal server error : {ex}" : "Internal server error",
                        error_code = "INTERNAL_SERVER_ERROR"
                    };
                }
            }

            // The outcome is logged once after all branches; a failure line carries error_code,
            // e.g. "NO_CONTEXT_FOUND" or the ELogonResult name.
            if (result.Status == "CHANGE_PASSWORD_SUCCESSFUL")
            {
                logger.InfoFormat("Change password request for the user '{0}' is successful.", request.Username);
            }
            else
            {
                logger.InfoFormat("Change password request for the user '{0}' is failed with reason '{1}'.", request.Username, result.error_code);
            }

            return Ok(result);
        }

        /// <summary>
        /// Body of Login; ReturnUrl is the authorize URL the login page was opened with and is
        /// echoed back on success.
        /// </summary>
        public class LoginRequest
        {
            public string Username { get; set; }

            public string Password { get; set; }

            public string ReturnUrl { get; set; }
        }

        /// <summary>
        /// Body of ChangePassword; both passwords go to the proxy's ChangePasswordAsync unchanged,
        /// together with the caller's IP.
        /// </summary>
        public class ChangePasswordRequest
        {
            public string Username { get; set; }

            public string OldPassword { get; set; }

            public string NewPassword { get; set; }

            public string ReturnUrl { get; set; }
        }
    }
}
