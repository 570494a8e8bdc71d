// Stand-in for the game's (RoR2) items, inventories, pickups and language tokens.
using UnityEngine;

namespace RoR2
{
    public enum ItemIndex { None = -1 }

    /// <summary>
    /// This stub has only two tiers, so their numbers differ from the game's enum.
    /// </summary>
    public enum ItemTier { Tier1, Lunar }

    public enum ItemTag { EquipmentRelated }

    public class ItemDef : ScriptableObject
    {
        public ItemIndex itemIndex = ItemIndex.None;
        public ItemTier tier;
        public ItemTag[] tags = [];
        public string nameToken, pickupToken, descriptionToken;
        public GameObject pickupModelPrefab;
        public Sprite pickupIconSprite;

        public bool ContainsTag(ItemTag tag) => tags.Contains(tag);
    }

    public static class ItemCatalog
    {
        private static readonly List<ItemDef> itemDefs = new();

        public static int itemCount => itemDefs.Count;

        /// <summary>
        /// An index out of range, such as None, throws here, while the game's GetItemDef gives
        /// null.
        /// </summary>
        public static ItemDef GetItemDef(ItemIndex itemIndex) => itemDefs[(int)itemIndex];

        public static void Add(ItemDef itemDef)
        {
            itemDef.itemIndex = (ItemIndex)itemDefs.Count;
            itemDefs.Add(itemDef);
        }
    }

    public class Inventory : MonoBehaviour
    {
        private readonly Dictionary<ItemIndex, int> itemStacks = new();

        public void GiveItem(ItemIndex itemIndex, int count = 1) => itemStacks[itemIndex] = GetItemCount(itemIndex) + count;

        public int GetItemCount(ItemIndex itemIndex) => itemStacks.GetValueOrDefault(itemIndex);

        public void RemoveItemPermanent(ItemDef itemDef, int count) => itemStacks[itemDef.itemIndex] = Math.Max(0, GetItemCount(itemDef.itemIndex) - count);
    }

    public static class Language
    {
        internal static readonly Dictionary<string, string> strings = new();

        public static string GetString(string token) => strings.GetValueOrDefault(token, token);
    }

    public struct PickupIndex
    {
        public ItemIndex itemIndex;
    }

    public static class PickupCatalog
    {
        public static PickupIndex FindPickupIndex(ItemIndex itemIndex) => new() { itemIndex = itemIndex };
    }

    public class GenericPickupController : MonoBehaviour
    {
        public struct CreatePickupInfo
        {
            public PickupIndex pickupIndex;
            public Quaternion rotation;
        }
    }

    // A droplet is a live object that the host finds and picks up.
    public class PickupDropletController : MonoBehaviour
    {
        public PickupIndex pickupIndex;
        public Vector3 velocity;

        public static void CreatePickupDroplet(GenericPickupController.CreatePickupInfo info, Vector3 position, Vector3 velocity)
        {
            var droplet = new GameObject("PickupDroplet").AddComponent<PickupDropletController>();
            droplet.transform.position = position;
            droplet.pickupIndex = info.pickupIndex;
            droplet.velocity = velocity;
        }
    }

    public static class CostTypeCatalog
    {
        public static class LunarItemOrEquipmentCostTypeHelper
        {
            public static ItemIndex[] lunarItemIndices = [];

            // The vanilla fill, run inside the On hooks: the lunar items.
            public static void Init() => On.RoR2.CostTypeCatalog.LunarItemOrEquipmentCostTypeHelper.Call(() =>
                lunarItemIndices = Enumerable.Range(0, ItemCatalog.itemCount).Select(i => (ItemIndex)i).Where(i => ItemCatalog.GetItemDef(i).tier == ItemTier.Lunar).ToArray());
        }
    }
}
