using BISClientProxy;
using Microsoft.Extensions.Options;
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

namespace IdServer.Services
{
    /// <summary>
    /// Eanbles WCF based connection.
    /// </summary>
    public class WcfClient : IWcfClient
    {
        private readonly WCFConnection _wcfConnection;
        private int timeOut;

        /// <summary>
        /// Initializes new instance of <see cref="WcfClient"/>.
        /// </summary>
        /// <param name="wcfConnection">Implementation of <see cref="IOptions{TOptions}"/>.</param>
        public WcfClient(IOptions<WCFConnection> wcfConnection)
        {
            _wcfConnection = (wcfConnection ?? throw new ArgumentNullException(nameof(wcfConnection))).Value;
        }

        /// <inheritdoc/>
        public int TimeOut
        {
            get
            {
                // Zero means not set, so the configured value is read lazily; setting zero
                // restores the configured value.
                if (this.timeOut == 0)
                {
                    this.timeOut = this._wcfConnection.TimeOutSeconds;
                }

                return this.timeOut;
            }

            set
            {
                this.timeOut = value;
            }
        }

        /// <inheritdoc/>
        public IClientProxyContracts GetClientProxyConnection()
        {
            // A new proxy is built on every call; the caller closes it with CloseConnection.
            return new ClientProxyContractsClient(GetNetTcpBindingForEndpoint(), GetEndpointAddress());
        }

        /// <summary>
        /// Closes a proxy from <see cref="GetClientProxyConnection"/>, or aborts it where it cannot close.
        /// </summary>
        /// <param name="client">The proxy.</param>
        public static void CloseConnection(IClientProxyContracts client)
        {
            var channel = (ICommunicationObject)client;
            try
            {
                channel.Close();
            }
            catch (Exception ex) when (ex is CommunicationException || ex is TimeoutException)
            {
                channel.Abort();
            }
        }

        /// <summary>
        /// Gets the net TCP binding for endpoint.
        /// </summary>
        /// <returns>Binding</returns>
        private Binding GetNetTcpBindingForEndpoint()
        {
            return new NetTcpBinding()
            {
                MaxBufferSize = int.MaxValue,
                ReaderQuotas = XmlDictionaryReaderQuotas.Max,
                MaxReceivedMessageSize = int.MaxValue
            };
        }

        /// <summary>
        /// Gets the endpoint address.
        /// </summary>
        /// <returns>EndpointAddress</returns>
        private EndpointAddress GetEndpointAddress()
        {
            var address = new AddressHeader[]
            {
                AddressHeader.CreateAddressHeader("IsInternalClient", "InternalClient", "true")
            };

            return new EndpointAddress(new Uri(this._wcfConnection.Address), address);
        }
    }
}
