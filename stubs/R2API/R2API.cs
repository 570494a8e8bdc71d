// Stand-in for the R2API library: prefab clones, language tokens, item registration and the stat hook event.
using RoR2;
using UnityEngine;

namespace R2API
{
    public static class PrefabAPI
    {
        // The clone is an asset, not a live scene object.
        public static GameObject InstantiateClone(GameObject prefab, string name)
        {
            var clone = prefab.Copy(name);
            GameObject.liveObjects.Remove(clone);
            return clone;
        }
    }

    public static class LanguageAPI
    {
        public static void Add(string token, string text) => Language.strings[token] = text;
    }

    public static class ItemAPI
    {
        public static void Add(ItemDef itemDef) => ItemCatalog.Add(itemDef);
    }

    public static class RecalculateStatsAPI
    {
        public static event Action<CharacterBody, object> GetStatCoefficients;
    }
}
