// Stand-in for LORROTEC.L2.FrontEnd.DealingRest.Exceptions (the dealing REST client library's error type).
using System;
using RestSharp;

namespace LORROTEC.L2.FrontEnd.DealingRest.Exceptions
{
    /// <summary>
    /// Thrown by the services' End methods for a non-OK answer, or an OK answer carrying errors.
    /// </summary>
    /// <typeparam name="T">The error body read from the answer.</typeparam>
    public class RestfulException<T> : Exception
    {
        public RestfulException(IRestResponse restResponse, T errorResponse)
            : base("Dealing REST call failed: " + (int)restResponse.StatusCode + " " + restResponse.StatusDescription, restResponse.ErrorException)
        {
            RestResponse = restResponse;
            ErrorResponse = errorResponse;
        }

        /// <summary>The whole HTTP answer (status, content, transport error).</summary>
        public IRestResponse RestResponse { get; }

        /// <summary>The error body, or default when the answer had none.</summary>
        public T ErrorResponse { get; }
    }
}
