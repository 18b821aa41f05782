/*
 * Sends authenticated HTTP calls to an API and turns the answer into a typed result, using two
 * credential fields that derived classes can set. MakeRequest POSTs a request object serialised as
 * JSON or XML, and MakeGetRequest issues a GET. Each call builds a fresh HttpClient with the base
 * address, a 20-minute timeout, one Accept type and a Basic Authorization header made from the two
 * fields. A status code that is not a success is not thrown; the call returns default(TResponse).
 * Nothing is retried and no state is kept between calls.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace PantheonSync.ApiHttpClient
{
    public abstract class ApiClientBase
    {
        /// <summary>
        /// These are read each time a request is built, so the values held when a call starts are
        /// the ones sent; they are protected so derived classes can assign them.
        /// </summary>
        protected string _API_USERNAME;
        protected string _API_PASSWORD;

        /// <summary>
        /// Only the exact lowercase strings "json" and "xml" are accepted. An unknown
        /// responseFormat throws ArgumentException before anything is sent, and an unknown
        /// requestFormat throws after the headers are set but still before sending.
        /// </summary>
        public async Task<TResponse> MakeRequest<TRequest, TResponse>(TRequest request, string apiBaseAddress, string requestRoute, string requestFormat = "json", string responseFormat = "json")
        {
            TResponse responseData = default(TResponse);

            using (HttpClient apiClient = new HttpClient())
            {
                //we're going to package up some authentication credentials that the API will verify before allowing the API method to execute
                byte[] byteArray = Encoding.UTF8.GetBytes(string.Format("{0}:{1}", _API_USERNAME, _API_PASSWORD));

                apiClient.BaseAddress = new Uri(apiBaseAddress);
                apiClient.DefaultRequestHeaders.Accept.Clear();
                apiClient.Timeout = TimeSpan.FromMinutes(20);
                if (responseFormat == "xml")
                {
                    apiClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));
                }
                else if (responseFormat == "json")
                {
                    apiClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                }
                else { throw new ArgumentException(string.Format("Unknown response format: {0}", responseFormat)); }
                // The Basic scheme sends the UTF-8 bytes of "user:password" in Base64; for
                // example, user a with password b gives "a:b" and the header value "Basic YTpi".
                apiClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));

                HttpResponseMessage response = null;
                if (requestFormat == "xml") { response = await apiClient.PostAsXmlAsync(requestRoute, request); }
                else if (requestFormat == "json") { response = await apiClient.PostAsJsonAsync(requestRoute, request); }
                else { throw new ArgumentException(string.Format("Unknown request format: {0}", requestFormat)); }

                // On a status that is not a success, the caller gets default(TResponse): null for
                // reference types and zero values for value types, with no status code.
                if (response.IsSuccessStatusCode)
                {
                    // ReadAsAsync picks a formatter from the response content type, so an XML or a
                    // JSON body is read to match.
                    responseData = await response.Content.ReadAsAsync<TResponse>();
                }

                return responseData;
            }
        }

        public async Task<TResponse> MakeGetRequest<TResponse>(string apiBaseAddress, string requestRoute, string requestFormat = "json", string responseFormat = "json")
        {
            TResponse responseData = default(TResponse);

            using (HttpClient apiClient = new HttpClient())
            {
                //we're going to package up some authentication credentials that the API will verify before allowing the API method to execute
                byte[] byteArray = Encoding.UTF8.GetBytes(string.Format("{0}:{1}", _API_USERNAME, _API_PASSWORD));

                apiClient.BaseAddress = new Uri(apiBaseAddress);
                apiClient.DefaultRequestHeaders.Accept.Clear();
                apiClient.Timeout = TimeSpan.FromMinutes(20);

                // Unlike MakeRequest, any format string is accepted here and placed into the media
                // type; for example, "csv" gives application/csv. requestFormat is never read,
                // since a GET sends no body.
                apiClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue($"application/{responseFormat}"));

                apiClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));

                using (HttpResponseMessage response = await apiClient.GetAsync(requestRoute))
                {
                    if (response.IsSuccessStatusCode)
                    {
                        // An XML answer goes through the formatters, as in MakeRequest.
                        if (responseFormat == "xml")
                        {
                            return await response.Content.ReadAsAsync<TResponse>();
                        }

                        // Any format other than xml is read as JSON, streamed from the body
                        // through a Newtonsoft serializer rather than the formatters, and an
                        // unparsable body surfaces as the serializer's exception.
                        using (JsonTextReader reader = new JsonTextReader(new StreamReader(await response.Content.ReadAsStreamAsync())))
                        {
                            JsonSerializer serializer = new JsonSerializer();

                            try
                            {
                                return serializer.Deserialize<TResponse>(reader);
                            }
                            catch (Exception ex)
                            {
                                throw ex;
                            }
                        }
                    }
                }

                // This is reached only when the status is not a success.
                return responseData;
            }
        }

    }
}
