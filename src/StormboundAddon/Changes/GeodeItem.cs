/*
 * Defines the shard item's assets and text, and places one pickup of it in the temple stage. Init
 * registers the language tokens, builds the item, then subscribes OnStageStart. On each stage
 * start the server checks the scene name and drops the item at a fixed point, while clients skip
 * the drop.
 */
using System.Linq;
using EntityStates;
using EntityStates.FalseSonBoss;
using HarmonyLib;
using R2API;
using RoR2;
using UnityEngine;
using UnityEngine.AddressableAssets;
using RoR2BepInExPack.GameAssetPathsBetter;
using UnityEngine.Networking;

namespace StormboundAddon.Changes
{
    public partial class GeodeItem
    {
        /// <summary>
        /// Loaded synchronously when the type is first used; the clone gets its own name, so edits
        /// to it stay off the source prefab.
        /// </summary>
        public static GameObject itemPrefab = PrefabAPI.InstantiateClone(Addressables.LoadAssetAsync<GameObject>(RoR2_DLC2.FragmentPotentialPickup_prefab).WaitForCompletion(), "StormboundAddonItem");
        public static Sprite itemIcon = Addressables.LoadAssetAsync<Sprite>(RoR2_DLC2_FalseSon.texEnergizedCoreBuffIcon_png).WaitForCompletion();
        public static ItemDef geodeItem;

        public void Init()
        {
            CreateLang();
            CreateItem();
            Stage.onStageStartGlobal += OnStageStart;
        }

        public static void CreateLang()
        {
            LanguageAPI.Add("STORMBOUNDADDON_ITEM_NAME", "Meridian Shard");
            string description = "A golden shard from an ancient temple, brimming with electricity.";
            LanguageAPI.Add("STORMBOUNDADDON_ITEM_PICKUP", description);
            // The pickup line and the full description share one sentence.
            LanguageAPI.Add("STORMBOUNDADDON_ITEM_DESC", description);
        }

        public void OnStageStart(Stage stage)
        {
            string stageName = stage.sceneDef.cachedName;
            if (stageName == "lemuriantemple")
            {
                // The droplet is a networked object, so only the server creates it.
                if (NetworkServer.active)
                {
                    Vector3 position = new Vector3(-9.17f, 23.92f, -174.18f);
                    // Zero velocity lets the droplet fall straight down from the given point.
                    PickupDropletController.CreatePickupDroplet(new GenericPickupController.CreatePickupInfo
                    {
                        pickupIndex = PickupCatalog.FindPickupIndex(geodeItem.itemIndex),
                        rotation = Quaternion.identity,
                    }, position, Vector3.zero);
                }
            }
        }
    }
}
