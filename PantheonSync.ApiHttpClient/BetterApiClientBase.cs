/*
 * Sends a typed request object by HTTP POST to a route under a given base address and reads the
 * reply back as a typed object. It uses Basic authentication built from the class's two credential
 * fields. Derived classes call MakeRequest with the formats they need. Each call creates and
 * disposes its own HttpClient, so calls share no connection state.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace PantheonSync.ApiHttpClient
{
    public abstract class BetterApiClientBase
    {
        #region Private Fields

        private readonly string _API_USERNAME = "<API_USERNAME>";

        private readonly string _API_PASSWORD = "<API_PASSWORD>";

        #endregion Private Fields

        #region Protected Constructors

        protected BetterApiClientBase()
        {
        }

        #endregion Protected Constructors

        #region Public Methods

        /// <summary>
        /// Both format arguments must be exactly "xml" or "json", and the match is case-sensitive.
        /// Any other value throws ArgumentException before a request is sent.
        /// </summary>
        public async Task<TResponse> MakeRequest<TRequest, TResponse>(TRequest request, string apiBaseAddress, string requestRoute, string requestFormat = "json", string responseFormat = "json")
        {
            // This default value (null or zero) is returned when the status code is not a success,
            // because no exception is raised for error statuses.
            TResponse responseData = default(TResponse);
            using (HttpClient apiClient = new HttpClient())
            {

                // set access credential
                byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(_API_USERNAME + ":" + _API_PASSWORD);

                // Setup client defaults
                apiClient.BaseAddress = new Uri(apiBaseAddress);
                apiClient.DefaultRequestHeaders.Accept.Clear();

                // Set Accepted Response Format
                if (responseFormat == "xml")
                {
                    apiClient.DefaultRequestHeaders.Accept.Add(
                        new MediaTypeWithQualityHeaderValue("application/xml"));
                }
                else if (responseFormat == "json")
                {
                    apiClient.DefaultRequestHeaders.Accept.Add(
                        new MediaTypeWithQualityHeaderValue("application/json"));
                }
                else
                {
                    throw new ArgumentException(string.Format("Unknown response format: {0}", responseFormat));
                }

                // The header value is the Base64 of the UTF-8 "username:password" pair. For
                // example, "a:b" becomes "YTpi".
                apiClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", System.Convert.ToBase64String(byteArray));
                // Set Request Format
                HttpResponseMessage response = null;
                // The request format only selects how the body is serialized, while the Accept
                // header set above governs the reply.
                if (requestFormat == "xml")
                {
                    response = await apiClient.PostAsXmlAsync(requestRoute, request);
                }
                else if (requestFormat == "json")
                {
                    response = await apiClient.PostAsJsonAsync(requestRoute, request);
                }
                else
                {
                    throw new ArgumentException(string.Format("Unknown request format: {0}", requestFormat));
                }

                if (response.IsSuccessStatusCode)
                {
                    responseData = await response.Content.ReadAsAsync<TResponse>();
                }

                return responseData;
            }
        }

        #endregion Public Methods
    }
}
