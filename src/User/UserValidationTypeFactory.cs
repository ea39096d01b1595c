using IdServer.User.Validation;
using System;

namespace IdServer.User
{
    /// <summary>
    /// Implementation of IUserValidationType.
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
        public IUserValidation GetUserType(string Client)
        {
            // Matching is case-insensitive and every other client falls back to the check-only
            // validation, unlike the token factory.
            if (Client.Equals("OperatorClient", StringComparison.OrdinalIgnoreCase))
            {
                // Client is assumed non-null; a null id throws here.
                return (IUserValidation)_serviceProvider.GetService(typeof(OperatorLoginValidation));
            }

            return (IUserValidation)_serviceProvider.GetService(typeof(OperatorCheckValidation));
        }
    }
}
