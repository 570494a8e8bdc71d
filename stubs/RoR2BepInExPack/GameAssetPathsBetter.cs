// Stand-in for RoR2BepInExPack's GameAssetPathsBetter: the addressable keys of the game's assets that the plug-ins load.
namespace RoR2BepInExPack.GameAssetPathsBetter
{
    public static class RoR2_DLC2
    {
        public const string FragmentPotentialPickup_prefab = "RoR2/DLC2/FragmentPotentialPickup.prefab";
        public const string Geode_prefab = "RoR2/DLC2/Geode.prefab";
    }

    public static class RoR2_DLC2_FalseSon
    {
        public const string texEnergizedCoreBuffIcon_png = "RoR2/DLC2/FalseSon/texEnergizedCoreBuffIcon.png";
    }

    public static class RoR2_Base_ShrineCleanse
    {
        public const string ShrineCleanse_prefab = "RoR2/Base/ShrineCleanse/ShrineCleanse.prefab";
    }
}
