/*
 * Posts a request object as JSON to a versioned synchronization API route and returns the typed
 * answer, turning failures into a default result. GetData builds the route from build, revision,
 * concept and action, reads the base address from app settings, and sends a Basic Authorization
 * header built from two fixed credential fields. A success status is deserialised. A failure
 * status, an HTTP error or any other exception while sending or reading yields default(TResponse),
 * and each caught exception leads to a call on the logging service supplied at construction.
 */
using PantheonApi.Contracts.ServiceContracts;
using PantheonApi.Common;
using System;
using System.Text;
using System.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace PantheonSync.ApiHttpClient
{
    public abstract class RaApiClientBase
    {
        /// <summary>
        /// These are private and readonly, so every call from any derived class sends this same
        /// pair.
        /// </summary>
        private readonly string _API_USERNAME = "API_USERNAME_PLACEHOLDER";
        private readonly string _API_PASSWORD = "API_PASSWORD_PLACEHOLDER";

        /// <summary>
        /// Because this constructor is private, derived classes cannot reach it and must chain to
        /// the constructor that takes an ILoggingService.
        /// </summary>
        private RaApiClientBase() { }//no default constructor 

        public RaApiClientBase(ILoggingService loggingService)
        {
            _log = loggingService;
        }

        private ILoggingService _log { get; set; }
        
        public async Task<TResponse> GetData<TRequest,TResponse>(TRequest request, int masterSiteId, int build, int revision, string conceptName, string actionName)
        {
            // The key is read on every call; if it is missing, new Uri(null) below throws
            // ArgumentNullException outside the try, so that error reaches the caller instead of
            // being logged.
            string apiBaseAddress = ConfigurationManager.AppSettings["synchronizationApiBaseAddress"];
            string apiRoot = "api";
            // For example, build 5, revision 2, concept Site and action Sync give
            // api/b5/r2/Site/Sync, which is resolved against the base address.
            string apiRoute = string.Format("{0}/b{1}/r{2}/{3}/{4}", apiRoot, build.ToString(), revision.ToString(), conceptName, actionName);
            SystemVersionHelper.GetFormattedValue(build, revision);
            TResponse responseData = default(TResponse);            

            using (HttpClient apiClient = new HttpClient())
            {
                //we're going to package up some authentication credentials that the API will verify before allowing the API method to execute

                byte[] byteArray = Encoding.UTF8.GetBytes(string.Format("{0}:{1}",_API_USERNAME,_API_PASSWORD));

                apiClient.BaseAddress = new Uri(apiBaseAddress);
                apiClient.DefaultRequestHeaders.Accept.Clear();
                apiClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                apiClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));

                // No Timeout is set, so HttpClient's default of 100 seconds applies; when it
                // expires, a TaskCanceledException is raised and lands in the general catch below.
                try
                {

                    HttpResponseMessage response = await apiClient.PostAsJsonAsync(apiRoute, request);

                    if (response.IsSuccessStatusCode)
                    {
                        responseData = await response.Content.ReadAsAsync<TResponse>();
                    }

                    return responseData;
                }
                catch (HttpRequestException hre)
                {

                    // Collects the message, source, target site and stack trace, then appends the
                    // same four items for the inner exception when there is one.
                    string excepMsg = string.Format("MESSAGE:{0} \n\nSOURCE:{1} \n\nTARGET SITE:{2} \n\nSTACK TRACE:{3}",
                        hre.Message, hre.Source, hre.TargetSite, hre.StackTrace);

                    if (hre.InnerException != null)
                    {
                        excepMsg += string.Format("\n\n\n***INNER EXCEPTION*** \n\nMESSAGE:{0} \n\nSOURCE:{1} \n\nTARGET SITE:{2} \n\nSTACK TRACE:{3}",
                            hre.InnerException.Message, hre.InnerException.Source, hre.InnerException.TargetSite, hre.InnerException.StackTrace);
                    }
                    
                    //for now, we are catching HTTP errors here so that synchronize data calls to SME Lite don't crap out
                    //when the site is not set up, and just log the HTTP error
                    //access denied by this call is anticipated and expected
                    await _log.LogSomething();

                    // Returning default(TResponse) makes a failed call look to the caller the same
                    // as a status that is not a success.
                    return default(TResponse);
                }
                catch (Exception ex)
                {

                    string excepMsg = string.Format("MESSAGE:{0} \n\nSOURCE:{1} \n\nTARGET SITE:{2} \n\nSTACK TRACE:{3}",
                        ex.Message, ex.Source, ex.TargetSite, ex.StackTrace);

                    // Same layout as the HTTP branch, applied to any other exception, including a
                    // timeout or a body that cannot be deserialised.
                    if (ex.InnerException != null)
                    {
                        excepMsg += string.Format("\n\n\n***INNER EXCEPTION*** \n\nMESSAGE:{0} \n\nSOURCE:{1} \n\nTARGET SITE:{2} \n\nSTACK TRACE:{3}",
                            ex.InnerException.Message, ex.InnerException.Source, ex.InnerException.TargetSite, ex.InnerException.StackTrace);
                    }
                    
                    await _log.LogSomething();
                    return default(TResponse);
                }
            }
        }

    }
}
