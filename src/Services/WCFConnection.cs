namespace IdServer.Services
{
    /// <summary>
    /// Represents WCF connection object.
    /// </summary>
    public class WCFConnection
    {
        /// <summary>
        /// Gets or sets the WCF string.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Gets or sets the timeout in seconds.
        /// </summary>
        public int TimeOutSeconds { get; set; }
    }
}
