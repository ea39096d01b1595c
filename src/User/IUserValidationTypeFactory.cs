/*
 * Declares a factory that picks an IUserValidation implementation from a client id string.
 */
using IdServer.User.Validation;

namespace IdServer.User
{
    public interface IUserValidationTypeFactory
    {
        IUserValidation GetUserType(string clientId);
    }
}
