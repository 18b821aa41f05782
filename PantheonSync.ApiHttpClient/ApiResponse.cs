using System.Collections.Generic;

namespace PantheonSync.ApiHttpClient
{
    /// <summary>
    /// Represents Pantheon's standard way of wrapping all data that the API returns
    /// </summary>
    /// <typeparam name="TResponse">The underlying return type</typeparam>
    public class ApiResponse<TResponse>
    {
        /// <summary>
        /// Carries the payload of type TResponse; HasErrors and ErrorMessages travel beside it in
        /// the same body.
        /// </summary>
        public TResponse ResponseData { get; set; }
        public bool HasErrors { get; set; }
        public IEnumerable<string> ErrorMessages { get; set; }
    }
}
