using BISClientProxy;
using System;

namespace IdServer.Exceptions
{
    /// <summary>
    /// Thrown when the security system rejects a logon.
    /// </summary>
    public class LogonException : Exception, ICustomException
    {
        /// <summary>
        /// Initializes new instance of <see cref="LogonException"/>.
        /// </summary>
        /// <param name="logonResult">The logon result.</param>
        /// <param name="error">The error text.</param>
        /// <param name="message">The message.</param>
        public LogonException(ELogonResult logonResult, string error, string message) : base(message)
        {
            LogonResult = logonResult;
            Error = error;
        }

        /// <summary>
        /// Gets the logon result.
        /// </summary>
        public ELogonResult LogonResult { get; }

        /// <inheritdoc/>
        public string Error { get; }
    }
}
