namespace IdServer.User
{
    /// <summary>
    /// Represents the operator info.
    /// </summary>
    public class OperatorInfo : IUserInfo
    {
        /// <inheritdoc/>
        public string UserName { get; set; }

        /// <inheritdoc/>
        public string SessionId { get; set; }
    }
}
