// Stand-in for the platform's REST session: Environment, SessionStateModel, MainSessionView, Login, Config.
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using L2.Business.Rest.Comms;
using L2.Business.Rest.Utils;
using L2.Business.Rest.Utils.Login;
using RestSharp;

namespace L2.Business.Rest.Session
{
    /// <summary>A named service environment and its base URL.</summary>
    public class Environment
    {
        public Environment(string name, string restUrl)
        {
            Name = name;
            RestUrl = restUrl;
        }

        /// <summary>The server address: app setting ServerUrl, default http://127.0.0.1:5087/, always ending with '/'.</summary>
        public static string ServerUrl
        {
            get
            {
                var url = ConfigurationManager.AppSettings["ServerUrl"];
                url = string.IsNullOrWhiteSpace(url) ? "http://127.0.0.1:5087/" : url.Trim();
                return url.EndsWith("/") ? url : url + "/";
            }
        }

        public string Name { get; }
        public string RestUrl { get; }
    }

    /// <summary>The session's environment and rights.</summary>
    public class SessionStateModel
    {
        public SessionStateModel(Environment environment)
        {
            SessionEnvironment = environment;
        }

        public Environment SessionEnvironment { get; set; }

        public bool CanCorrectTrade => MainSessionView.CanCorrectTrade;
    }

    /// <summary>The login body.</summary>
    public class Login
    {
        public Login(string identifier, string password)
        {
            this.identifier = identifier;
            this.password = password;
        }

        public string identifier { get; set; }
        public string password { get; set; }
    }

    public static class Config
    {
        public enum TradeStatus
        {
            Settled,
            Unsettled
        }
    }

    /// <summary>The session: logs in and keeps the tokens, the user, its rights and accounts.</summary>
    public class MainSessionView
    {
        private RestAPI _restApi = RestAPI.Instance;

        public static MainSessionView Instance { get; } = new MainSessionView();

        public static SessionStateModel SessionState { get; private set; } = new SessionStateModel(RestAPI.Instance.Environments["TEST"]);
        public static List<AccountDetails> Accounts { get; private set; } = new List<AccountDetails>();
        public static string UserName { get; private set; } = string.Empty;
        public static bool IsIGUser { get; private set; }
        public static bool IsBetInputUser { get; private set; }
        public static bool HasPhysicalSubAccounts { get; private set; }
        public static bool CanCorrectTrade { get; private set; }

        /// <summary>Sets the client and environment the session uses.</summary>
        public void InitialiseSession(RestAPI restApi, SessionStateModel sessionState)
        {
            _restApi = restApi;
            SessionState = sessionState;
            restApi.Initialise(sessionState.SessionEnvironment.RestUrl, null, null);
        }

        /// <summary>Posts the login and waits; an authenticated answer fills the tokens, the user and accounts.</summary>
        public IRestResponse<LoginResponse> SessionLogin(Login login)
        {
            var response = _restApi.Send<LoginResponse>(_restApi.GenerateRequest("session", Method.POST, DataFormat.Json, login, false));
            var data = response.Data;
            if (response.StatusCode == HttpStatusCode.OK && data?.authenticationStatus == "AUTHENTICATED")
            {
                _restApi.ClientToken = response.Headers.FirstOrDefault(p => p.Name == "CST");
                _restApi.SSOToken = response.Headers.FirstOrDefault(p => p.Name == "X-SECURITY-TOKEN");
                _restApi.LoginState = LoginStates.LoggedIn;
                UserName = data.userName ?? login.identifier;
                IsIGUser = data.isIGUser;
                IsBetInputUser = data.isBetInputUser;
                HasPhysicalSubAccounts = data.hasPhysicalSubAccounts;
                CanCorrectTrade = data.canCorrectTrade;
                Accounts = data.accounts ?? new List<AccountDetails>();
            }
            return response;
        }
    }
}
