/*
 * Keeps the plug-in's BepInEx log source for static use; Init must run before any Message call.
 */
using BepInEx.Logging;

namespace StormboundAddon
{
    internal static class Log
    {
        private static ManualLogSource logSource;

        internal static void Init(ManualLogSource logSource)
        {
            Log.logSource = logSource;
        }

        internal static void Message(object data)
        {
            logSource.LogMessage(data);
        }
    }
}
