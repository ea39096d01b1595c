/*
 * Declares a contract whose implementers expose a read-only error string.
 */
namespace IdServer
{
    public interface ICustomException
    {
        string Error { get; }
    }
}
