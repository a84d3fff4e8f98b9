// Stand-in for the platform's REST messaging types: DealingRestRequest, Request<T>, Rerequester<T>,
// GenericResponse<T>, RestErrorArgs, IRestHandler.
using System;
using L2.Business.Rest.Utils;
using RestSharp;

namespace L2.Business.Rest.Comms
{
    /// <summary>A request built by <see cref="RestApiBase.GenerateRequest(string, Method, DataFormat, object, bool)"/>.</summary>
    public class DealingRestRequest : RestRequest
    {
        public DealingRestRequest(string resource, Method method, DataFormat format) : base(resource, method, format) { }
    }

    /// <summary>A request with the client and callback it was sent with, kept so it can be sent again.</summary>
    public class Request<T>
    {
        public Request(RestApiBase restApi, IRestRequest request, Action<IRestResponse<GenericResponse<T>>, RestRequestAsyncHandle> callback)
        {
            RestApi = restApi;
            RestRequest = request;
            Callback = callback;
        }

        public RestApiBase RestApi { get; }
        public IRestRequest RestRequest { get; }
        public Action<IRestResponse<GenericResponse<T>>, RestRequestAsyncHandle> Callback { get; }
    }

    /// <summary>Keeps the last request of each payload type.</summary>
    public static class Rerequester<T>
    {
        private static Request<T> _request;

        public static void AddRequest(Request<T> request) => _request = request;

        public static void DeleteRequest() => _request = null;
    }

    /// <summary>The service's answer envelope: success flag, error, global errors and payload.</summary>
    public class GenericResponse<T> : ResponseBase
    {
        public T payload { get; set; }
    }

    /// <summary>A failure told to error listeners.</summary>
    public class RestErrorArgs : EventArgs
    {
        public RestErrorArgs(string message) : this(message, null) { }

        public RestErrorArgs(Exception exception) : this(exception?.Message, exception) { }

        public RestErrorArgs(string message, Exception exception)
        {
            Message = message;
            Exception = exception;
        }

        public string Message { get; }
        public Exception Exception { get; }
    }

    /// <summary>A handler sending requests through a REST client.</summary>
    public interface IRestHandler
    {
        bool IsloggedIn { get; }
    }
}
