using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using DealingRest.Controls;
using L2.Business.Rest.Comms;
using L2.Business.Rest.Session;
using L2.Business.Rest.Utils.Login;
using Xunit;

// Forms share one display and the session is one per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DealingRest.Tests
{
    /// <summary>
    /// What the tests share: the session of a stand-in server user (the server is started by
    /// test.sh), and pumping the window messages that the presenters' callbacks post.
    /// </summary>
    internal static class Support
    {
        /// <summary>
        /// Logs the session in as the launcher does, and returns the HTTP status of the answer.
        /// </summary>
        public static HttpStatusCode LogIn(string user = "dealer1", string password = "password1")
        {
            var restApi = RestAPI.Instance;
            MainSessionView.Instance.InitialiseSession(restApi, new SessionStateModel(restApi.Environments["TEST"]));
            var response = MainSessionView.Instance.SessionLogin(new Login(user, password));
            restApi.LoginState = response.StatusCode == HttpStatusCode.OK ? LoginStates.LoggedIn : LoginStates.NotLoggedIn;
            return response.StatusCode;
        }

        /// <summary>
        /// Processes window messages until the condition holds; false when it still doesn't after
        /// the timeout.
        /// </summary>
        public static bool PumpUntil(Func<bool> condition, int timeoutMs = 15000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                {
                    return false;
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Runs the action, which opens a modal panel of type T now or from a later callback; the
        /// panel is answered with the given result and its message is returned (null when no
        /// panel opened).
        /// </summary>
        public static string AnswerPanel<T>(Action action, DialogResult result = DialogResult.OK, int timeoutMs = 15000)
            where T : Form, IPanel
        {
            string message = null;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    var panel = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                    if (panel != null)
                    {
                        timer.Stop();
                        message = panel.LabelText.Text;
                        panel.DialogResult = result;
                    }
                };
                timer.Start();
                action();
                PumpUntil(() => message != null, timeoutMs);
            }
            return message;
        }
    }
}
