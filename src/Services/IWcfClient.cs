/*
 * Declares a contract that hands out a service proxy connection and a settable timeout.
 */
using BISClientProxy;

namespace IdServer.Services
{
    public interface IWcfClient
    {
        IClientProxyContracts GetClientProxyConnection();
        int TimeOut { get; set; }
    }
}
