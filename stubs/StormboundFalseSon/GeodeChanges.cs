// Stand-in for the base mod's geode tweaks: Initialize hooks the Meridian start and the geode handlers, and puts the
// base mod's controller on the game's Geode prefab; each handler only calls orig, and the IL manipulators change nothing.
using EntityStates.Geode;
using MonoMod.Cil;
using RoR2;
using RoR2BepInExPack.GameAssetPathsBetter;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace StormboundFalseSon.Changes
{
    public class GeodeHalcyoniteController : MonoBehaviour { }

    public class GeodeChanges
    {
        public static GameObject geodePrefab = Addressables.LoadAssetAsync<GameObject>(RoR2_DLC2.Geode_prefab).WaitForCompletion();

        public void Initialize()
        {
            On.RoR2.MeridianEventTriggerInteraction.Start += OnMeridianStart;
            geodePrefab.AddComponent<GeodeHalcyoniteController>();
            On.RoR2.MeridianEventTriggerInteraction.HandleFSBFPhase1State += OnPhase1State;
            On.RoR2.MeridianEventTriggerInteraction.HandleFSBFPhase3State += OnPhase3State;
            On.RoR2.MeridianEventTriggerInteraction.HandleMeridianEventClearedState += OnClearedState;
            On.RoR2.GeodeController.OnInteractionBegin += OnGeodeInteract;
            On.EntityStates.Geode.GeodeInert.FixedUpdate += OnGeodeUpdate;
            GlobalEventManager.onCharacterDeathGlobal += OnHalcDeath;
            R2API.RecalculateStatsAPI.GetStatCoefficients += OnRecalcGeodeStats;
            if (Configs.geodeBuffs)
            {
                IL.EntityStates.Geode.GeodeShatter.HandleCleanseNearbyPlayers += IL_GeodeShatter;
            }
            IL.RoR2.MeridianEventTriggerInteraction.OnMiddleRingStartFalling += IL_MiddleRingFalling;
            IL.RoR2.MeridianEventTriggerInteraction.OnOuterRingStartFalling += IL_OuterRingFalling;
            IL.RoR2.MeridianEventTriggerInteraction.HandleEventClearedFX += IL_EventClearedFX;
        }

        public void OnMeridianStart(On.RoR2.MeridianEventTriggerInteraction.orig_Start orig, MeridianEventTriggerInteraction self) => orig(self);
        public void OnPhase1State(Action<MeridianEventTriggerInteraction> orig, MeridianEventTriggerInteraction self) => orig(self);
        public void OnPhase3State(Action<MeridianEventTriggerInteraction> orig, MeridianEventTriggerInteraction self) => orig(self);
        public void OnClearedState(Action<MeridianEventTriggerInteraction> orig, MeridianEventTriggerInteraction self) => orig(self);
        public void OnGeodeInteract(Action<GeodeController> orig, GeodeController self) => orig(self);
        public void OnGeodeUpdate(Action<GeodeInert> orig, GeodeInert self) => orig(self);
        public void OnHalcDeath(DamageReport report) { }
        public void OnRecalcGeodeStats(CharacterBody sender, object args) { }
        public void IL_GeodeShatter(ILContext il) { }
        public void IL_MiddleRingFalling(ILContext il) { }
        public void IL_OuterRingFalling(ILContext il) { }
        public void IL_EventClearedFX(ILContext il) { }
    }
}
