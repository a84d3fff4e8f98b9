using System;
using L2.GeneralFunctionLibrary.Logger;

namespace DealingRest.Utils
{
    /// <summary>
    /// Completes the PluginClosed handlers that the plug-in forms start with BeginInvoke.
    /// </summary>
    internal static class PluginClosedHelper
    {
        /// <summary>
        /// The callback of a handler started with itself as the state: ends the call with
        /// EndInvoke and logs the handler's failure.
        /// </summary>
        internal static void EndHandler(IAsyncResult result)
        {
            try
            {
                ((EventHandler)result.AsyncState).EndInvoke(result);
            }
            catch (Exception ex)
            {
                Logger.LogError("PluginClosed handler failed: " + ex);
            }
        }
    }
}
