/*
 * Maps a client id to its token customizer from the service container. Only an exact,
 * case-sensitive "OperatorClient" or "InternalClient" matches. Any other id gives null, and
 * CustomClientRequestValidator then skips customization. GetService also returns null when the
 * type is not registered.
 */
using System;
using IdentityServer4.Validation;

namespace IdServer.Validation
{
    /// <summary>
    /// Implemenation of TokenValidatorFactory.
    /// </summary>
    /// <seealso cref="ITokenValidatorFactory" />
    public class TokenValidatorFactory : ITokenValidatorFactory
    {
        private readonly IServiceProvider _serviceProvider;
                        
        /// <summary>
        /// Initializes a new instance of the <see cref="TokenValidatorFactory"/> class.
        /// </summary>
        public TokenValidatorFactory(IServiceProvider serviceProvider) 
        {
            _serviceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
        }

        /// <inheritdoc/>
        public ITokenCustomize GetTokenRequestValidatorType(string clientId)
        {
            ITokenCustomize customTokenValidator = null;

            // Unlike the user validation factory, which ignores case, "operatorclient" matches
            // nothing here; a null id matches no case and returns null.
            switch (clientId)
            {
                case "OperatorClient":
                    customTokenValidator = (ITokenCustomize)_serviceProvider.GetService(typeof(OperatorClientTokenCustomize));
                    break;

                case "InternalClient":
                    customTokenValidator = (ITokenCustomize)_serviceProvider.GetService(typeof(InternalClientTokenCustomize));
                    break;
            }

            return customTokenValidator;
        }
    }
}
