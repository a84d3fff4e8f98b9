/*
 * Invokes the private LoginFrm.Callback by reflection with hand-made RestSharp answers. It checks
 * RestAPI.Instance.LoginState, the stored CST and SSO tokens, and the session id cut from the SSO
 * token. RestAPI is shared through Instance, so the tokens captured when the class is built are
 * put back in Dispose, which xUnit calls after each test.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using L2.Business.Rest.Comms;
using L2.Business.Rest.Utils;
using L2.Business.Rest.Utils.Login;
using RestSharp;
using Xunit;

namespace DealingRest.Tests
{
    /// <summary>The login state rules of LoginFrm.Callback, fed hand-built answers.</summary>
    public class LoginCallbackTests : IDisposable
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly RestAPI _api = RestAPI.Instance;
        private readonly LoginFrm _form = new LoginFrm();
        /// <summary>
        /// Captured before any test runs Callback, so Dispose can restore the tokens held before
        /// the test.
        /// </summary>
        private readonly Parameter _cst = RestAPI.Instance.ClientToken, _sso = RestAPI.Instance.SSOToken;

        public void Dispose()
        {
            _form.Dispose();
            _api.ClientToken = _cst;
            _api.SSOToken = _sso;
        }

        private void Callback(IRestResponse<LoginResponse> response)
        {
            typeof(LoginFrm).GetField("_useSSO", Private).SetValue(_form, true); // as the window's login does
            // Callback takes the response and a second argument, passed here as null.
            typeof(LoginFrm).GetMethod("Callback", Private).Invoke(_form, new object[] { response, null });
        }

        private static RestResponse<LoginResponse> Answer(string status, string sso)
        {
            // A completed 200 OK whose body carries only the given authentication status.
            var response = new RestResponse<LoginResponse> { ResponseStatus = ResponseStatus.Completed, StatusCode = System.Net.HttpStatusCode.OK, Data = new LoginResponse { authenticationStatus = status } };
            // The tokens that Callback stores come from these two response headers.
            response.Headers.Add(new Parameter("CST", "cst", ParameterType.HttpHeader));
            response.Headers.Add(new Parameter("X-SECURITY-TOKEN", sso, ParameterType.HttpHeader));
            return response;
        }

        [Theory]
        [InlineData("AUTHENTICATED")]
        [InlineData("")] // counts as authenticated in a successful answer
        public void AuthenticatedLogsInWithTheTokensAndCutsTheSessionId(string status)
        {
            _api.LoginState = LoginStates.NotLoggedIn;
            // A 60-character token: 50 's' followed by ten digits, so its first 52 characters end
            // in "01".
            var sso = new string('s', 50) + "0123456789";
            var response = Answer(status, sso);
            Callback(response);
            Assert.Equal(LoginStates.LoggedIn, _api.LoginState);
            Assert.Equal("cst " + sso, _api.ClientToken.Value + " " + _api.SSOToken.Value);
            // The session id is the first 52 characters of the SSO token, while JSessionIdRaw
            // keeps all 60.
            Assert.Equal(sso.Substring(0, 52), _form.JSessionId);
            // Callback also writes the cut id back into the response data.
            Assert.Equal(sso.Substring(0, 52), response.Data.jSessionId);
            Assert.Equal(sso, _form.JSessionIdRaw);
        }

        [Theory]
        [InlineData("MISSING_PREFERRED_ACCOUNT", LoginStates.TradeHistoryLoggedIn)] // kept
        [InlineData("DISABLED_PREFERRED_ACCOUNT", LoginStates.TradeHistoryLoggedIn)] // kept
        [InlineData("ACCOUNT_LOCKED", LoginStates.NotLoggedIn)]
        public void OtherStatusesKeepOrEndTheLogin(string status, LoginStates after)
        {
            // Starts from TradeHistoryLoggedIn, so the preferred-account statuses leave that state
            // unchanged while ACCOUNT_LOCKED drops it to NotLoggedIn.
            _api.LoginState = LoginStates.TradeHistoryLoggedIn;
            Callback(Answer(status, "sso"));
            Assert.Equal(after, _api.LoginState);
        }

        [Fact]
        public void TransportErrorEndsTheLoginAndShowsTheError()
        {
            _api.LoginState = LoginStates.LoggedIn;
            // Reading Handle creates the window handle; the error text reaches the text box only
            // later, which is why PumpUntil waits for it below.
            Assert.NotEqual(IntPtr.Zero, _form.Handle);
            Callback(new RestResponse<LoginResponse> { ResponseStatus = ResponseStatus.Error, ErrorMessage = "Connection refused" });
            // The state falls to NotLoggedIn at once, even from LoggedIn.
            Assert.Equal(LoginStates.NotLoggedIn, _api.LoginState);
            var text = (TextBox)typeof(LoginFrm).GetField("txtResponse", Private).GetValue(_form);
            Assert.True(Support.PumpUntil(() => text.Text == "Connection refused"));
        }
    }
}
