/*
 * Declares a contract that holds a user's name and session id, both settable.
 */
namespace IdServer.User
{
    public interface IUserInfo
    {
         string UserName { get; set; }
         string SessionId { get; set; }
    }
}
