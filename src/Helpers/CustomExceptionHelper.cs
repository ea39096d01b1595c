using IdentityServer4.Models;
using IdentityServer4.Validation;
using IdServer.Exceptions;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace IdServer.Helpers
{
    /// <summary>
    /// Turns an exception into the grant result and HTTP status code of the token endpoint.
    /// </summary>
    public class CustomExceptionHelper
    {
        /// <summary>
        /// Gets the grant result for an error.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <returns>The HTTP status code (0: no override) and the grant result.</returns>
        public (int Code, GrantValidationResult Response) GetGrantresultForError(Exception ex)
        {
            int code = StatusCodes.Status500InternalServerError;
            string error = "INTERNAL_SERVER_ERROR";
            string description = "Internal server error";
            Dictionary<string, object> customResponse = null;

            if (ex is LogonException logonException)
            {
                code = 0;
                error = logonException.Error;
                description = logonException.Message;
                customResponse = new Dictionary<string, object> { { "error_code", logonException.LogonResult.ToString() } };
            }
            else if (ex is ICustomException customException)
            {
                error = customException.Error;
                description = ex.Message;
            }
            else if (ex is EndpointNotFoundException)
            {
                code = StatusCodes.Status503ServiceUnavailable;
                error = "WCF_UNAVAILABLE";
                description = "BIS client proxy WCF service unavailable";
            }

            var response = new GrantValidationResult(TokenRequestErrors.InvalidGrant, description, customResponse)
            {
                Error = error
            };

            return (code, response);
        }
    }
}
