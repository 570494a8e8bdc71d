/*
 * Builds the shard's item definition as a Lunar-tier item with name, pickup and description
 * tokens, a model and an icon, then registers it with ItemAPI, which assigns it the next free item
 * index.
 */
using R2API;
using RoR2;
using UnityEngine;

namespace StormboundAddon.Changes
{
    public partial class GeodeItem
    {
        public static void CreateItem()
        {
            geodeItem = ScriptableObject.CreateInstance<ItemDef>();
            geodeItem.name = "StormboundAddonMeridianShard";
            geodeItem.nameToken = "STORMBOUNDADDON_ITEM_NAME";
            geodeItem.pickupToken = "STORMBOUNDADDON_ITEM_PICKUP";
            geodeItem.descriptionToken = "STORMBOUNDADDON_ITEM_DESC";
            // The model and icon are read as this runs, so they have to be loaded before
            // CreateItem is called.
            geodeItem.pickupModelPrefab = itemPrefab;
            geodeItem.pickupIconSprite = itemIcon;
            geodeItem.tier = ItemTier.Lunar;
            ItemAPI.Add(geodeItem);
        }
    }
}
