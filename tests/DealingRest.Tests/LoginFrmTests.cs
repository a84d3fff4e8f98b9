/*
 * Drives LoginFrm through its own controls: a refused login, an accepted login, the trades button,
 * logout, and closing with and without a PluginClosed subscriber. Controls are reached with Field,
 * imported from TradeHistoryFrmTests by the using static directive. The first test runs its steps
 * in order on one window, each step starting from the state the previous one left.
 */
using System.Windows.Forms;
using L2.Business.Rest.Comms;
using L2.Business.Rest.Utils.Login;
using Xunit;
using static DealingRest.Tests.TradeHistoryFrmTests;

namespace DealingRest.Tests
{
    /// <summary>
    /// The REST login window against the stand-in server.
    /// </summary>
    public class LoginFrmTests
    {
        [Fact]
        public void LogsInShowsTheAnswerAndLogsOut()
        {
            using (var form = new LoginFrm())
            {
                // Shown so that the window has handles for the answers that update its labels
                // later.
                form.Show();
                var status = Field<Label>(form, "lblStatusData");
                var token = Field<Label>(form, "lblSSOtokenData");
                var response = Field<TextBox>(form, "txtResponse");
                // Logout goes to the endpoint the window opens on, the session's own server.
                Field<TextBox>(form, "txtUsername").Text = "dealer1";

                Field<TextBox>(form, "txtPassword").Text = "wrong";
                Field<Button>(form, "btnLogin").PerformClick();
                // The status label shows the HTTP status of the answer, here 401 for a wrong
                // password, and no token is shown.
                Assert.True(Support.PumpUntil(() => status.Text == "401 Unauthorized"));
                Assert.Equal(LoginStates.NotLoggedIn, RestAPI.Instance.LoginState);
                Assert.Equal("", token.Text);

                Field<TextBox>(form, "txtPassword").Text = "password1";
                Field<Button>(form, "btnLogin").PerformClick();
                Assert.True(Support.PumpUntil(() => status.Text == "200 OK"));
                Assert.Equal(LoginStates.LoggedIn, RestAPI.Instance.LoginState);
                // The token label shows the same SSO token that RestAPI now holds.
                Assert.Equal(RestAPI.Instance.SSOToken.Value, token.Text);
                Assert.Contains("\"authenticationStatus\":\"AUTHENTICATED\"", response.Text);

                Field<Button>(form, "btnTrades").PerformClick();
                // The trades button changes the login state at once, without a server round trip.
                Assert.Equal(LoginStates.TradeHistoryLoggedIn, RestAPI.Instance.LoginState);

                Field<Button>(form, "btnLogout").PerformClick();
                // Logout sets NotLoggedIn at once, but the labels and answer box are cleared
                // later, so the check below waits for them.
                Assert.Equal(LoginStates.NotLoggedIn, RestAPI.Instance.LoginState);
                Assert.True(Support.PumpUntil(() => status.Text == "" && token.Text == "" && response.Text == ""));
            }
        }

        [Fact]
        public void CloseIsLeftToThePluginClosedSubscriber()
        {
            using (var form = new LoginFrm())
            {
                form.Show();
                var raised = false;
                System.EventHandler closed = (sender, e) => raised = true;
                form.PluginClosed += closed;
                // With a subscriber attached, Close raises PluginClosed and the window stays open.
                form.Close();
                Assert.True(Support.PumpUntil(() => raised));
                Assert.True(form.Visible);

                form.PluginClosed -= closed;
                // With no subscriber, Close disposes the window.
                form.Close();
                Assert.True(form.IsDisposed);
            }
        }
    }
}
