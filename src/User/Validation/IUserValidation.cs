/*
 * Declares a user-validation contract whose credential check and password change both return
 * ELogonResult codes, alongside an IdentityServer grant result and the logged-in user.
 */
using IdentityServer4.Validation;
using System.Threading.Tasks;
using BISClientProxy;

namespace IdServer.User.Validation
{
    public interface IUserValidation
    {
        Task<ELogonResult> ChangePassword(string userName, string oldPassword, string newPassword, string host);
        Task<ELogonResult> Validate(string userName, string password, string host);
        GrantValidationResult GetGrantResult();
        IUserInfo LoggedInUser { get; set; }       

    }
}
