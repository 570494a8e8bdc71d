// Stand-in for the base mod (StormboundFalseSon): its plug-in creates and initialises the three tweak sets, false son
// first, then laser, then geodes; the host loads it before the add-on.
using BepInEx;
using StormboundFalseSon.Changes;

namespace StormboundFalseSon
{
    public static class Configs
    {
        public static bool eyeEnable = true, slamEnable = true, dashEnable = true, offeringEnable = true, rainEnable = true, leapEnable = true,
            devastatorOrbEnable = true, devastatorDebuffEnable = true, laserEnable = true, geodeEnable = true, geodeBuffs = true;
    }

    [BepInPlugin("StormboundFalseSon", "StormboundFalseSon", "1.0.0")]
    public class StormboundFalseSonPlugin : BaseUnityPlugin
    {
        public void Awake()
        {
            new FalseSonChanges().Initialize();
            if (Configs.laserEnable) { new LaserChanges().Initialize(); }
            if (Configs.geodeEnable) { new GeodeChanges().Initialize(); }
        }
    }
}
