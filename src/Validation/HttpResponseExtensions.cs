using Microsoft.AspNetCore.Http;

namespace IdServer.Validation
{
    /// <summary>
    /// Extension methods for HttpResponse.
    /// </summary>
    public static class HttpResponseExtensions
    {
        /// <summary>
        /// Extension method to set HttpStatusCode.
        /// </summary>
        /// <param name="response">Representing an HttpResponse.</param>
        /// <param name="httpStatusCode">Status code to be set.</param>
        public static void SetHttpStatusCode(this HttpResponse response, int httpStatusCode)
        {
            // The status is applied in OnStarting, just before headers are sent, so it replaces
            // whatever status the token endpoint writes later in the pipeline.
            response.OnStarting(() =>
            {
                response.StatusCode = httpStatusCode;
                return System.Threading.Tasks.Task.CompletedTask;
            });
        }
    }
}
