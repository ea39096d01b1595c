using IdServer.User.Validation;
using System;

namespace IdServer.User
{
    /// <summary>
    /// Implementation of IUserValidationTypeFactory.
    /// </summary>
    /// <seealso cref="IUserValidationTypeFactory" />
    public class UserValidationTypeFactory : IUserValidationTypeFactory
    {
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Initializes new instance of <see cref="UserValidationTypeFactory"/>
        /// </summary>
        /// <param name="serviceProvider">Represents a service provider.</param>
        public UserValidationTypeFactory(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
        }

        /// <inheritdoc/>
        public IUserValidation GetUserType(string clientId)
        {
            // Matching is case-insensitive and every other client falls back to the check-only
            // validation, unlike the token factory.
            if (clientId.Equals("OperatorClient", StringComparison.OrdinalIgnoreCase))
            {
                // clientId is assumed non-null; a null id throws here.
                return (IUserValidation)_serviceProvider.GetService(typeof(OperatorLoginValidation));
            }

            return (IUserValidation)_serviceProvider.GetService(typeof(OperatorCheckValidation));
        }
    }
}
