// Stand-in for the launcher's general function library logger: each entry is one line on standard error.
using System;

namespace L2.GeneralFunctionLibrary.Logger
{
    /// <summary>
    /// Writes log entries as "time LEVEL message" lines to standard error.
    /// </summary>
    public static class Logger
    {
        public static void LogInfo(string message) => Write("INFO", message);

        public static void LogError(string message) => Write("ERROR", message);

        public static void LogDebug(string message) => Write("DEBUG", message);

        private static void Write(string level, string message)
        {
            Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}", DateTime.Now, level, message);
        }
    }
}
