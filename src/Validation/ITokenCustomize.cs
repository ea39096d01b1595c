/*
 * Declares an asynchronous hook that adjusts an IdentityServer custom token request validation
 * context.
 */
using IdentityServer4.Validation;
using System.Threading.Tasks;

namespace IdServer.Validation
{
    public interface ITokenCustomize
    {

        Task Customize(CustomTokenRequestValidationContext context);

    }
}
