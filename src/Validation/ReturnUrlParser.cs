using IdentityServer4.Extensions;
using IdentityServer4.Models;
using IdentityServer4.Services;
using IdentityServer4.Validation;
using log4net;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace IdServer.Validation
{
    /// <summary>
    /// Custom return URL parser.
    /// </summary>
    public class ReturnUrlParser : IReturnUrlParser
    {
        private readonly IAuthorizeRequestValidator _validator;

        private readonly IHttpContextAccessor _httpContextAccessor;

        private readonly ILog _logger = LogHelper.LogInstance;

        /// <summary>
        /// Initializes new instance of <see cref="ReturnUrlParser"/>.
        /// </summary>
        /// <param name="validator">Authorization request validator.</param>
        /// <param name="httpContextAccessor">Gives the request, whose host is this server's own.</param>
        public ReturnUrlParser(IAuthorizeRequestValidator validator, IHttpContextAccessor httpContextAccessor)
        {
            _validator = validator ?? throw new ArgumentNullException(nameof(validator));
            _httpContextAccessor = httpContextAccessor ?? throw new ArgumentNullException(nameof(httpContextAccessor));
        }

        /// <inheritdoc/>
        public async Task<AuthorizationRequest> ParseAsync(string returnUrl)
        {
            // Only authorize endpoint URLs are parsed; anything else logs and returns null,
            // meaning no authorization context.
            if (IsValidReturnUrl(returnUrl))
            {
                var nv = returnUrl.ReadQueryStringAsNameValueCollection();
                var result = await _validator.ValidateAsync(nv);
                if (!result.IsError)
                {
                    return result.ValidatedRequest.ToAuthorizationRequest();
                }
            }

            this._logger.Error($"No AuthorizationRequest being returned for url : {returnUrl}");

            return null;
        }

        /// <summary>
        /// Determines whether [is valid return URL] [the specified return URL].
        /// </summary>
        /// <param name="returnUrl">The return URL.</param>
        /// <returns><c>true</c> if [is valid return URL] [the specified return URL]; otherwise, <c>false</c>.</returns>
        public bool IsValidReturnUrl(string returnUrl)
        {
            // The query string is cut off so that the suffix check sees the path only.
            var index = returnUrl.IndexOf('?');
            if (index >= 0)
            {
                returnUrl = returnUrl.Substring(0, index);
            }

            // A URL on this server's own host, as IdentityServer hands it to a login page on another
            // host, is cut to its path; any other absolute URL stays non-local and is refused.
            var host = _httpContextAccessor.HttpContext.GetIdentityServerHost().TrimEnd('/') + "/";
            if (returnUrl.StartsWith(host, StringComparison.OrdinalIgnoreCase))
            {
                returnUrl = returnUrl.Substring(host.Length - 1);
            }

            // Ordinal comparison makes the match case-sensitive, so "Connect/Authorize" is
            // rejected.
            if (returnUrl.IsLocalUrl() && (returnUrl.EndsWith("connect/authorize", StringComparison.Ordinal)
                || returnUrl.EndsWith("connect/authorize/callback", StringComparison.Ordinal)))
            {
                return true;
            }

            this._logger.Error("returnUrl is not valid url : " + returnUrl);
            return false;
        }
    }

    internal static class Extensions
    {
        [DebuggerStepThrough]
        public static NameValueCollection ReadQueryStringAsNameValueCollection(this string url)
        {
            if (url != null)
            {
                var idx = url.IndexOf('?');
                if (idx >= 0)
                {
                    url = url.Substring(idx + 1);
                }

                // ParseNullableQuery returns null for an empty query, which falls through to an
                // empty collection.
                var dictionary = Microsoft.AspNetCore.WebUtilities.QueryHelpers.ParseNullableQuery(url);
                if (dictionary != null)
                {
                    return dictionary.AsNameValueCollection();
                }
            }

            return new NameValueCollection();
        }

        [DebuggerStepThrough]
        public static bool IsLocalUrl(this string url)
        {
            // Only app-relative paths pass; "//" and "/\" are refused because browsers treat them
            // as protocol-relative hosts.
            if (String.IsNullOrEmpty(url))
            {
                return false;
            }

            // Allows "/" or "/foo" but not "//" or "/\".
            if (url[0] == '/')
            {
                // url is exactly "/"
                if (url.Length == 1)
                {
                    return true;
                }

                // url doesn't start with "//" or "/\"
                if (url[1] != '/' && url[1] != '\\')
                {
                    return true;
                }

                return false;
            }

            // Allows "~/" or "~/foo" but not "~//" or "~/\".
            if (url[0] == '~' && url.Length > 1 && url[1] == '/')
            {
                // url is exactly "~/"
                if (url.Length == 2)
                {
                    return true;
                }

                // url doesn't start with "~//" or "~/\"
                if (url[2] != '/' && url[2] != '\\')
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        [DebuggerStepThrough]
        internal static AuthorizationRequest ToAuthorizationRequest(this ValidatedAuthorizeRequest request)
        {
            var authorizationRequest = new AuthorizationRequest
            {
                ClientId = request.ClientId,
                RedirectUri = request.RedirectUri,
                DisplayMode = request.DisplayMode,
                UiLocales = request.UiLocales,
                IdP = request.GetIdP(),
                Tenant = request.GetTenant(),
                LoginHint = request.LoginHint,
                PromptMode = request.PromptMode,
                AcrValues = request.GetAcrValues(),
                ScopesRequested = request.RequestedScopes,
            };
            // The raw request parameters are copied in full so the consumer can read values not
            // mapped to properties.
            authorizationRequest.Parameters.Add(request.Raw);
            return authorizationRequest;
        }

        [DebuggerStepThrough]
        public static NameValueCollection AsNameValueCollection(this System.Collections.Generic.IDictionary<string, Microsoft.Extensions.Primitives.StringValues> collection)
        {
            var col = new NameValueCollection();
            foreach (var kvp in collection)
            {
                // Only the first value of a repeated key is kept, so "a=1&a=2" yields a=1.
                col.Add(kvp.Key, kvp.Value.First());
            }

            return col;
        }
    }
}
