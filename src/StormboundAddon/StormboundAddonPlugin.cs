/*
 * Loads after the StormboundFalseSon plug-in; Awake sets up the log before Main's setup runs, so
 * messages from that setup have a source.
 */
using BepInEx;
using StormboundAddon.Changes;

namespace StormboundAddon
{
    [BepInPlugin("StormboundAddon", "StormboundAddon", "1.0.0")]
    [BepInDependency("StormboundFalseSon")]
    public class StormboundAddonPlugin : BaseUnityPlugin
    {
        public void Awake()
        {
            Log.Init(Logger);
            new Main().Initialize();
        }
    }
}
