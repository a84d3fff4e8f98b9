// Stand-in for the platform's REST client core shared by RestAPI and STPAdminRestAPI (L2.Business.Rest).
using System;
using System.Collections.Generic;
using L2.Business.Rest.Comms;
using L2.Business.Rest.Utils.Login;
using RestSharp;
using Environment = L2.Business.Rest.Session.Environment;

namespace L2.Business.Rest
{
    /// <summary>
    /// A RestSharp client on one environment. The session tokens and login state are shared by
    /// every client, so requests of any of them carry the CST and X-SECURITY-TOKEN of the session.
    /// </summary>
    public abstract class RestApiBase
    {
        private static readonly Dictionary<string, Environment> _environments = new Dictionary<string, Environment>
        {
            { "TEST", new Environment("TEST", Environment.ServerUrl) },
            { "STP", new Environment("STP", Environment.ServerUrl) }
        };

        private static LoginStates _loginState = LoginStates.NotLoggedIn;
        private static Parameter _clientToken;
        private static Parameter _ssoToken;
        private readonly string _environmentName;
        private RestClient _client;
        private Action<IRestResponse<RestErrorArgs>> _failedCallback;

        protected RestApiBase(string environmentName)
        {
            _environmentName = environmentName;
            Initialise(null, null, null);
        }

        /// <summary>Known environments by name, all built on <see cref="Environment.ServerUrl"/>.</summary>
        public Dictionary<string, Environment> Environments => _environments;

        public LoginStates LoginState { get => _loginState; set => _loginState = value; }

        /// <summary>The CST header of the session.</summary>
        public Parameter ClientToken { get => _clientToken; set => _clientToken = value; }

        /// <summary>The X-SECURITY-TOKEN header of the session.</summary>
        public Parameter SSOToken { get => _ssoToken; set => _ssoToken = value; }

        /// <summary>
        /// Points the client at <paramref name="url"/>; a relative or empty URL is taken against
        /// this client's environment. <paramref name="failedCallback"/> hears of sends that fail.
        /// </summary>
        public void Initialise(string url, Action<IRestResponse<RestErrorArgs>> failedCallback, string userAgent)
        {
            var baseUri = new Uri(_environments[_environmentName].RestUrl);
            var client = new RestClient(string.IsNullOrEmpty(url) ? baseUri : new Uri(baseUri, url));
            if (!string.IsNullOrEmpty(userAgent)) client.UserAgent = userAgent;
            _client = client;
            _failedCallback = failedCallback;
        }

        public DealingRestRequest GenerateRequest(string resource, Method method, DataFormat format, bool addTokens)
        {
            return GenerateRequest(resource, method, format, null, addTokens);
        }

        /// <summary>Builds a request with <paramref name="body"/> (if any) and, if asked, the session headers.</summary>
        public DealingRestRequest GenerateRequest(string resource, Method method, DataFormat format, object body, bool addTokens)
        {
            var request = new DealingRestRequest(resource, method, format);
            if (body != null) request.AddBody(body);
            if (addTokens)
            {
                if (_clientToken?.Value != null) request.AddHeader("CST", _clientToken.Value.ToString());
                if (_ssoToken?.Value != null) request.AddHeader("X-SECURITY-TOKEN", _ssoToken.Value.ToString());
            }
            return request;
        }

        /// <summary>Sends <paramref name="request"/> and hands the typed answer to <paramref name="callback"/> on a pool thread.</summary>
        public RestRequestAsyncHandle ASyncGenericSend<T>(IRestRequest request, Action<IRestResponse<T>, RestRequestAsyncHandle> callback)
        {
            return _client.ExecuteAsync<T>(request, (response, handle) =>
            {
                if (response.ResponseStatus != ResponseStatus.Completed && _failedCallback != null)
                    _failedCallback(new RestResponse<RestErrorArgs> { ResponseStatus = response.ResponseStatus, Data = new RestErrorArgs(response.ErrorMessage ?? response.ResponseStatus.ToString(), response.ErrorException) });
                callback(response, handle);
            });
        }

        /// <summary>Sends the logout request; the tokens are left as they are.</summary>
        public void Logout(Action<IRestResponse<Utils.LoginResponse>> callback, IRestRequest request)
        {
            ASyncGenericSend<Utils.LoginResponse>(request, (response, handle) => callback(response));
        }

        /// <summary>Sends <paramref name="request"/> and waits for the typed answer.</summary>
        internal IRestResponse<T> Send<T>(IRestRequest request) where T : new()
        {
            return _client.Execute<T>(request);
        }
    }
}
