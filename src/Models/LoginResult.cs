namespace IdServer.Models
{
    /// <summary>
    /// Represents response for login.
    /// </summary>
    public class LoginResult
    {
        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets the redirect url.
        /// </summary>
        public string RedirectUrl { get; set; }

        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        public string error { get; set; }

        /// <summary>
        /// Gets or sets the error description.
        /// </summary>
        public string error_description { get; set; }

        /// <summary>
        /// Gets or sets the error code.
        /// </summary>
        public string error_code { get; set; }
    }
}
