/*
 * Declares a factory that returns an ITokenCustomize implementation selected by client id.
 */
namespace IdServer.Validation
{
    public interface ITokenValidatorFactory
    {
        ITokenCustomize GetTokenRequestValidatorType(string clientId);
    }
}
