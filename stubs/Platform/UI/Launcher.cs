// Stand-in for the launcher's plug-in contract (general function library): the interfaces and
// small types the plug-in forms implement and create.
using System;
using System.Drawing;

namespace L2.GeneralFunctionLibrary.Launcher
{
    /// <summary>
    /// A window the launcher hosts. The launcher subscribes to <see cref="PluginClosed"/> and
    /// closes the window when it is raised.
    /// </summary>
    public interface IL2DotNetLauncherPlugin
    {
        event EventHandler PluginClosed;

        /// <summary>Id of the data the plug-in shows.</summary>
        string DataID { get; }

        /// <summary>Set by the launcher right after loading the plug-in.</summary>
        string UniqueID { get; set; }

        PluginParameters PluginParam { set; }

        bool RepositionAllowed { get; }

        Point Location { get; }

        bool RestoreLocationAfterShutdown { get; }

        bool RestoreSizeAfterShutdown { get; }
    }

    /// <summary>
    /// A plug-in that builds and takes its own start-up parameters.
    /// </summary>
    public interface IL2DotNetLauncherPlugin2
    {
        PluginParameters CreatePluginParams(object obj, string additionalParameters);

        void UpdateParams(object obj);
    }

    /// <summary>
    /// A plug-in with local configuration options.
    /// </summary>
    public interface IL2PluginConfig
    {
        IL2LocalConfigRepositoryPluginHandle ConfigurationOptions { get; }
    }

    /// <summary>
    /// Handle on the launcher's local configuration store for one plug-in.
    /// </summary>
    public interface IL2LocalConfigRepositoryPluginHandle
    {
    }

    /// <summary>
    /// The configuration options of a plug-in; the plug-ins here keep none.
    /// </summary>
    public class PluginConfigOptions : IL2LocalConfigRepositoryPluginHandle
    {
    }

    /// <summary>
    /// Start-up parameters of a plug-in, identified by the plug-in's name.
    /// </summary>
    public class PluginParameters
    {
        public PluginParameters(string pluginName)
        {
            PluginName = pluginName;
        }

        public string PluginName { get; }
    }
}
