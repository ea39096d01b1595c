using System;

namespace IdServer.Exceptions
{
    /// <summary>
    /// Thrown when the BIS client proxy WCF service gives no usable answer.
    /// </summary>
    public class WCFException : Exception, ICustomException
    {
        /// <summary>
        /// Initializes new instance of <see cref="WCFException"/>.
        /// </summary>
        /// <param name="error">The error text.</param>
        /// <param name="message">The message.</param>
        public WCFException(string error, string message) : base(message)
        {
            Error = error;
        }

        /// <inheritdoc/>
        public string Error { get; }
    }
}
