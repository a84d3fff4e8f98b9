/*
 * Runs a desktop window that logs a user in to a REST dealing service, shows the reply and logs
 * out again, while also serving as a launcher plugin. The constructor binds a list of endpoints to
 * the combo box and starts a session for the "TEST" environment on the shared RestAPI and
 * MainSessionView objects. A login runs from the button through SessionLogin into Callback, which
 * reads the status and headers, stores the tokens and session id, sets RestAPI.LoginState and
 * posts the reply to the controls. Logout sends a request built from the chosen endpoint's logout
 * resource, and LogoutCallback drops the held tokens. Picking another combo entry re-initialises
 * the shared RestAPI with that entry's URL.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DealingRest.RestURI;
using DealingRest.Utils;
using L2.Business.Rest.Comms;
using L2.Business.Rest.Comms.Common;
using L2.Business.Rest.Session;
using L2.Business.Rest.Utils;
using L2.CommonControls;
using L2.GeneralFunctionLibrary;
using L2.GeneralFunctionLibrary.Launcher;
using L2.GeneralFunctionLibrary.Logger;
using RestSharp;
using LoginStates = L2.Business.Rest.Utils.Login.LoginStates;

namespace DealingRest
{
    public partial class LoginFrm : SnapableForm, IL2PluginConfig, IL2DotNetLauncherPlugin2, IL2DotNetLauncherPlugin
    {
        /// <summary>
        /// The name returned by every plugin identity member (UniqueID, DataID) and used to build
        /// the plugin parameters.
        /// </summary>
        private readonly string PLUGIN_NAME = "DealingRest";

        public event EventHandler PluginClosed;

        public const string IgiClientApplication = "spreadbet";

        public const string IgmClientApplication = "cfd";

        public const string LsIgmDemoUri = "https://demo-mps.markets.example/";
        public const string LsIgmProdUri = "https://mps.markets.example/";
        public const string LsIgmTestUri = "https://net-mps.markets.example/";
        public const string LsIgmUaturi = "https://web-mps.markets.example/";
        public const string RestIgmDemoUri = "https://demo-api.broker.example/";
        public const string RestIgmProdUri = "https://api.broker.example/";
        public const string RestIgmTestUri = "https://net-api.broker.example/";
        public const string RestIgmDevUri = "http://net2-api.broker-uk.example/";
        public const string IgmRestUat2Uri = "https://web2-api.broker-uk.example/";
        public const string RestIgmUaturi = "https://web-api.broker.example/";
        /// <summary>
        /// Templates with two placeholders, {0} and {1}, filled by string.Format before use.
        /// </summary>
        public const string IgmTestAppUri = "http://net.markets.example/content/sites/{0}/{1}/appintro_windows.html";
        public const string IgmUatAppUri = "http://web.markets.example/content/sites/{0}/{1}/appintro_windows.html";
        public const string IgmDemoAppUri = "http://demo.markets.example/content/sites/{0}/{1}/appintro_windows.html";
        public const string IgmProdAppUri = "http://markets.example/content/sites/{0}/{1}/appintro_windows.html";

        /// <summary>
        /// {0} fills a path segment and {1} becomes the value of the X-SECURITY-TOKEN query
        /// parameter.
        /// </summary>
        public const string InsightIgmTest = "https://net-marketanalysis.markets.example/marketanalysis/redirect/{0}/?X-SECURITY-TOKEN={1}";
        public const string InsightIgmUat = "https://web-marketanalysis.markets.example/marketanalysis/redirect/{0}/?X-SECURITY-TOKEN={1}";

        public const string IgClientApplication = "ig";

        /// <summary>
        /// Header parameters kept from the last login. LogoutCallback resets all three to null.
        /// </summary>
        private Parameter _ssoToken;
        private Parameter _authCookie;
        private Parameter _clientToken;

        /// <summary>
        /// Taken from RestAPI.Instance, so login state, tokens and the base URL are shared with any
        /// other user of that instance.
        /// </summary>
        private readonly RestAPI _restAPI;

        /// <summary>
        /// The endpoint whose logout resource Logout uses. It is swapped on each combo selection.
        /// </summary>
        private RestEndPoint _restEndPoint;

        private readonly MainSessionView _sessionView;

        public LoginFrm()
        {
            InitializeComponent();

            // This runs before _restAPI is assigned. If binding the combo raises
            // SelectedIndexChanged, the handler's IsHandleCreated check keeps it from touching the
            // still-null _restAPI while the window has no handle.
            CreateRestEndpoints();
            _restAPI = RestAPI.Instance;
            _sessionView = MainSessionView.Instance;
            // The session always starts against the "TEST" entry of the API's environments,
            // whatever endpoint the combo shows.
            var sessionData = new SessionStateModel(_restAPI.Environments["TEST"]);
            _sessionView.InitialiseSession(_restAPI, sessionData);
        }

        public String PersistantObjectData
        {
            get
            {
                // Returns nothing to persist, so no form state is saved between runs.
                return String.Empty;
            }
        }

        #region Implementation of IL2DotnetLauncherPlugin2

        PluginParameters IL2DotNetLauncherPlugin2.CreatePluginParams(object obj, string additionalParameters)
        {
            // Both arguments are ignored. The parameters carry only the plugin name.
            return new PluginParameters(PLUGIN_NAME);
        }

        void IL2DotNetLauncherPlugin2.UpdateParams(object obj)
        {
            /* Ignore */
        }

        #endregion

        #region Implementation of IL2DotnetLauncherPlugin

        string IL2DotNetLauncherPlugin.UniqueID {
            get => PLUGIN_NAME;
        	// Assignments are ignored, so the id always reads back as PLUGIN_NAME.
        	set { }
        }

        PluginParameters IL2DotNetLauncherPlugin.PluginParam
        {
        	set { }
        }

        string IL2DotNetLauncherPlugin.DataID
        {
           get => PLUGIN_NAME;
        }

        /// <summary>
        /// The launcher restores this window's position after a restart but not its size, and lets
        /// it be moved.
        /// </summary>
        bool IL2DotNetLauncherPlugin.RestoreLocationAfterShutdown => true;

        bool IL2DotNetLauncherPlugin.RestoreSizeAfterShutdown => false;

        bool IL2DotNetLauncherPlugin.RepositionAllowed => true;

        public string UniqueID
        {
            get => PLUGIN_NAME;
        }

        public string DataID
        {
            get => PLUGIN_NAME;
        }

        private readonly IL2LocalConfigRepositoryPluginHandle _pluginConfigOptions = new PluginConfigOptions();

        public IL2LocalConfigRepositoryPluginHandle ConfigurationOptions
        {
            get => _pluginConfigOptions;
        }

        System.Drawing.Point IL2DotNetLauncherPlugin.Location => base.Location;

        #endregion

        /// <summary>
        /// Builds the four endpoints shown in the combo. The first has an empty URL and is the
        /// initial selection. The others point at the deal API for two client strings and at the
        /// trade-history service.
        /// </summary>
        private void CreateRestEndpoints()
        {
            var testRestEndPoint = new RestEndPoint(string.Empty);
            var prodRestEndPoint = new RestEndPoint(RestIgmTestUri + "deal/", "vendor=Example Vendor | applicationType=ig | platform=Win7 | deviceType=phone | version=7.10.8858.136", "v2/security/authenticate", "logout", "DealingRest");
            var l2DealerRestEndPoint = new RestEndPoint(RestIgmTestUri + "deal/", "vendor=Example Vendor | applicationType=ig | platform=L2Dealer | version=7.0.97", "security/authenticate/l2dealer", "logout", "L2");
            var tradeHistoryEndpoint = new RestEndPoint("http://is2.test.trading.example/BrokingTradeManager/", string.Empty, "GetSettledHoldingsByAccount", "logout", "BTM");
            var endpoints = new List<RestEndPoint>(3) { testRestEndPoint, prodRestEndPoint, tradeHistoryEndpoint, l2DealerRestEndPoint };

            // Binding through a BindingSource shows each endpoint by its RestUrl. The selected
            // item is read back as a RestEndPoint in CboRestUrlSelectedIndexChanged.
            cboRestURL.DataSource = new BindingSource(endpoints, null);
            _restEndPoint = testRestEndPoint;
            cboRestURL.DisplayMember = "RestUrl";
            cboRestURL.ValueMember = "RestUrl";
        }

        private void BtnLoginClick(object sender, EventArgs e)
        {
            Login();
        }

        private void Login()
        {
            // The text boxes are passed as entered, with no trimming or empty check.
            var loginData = new Login(txtUsername.Text, txtPassword.Text);
            // The button path always asks for SSO, so Callback will look for the X-SECURITY-TOKEN
            // header.
            Login(loginData, true);
        }

        private void Login(Login loginData, bool useSSO)
        {
            try
            {
                // Set before the call because Callback reads _useSSO to decide whether to take the
                // security token.
                UseSso = useSSO;
                // The call is synchronous. Its result goes straight to Callback with no async
                // handle, so Callback runs on the UI thread here.
                var restResponse = _sessionView.SessionLogin(loginData);
                Callback(restResponse, null);
            }
            catch (Exception ex)
            {
                // A thrown login leaves the state at NotLoggedIn and shows the error in the window.
                _restAPI.LoginState = LoginStates.NotLoggedIn;
                txtResponse.Text = ex.Message;
            }
        }

        private void Logout()
        {
            try
            {
                // A logout request is sent only from LoggedIn or TradeHistoryLoggedIn. In any
                // other state the button does nothing.
                if (_restAPI.LoginState == LoginStates.LoggedIn || _restAPI.LoginState == LoginStates.TradeHistoryLoggedIn)
                {
                    // _restEndPoint starts as the combo's first endpoint and follows later selections.
                    _restAPI.Logout(LogoutCallback, _restAPI.GenerateRequest(_restEndPoint.RestLogoutResource, Method.GET, DataFormat.Json, true));
                    // The state is set to NotLoggedIn as soon as the request is handed to Logout,
                    // without waiting for LogoutCallback.
                    _restAPI.LoginState = LoginStates.NotLoggedIn;
                }
            }
            catch (Exception ex)
            {
                txtResponse.Text = ex.Message;
            }
        }

        private void LogoutCallback(IRestResponse<LoginResponse> response)
        {
            // The tokens are dropped whatever the outcome, so a failed logout still leaves no
            // tokens held by this form.
            _clientToken = _authCookie = _ssoToken = null;

            if (response.ResponseStatus == ResponseStatus.Completed)
            {
                // Control updates are posted with BeginInvoke so they run on the UI thread. The
                // handle check avoids posting to a window that has not been created.
                if (IsHandleCreated)
                    BeginInvoke((MethodInvoker)delegate
                                                         {
                                                             lblSSOtokenData.Text = lblStatusData.Text = txtResponse.Text = string.Empty;
                                                         });
            }
            else
            {
                // A non-completed response becomes a RestErrorArgs message. Error gets the enum
                // name "Error". Time-outs and aborts get a fixed server-unavailable text.
                if (response.ResponseStatus == ResponseStatus.Error)
                {
                    var restResponse = new RestResponse<RestErrorArgs>();
                    var errorDetails = new RestErrorArgs(ResponseStatus.Error.ToString());
                    restResponse.Data = errorDetails;

                    FailedCallback(restResponse);
                }

                else
                {
                    var restResponse = new RestResponse<RestErrorArgs>();
                    var errorDetails = new RestErrorArgs("Server Unavailale Error");
                    restResponse.Data = errorDetails;
                    FailedCallback(restResponse);
                }
            }
        }

        /// <summary>
        /// Receives error responses from LogoutCallback and from RestAPI, which is given it in
        /// Initialise.
        /// </summary>
        public void FailedCallback(IRestResponse<RestErrorArgs> message)
        {
        }

        private void Callback(IRestResponse<LoginResponse> restResponse, RestRequestAsyncHandle asyncHandle)
        {            
            // A transport error, time-out or abort stops here. Data is not read and no tokens are
            // taken.
            if (restResponse.ResponseStatus != ResponseStatus.Completed)
            {
                if (IsHandleCreated)
                    BeginInvoke((MethodInvoker)delegate
                                                           {
                                                               txtResponse.Text = restResponse.ErrorMessage;
                                                           });
                _restAPI.LoginState = LoginStates.NotLoggedIn;
                return;
            }
            // Status values accepted here are empty, AUTHENTICATED and the two preferred-account
            // ones. Any other value, such as a refusal, goes to the else branch and sets
            // NotLoggedIn.
            if (string.IsNullOrEmpty(restResponse.Data.authenticationStatus) || !string.IsNullOrEmpty(restResponse.Data.authenticationStatus) && (restResponse.Data.authenticationStatus == "AUTHENTICATED" 
                || restResponse.Data.authenticationStatus == "MISSING_PREFERRED_ACCOUNT" || restResponse.Data.authenticationStatus == "DISABLED_PREFERRED_ACCOUNT"))
            {
                // If Headers is not a List<Parameter>, the cast gives null and no token or state
                // is taken in this block.
                var headers = restResponse.Headers as List<Parameter>;

                if (headers != null)
                {
                    // List.Find returns null when no "CST" header is present, so ClientToken can
                    // end up null.
                    _restAPI.ClientToken = headers.Find(p=>p.Name == "CST");

                    // The preferred-account statuses keep the CST header but take no security
                    // token and leave the state unchanged here.
                    if((string.IsNullOrEmpty(restResponse.Data.authenticationStatus) || !string.IsNullOrEmpty(restResponse.Data.authenticationStatus) && restResponse.Data.authenticationStatus == "AUTHENTICATED"))
                    {
                        if (_useSSO)
                        {
                            _ssoToken = _restAPI.SSOToken = headers.Find(p => p.Name == "X-SECURITY-TOKEN");
                            // Logs only whether the token arrived, not its value.
                            Logger.LogDebug(string.Format("SSoToken received={0}", _ssoToken != null));
                        }
                        if (_ssoToken != null && _useSSO)
                        {
                            // The token text goes to both JSessionIdRaw and JSessionId. Only
                            // JSessionId is shortened below, so Raw keeps the full value.
                            restResponse.Data.jSessionId = JSessionIdRaw = JSessionId = _ssoToken.Value as string;
                        }
                        else if (_authCookie != null)
                        {
                            restResponse.Data.jSessionId = JSessionId = _authCookie.Value as string;
                        }
                        UseSso = _useSSO;
                        _restAPI.LoginState = LoginStates.LoggedIn;
                    }  
                }
            }
            else
            {
                _restAPI.LoginState = LoginStates.NotLoggedIn;    
            }
            // Caps the session id at 52 characters. For example, a 60-character token leaves
            // JSessionId as its first 52 characters, while JSessionIdRaw still holds all 60.
            if (restResponse.Data.jSessionId != null && restResponse.Data.jSessionId.Length > 52)
            {
                restResponse.Data.jSessionId = JSessionId = restResponse.Data.jSessionId.Substring(0, 52);
            }

            // This runs after the block above and has the last word on state. An empty status in a
            // successful answer counts as AUTHENTICATED, as it does above; in a refused one (such as
            // 401) it ends as NotLoggedIn. The two preferred-account statuses skip this line, so
            // they keep the state held before the call.
            if (string.IsNullOrEmpty(restResponse.Data.authenticationStatus) || !string.IsNullOrEmpty(restResponse.Data.authenticationStatus) && (restResponse.Data.authenticationStatus != "MISSING_PREFERRED_ACCOUNT" && restResponse.Data.authenticationStatus != "DISABLED_PREFERRED_ACCOUNT"))
                _restAPI.LoginState = restResponse.Data.authenticationStatus == "AUTHENTICATED" || string.IsNullOrEmpty(restResponse.Data.authenticationStatus) && restResponse.IsSuccessful ? LoginStates.LoggedIn : LoginStates.NotLoggedIn;

            if (IsHandleCreated)
                BeginInvoke((MethodInvoker)delegate
                                               {
                                                   // The label shows the SSO token value, or empty text
                                                   // when no token is held.
                                                   lblSSOtokenData.Text = _ssoToken != null && _ssoToken.Value != null ? _ssoToken.Value.ToString() : string.Empty;
                                                   // Shows the numeric code followed by its
                                                   // description, such as "200 OK".
                                                   lblStatusData.Text = string.Format("{0} {1}", (int)restResponse.StatusCode, restResponse.StatusDescription);
                                                   txtResponse.Text = restResponse.Content;
                                               });
        }

        /// <summary>
        /// Backing field for JSessionIdRaw, which is set only when an SSO token was received.
        /// </summary>
        private string _jSessionIdRaw;

        /// <summary>
        /// Read-only from outside. Only Callback assigns it.
        /// </summary>
        public string JSessionIdRaw
        {
            get { return _jSessionIdRaw; }
            private set { _jSessionIdRaw = value; }
        }

        /// <summary>
        /// Backing field for JSessionId, which may be truncated to 52 characters.
        /// </summary>
        private string _jSessionId;

        public string JSessionId
        {
            get { return _jSessionId; }
            private set { _jSessionId = value; }
        }

        private bool _useSSO;

        /// <summary>
        /// Mirrors _useSSO. Login sets it before each call, and Callback reads the field directly.
        /// </summary>
        protected bool UseSso
        {
            get { return _useSSO; }
            set { _useSSO = value; }
        }

        private void LoginFrmFormClosing(object sender, FormClosingEventArgs e)
        {
            // With no subscribers, the form closes normally. With any subscriber, the close is
            // cancelled and the handlers decide what happens.
            if (PluginClosed != null)
            {
                e.Cancel = true;
                foreach (EventHandler eh in PluginClosed.GetInvocationList())
                {
                    // Delegate BeginInvoke runs each handler on a thread-pool thread, not the UI
                    // thread; PluginClosedHelper completes it with EndInvoke.
                    eh.BeginInvoke(sender, e, PluginClosedHelper.EndHandler, eh);
                }
            }
        }

        private void btnLogout_Click(object sender, EventArgs e)
        {
            Logout();
        }

        private void CboRestUrlSelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsHandleCreated)
            {
                // The selected item is read by index from the bound list. The cast yields null for
                // anything that is not a RestEndPoint.
                _restEndPoint = cboRestURL.Items[cboRestURL.SelectedIndex] as RestEndPoint;
                // The API is re-initialised with the selected URL but always with the fixed
                // L2Dealer client string, whichever endpoint is chosen.
                if (_restEndPoint != null) _restAPI.Initialise(_restEndPoint.RestUrl, FailedCallback, "vendor=Example Vendor | applicationType=ig | platform=L2Dealer | version=7.0.97");
            }
        }

        private void btnTrades_Click(object sender, EventArgs e)
        {
            // Only the state changes; no request is sent. This state lets Logout go ahead.
            _restAPI.LoginState = LoginStates.TradeHistoryLoggedIn;
        }
    }
}
