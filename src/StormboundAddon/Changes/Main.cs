/*
 * Decides at each Meridian event start whether the StormboundFalseSon boss, laser and geode change
 * sets apply, based on whether any connected player holds the shard item. Initialize detours the
 * OnMeridianStart handler of each of the three sets. When the item is held, a detour
 * re-initializes a switched-off set and passes through; otherwise it unsubscribes that set's hooks
 * once and calls the next Start handler. Three static flags record which sets are active and are
 * shared by all three detours; when all are off, RunMeridianDelegate starts the event itself. The
 * file also strips the item at the boss spawn, drops it from the lunar cost pool and offers stat
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Collections;
using UnityEngine;
using UnityEngine.AddressableAssets;
using BepInEx;
using R2API;
using RoR2;
using EntityStates;
using EntityStates.FalseSonBoss;
using HarmonyLib;
using RoR2BepInExPack.GameAssetPathsBetter;
using StormboundFalseSon;
using StormboundFalseSon.Changes;
using MonoMod.RuntimeDetour;
using MonoMod.Cil;
using UnityEngine.Networking;


namespace StormboundAddon.Changes
{
    public class Main
    {
        /// <summary>
        /// Both prefabs load synchronously when the type is first used; geodePrefab is what
        /// RunMeridianDelegate instantiates.
        /// </summary>
        public static GameObject cleanseObject = Addressables.LoadAssetAsync<GameObject>(RoR2_Base_ShrineCleanse.ShrineCleanse_prefab).WaitForCompletion();
        public static GameObject geodePrefab = Addressables.LoadAssetAsync<GameObject>(RoR2_DLC2.Geode_prefab).WaitForCompletion();
        /// <summary>
        /// Each flag is true while the matching change set counts as subscribed; they start true so
        /// that the first event without the item runs the removal.
        /// </summary>
        private static bool fsActive = true;
        private static bool laserActive = true;
        private static bool geodeActive = true;
        /// <summary>
        /// The detours are kept in static lists so they stay reachable after Initialize returns.
        /// </summary>
        private static List<Hook> hooks = new List<Hook>();
        private static List<ILHook> ILhooks = new List<ILHook>();

        /// <summary>
        /// Meant to run once at load: it registers the item, detours the three handlers, subscribes
        /// the spawn and cost-pool hooks, and finally marks every set active, which is what lets
        /// the first item-less event unsubscribe them.
        /// </summary>
        public void Initialize()
        {
            // Only logs each component of the cleanse shrine prefab; the call returns nothing.
            DumpComponents(cleanseObject);
            new GeodeItem().Init();

            // hook false son first, then laser, then geodes - this order of hooking is important
            var falseSonStart = HarmonyLib.AccessTools.Method(typeof(StormboundFalseSon.Changes.FalseSonChanges), "OnMeridianStart");
            // Each Hook wraps the target handler with a detour that receives that handler's
            // delegate, its instance and its arguments.
            hooks.Add(new Hook(falseSonStart, OnFalseSonChangesStart));
            var laserStart = HarmonyLib.AccessTools.Method(typeof(StormboundFalseSon.Changes.LaserChanges), "OnMeridianStart");
            hooks.Add(new Hook(laserStart, OnLaserChangesStart));
            var geodeStart = HarmonyLib.AccessTools.Method(typeof(StormboundFalseSon.Changes.GeodeChanges), "OnMeridianStart");
            hooks.Add(new Hook(geodeStart, OnGeodeChangesStart));

            On.EntityStates.FalseSonBoss.HeartSpawnState.OnEnter += OnFalseSonSpawn;
            On.RoR2.CostTypeCatalog.LunarItemOrEquipmentCostTypeHelper.Init += OnCleanseInit;
            fsActive = true;
            laserActive = true;
            geodeActive = true;
        }

        /// <summary>
        /// Runs just before the boss heart spawn state begins: every body with an inventory loses
        /// one shard, so a holder of 2 keeps 1 and a holder of 1 keeps none.
        /// </summary>
        public void OnFalseSonSpawn(On.EntityStates.FalseSonBoss.HeartSpawnState.orig_OnEnter orig, HeartSpawnState self)
        {
            foreach (CharacterBody cb in CharacterBody.instancesList)
            {
                if (cb.inventory != null)
                {
                    cb.inventory.RemoveItemPermanent(GeodeItem.geodeItem, 1);
                }
            }
            orig(self);
        }

        /// <summary>
        /// Lets the original build the lunar-or-equipment cost pool, then rebuilds it from the
        /// whole item catalog. It keeps lunar-tier and equipment-related items whose ToString lacks
        /// "StormboundAddon", so matching items drop out of the pool.
        /// </summary>
        public void OnCleanseInit(On.RoR2.CostTypeCatalog.LunarItemOrEquipmentCostTypeHelper.orig_Init orig)
        {
            orig();
            List<ItemIndex> newItemList = new List<ItemIndex>();
            // ItemIndex is an enum, so the loop casts itemCount and walks every index from 0
            // upward.
            for (ItemIndex itemIndex = 0; itemIndex < (ItemIndex)ItemCatalog.itemCount; itemIndex++)
            {
                ItemDef itemDef = ItemCatalog.GetItemDef(itemIndex);
                if (itemDef.tier == ItemTier.Lunar || itemDef.ContainsTag(ItemTag.EquipmentRelated))
                {
                    if (!(itemDef.ToString().Contains("StormboundAddon")))
                    {
                        // Logs every item that is kept.
                        Log.Message(itemDef);
                        newItemList.Add(itemIndex);
                    }
                }
            }
            // Replaces, rather than appends to, the array the original just set.
            CostTypeCatalog.LunarItemOrEquipmentCostTypeHelper.lunarItemIndices = newItemList.ToArray();
        }

        /// <summary>
        /// orig is the handler being detoured, changes is its instance, hook is the next Start in
        /// the chain and self is the event.
        /// </summary>
        private void OnFalseSonChangesStart(Action<FalseSonChanges, On.RoR2.MeridianEventTriggerInteraction.orig_Start, MeridianEventTriggerInteraction> orig, FalseSonChanges changes, On.RoR2.MeridianEventTriggerInteraction.orig_Start hook, MeridianEventTriggerInteraction self)
        {
            // Counts shards held by player-controlled bodies on the player team whose owners are
            // connected; dead players still count because requiresAlive is false.
            Util.GetTotalItemCountFromTeamArgs args = new Util.GetTotalItemCountFromTeamArgs(GeodeItem.geodeItem.itemIndex)
            {
                requiresAlive = false,
                requiresConnected = true,
                onlyPlayerControlledCharacters = true,
                requiredTeam = TeamIndex.Player
            };
            int itemCount = Util.GetTotalItemCountFromTeam(args);
            if (itemCount > 0)
            {
                // Only the boss detour starts the chat coroutine, so the laser and geode detours
                // add no second message.
                self.StartCoroutine(DelayedMeridianMessage(self));
                // A set switched off by an earlier item-less event is switched back on through its
                // own Initialize before its handler runs.
                if (!fsActive)
                {
                    fsActive = true;
                    changes.Initialize();
                }
                orig(changes, hook, self);
            }
            else
            {
                // The flag makes the removal happen once; later item-less events go straight to
                // the start decision.
                if (fsActive)
                {
                    Log.Message("Replacing False Son Behaviour");
                    fsActive = false;
                    On.EntityStates.FalseSonBoss.HeartSpawnState.OnEnter -= changes.OnSpawn1Enter;
                    On.EntityStates.FalseSonBoss.Lightning1SpawnState.OnEnter -= changes.OnSpawn2Enter;
                    On.EntityStates.FalseSonBoss.Lightning2SpawnState.OnEnter -= changes.OnSpawn3Enter;
                    On.RoR2.LightningStrikeInstance.SetupDefaultBlastInfo -= changes.OnSetupLightning;
                    RecalculateStatsAPI.GetStatCoefficients -= changes.OnRecalcFSStats;
                    // Groups are removed under the same config switches, so a feature whose switch
                    // is off has its hooks left as they are.
                    if (Configs.eyeEnable)
                    {
                        On.EntityStates.FalseSonBoss.SkyJumpDeathState.GiveColossusItem -= changes.OnGiveColossusItem;
                    }
                    if (Configs.slamEnable)
                    {
                        On.EntityStates.FalseSonBoss.FissureSlam.HasLoSToPlayer -= changes.OnFissureSlamLoS;
                        On.EntityStates.FalseSonBoss.FissureSlam.DetonateAuthority -= changes.OnFissureSlamDetonate;
                        On.EntityStates.FalseSonBoss.FissureSlam.OnEnter -= changes.OnFissureSlamEnter;
                        On.EntityStates.FalseSonBoss.FissureSlam.TriggerAnimationEvent -= changes.OnFissureSlamTriggerAnimation;
                        On.EntityStates.FalseSonBoss.FissureSlam.OnExit -= changes.OnFissureSlamExit;
                        On.EntityStates.FalseSonBoss.SwatAwayPlayersWindup.OnEnter -= changes.OnSwatEnter;
                        On.EntityStates.FalseSonBoss.SwatAwayPlayersWindup.GetNextStateAuthority -= changes.OnSwatState;
                        On.EntityStates.FalseSonBoss.SwatAwayPlayersSlam.OnEnter -= changes.OnSwatEnter2;
                        On.EntityStates.FalseSonBoss.SwatAwayPlayersSlam.OnExit -= changes.OnSwatExit2;
                    }
                    if (Configs.dashEnable)
                    {
                        On.EntityStates.FalseSonBoss.CorruptedPathsDash.OnEnter -= changes.OnDashEnter;
                        On.EntityStates.FalseSonBoss.CorruptedPathsDash.FixedUpdate -= changes.OnDashUpdate;
                        On.RoR2.HealthComponent.ProcParry -= changes.OnProcParry;
                    }
                    if (Configs.offeringEnable)
                    {
                        On.EntityStates.FalseSonBoss.TaintedOffering.FixedUpdate -= changes.OnTaintedOfferingUpdate;
                        On.EntityStates.FalseSonBoss.TaintedOffering.OnEnter -= changes.OnTaintedOfferingEnter;
                    }
                    if (Configs.rainEnable)
                    {
                        On.EntityStates.FalseSonBoss.LunarRain.OnEnter -= changes.OnLunarRainEnter;
                        On.EntityStates.FalseSonBoss.LunarRain.TryGeneratePositionsFromStage -= changes.OnLunarRainGeneratePositions;
                        // This writes to the shared rain prefab, so every rain spawned later uses
                        // the new duration too.
                        KillOnTimer killOnTimer = FalseSonChanges.lunarRainPrefab.GetComponent<KillOnTimer>();
                        killOnTimer.duration = 12f;
                        On.EntityStates.FalseSonBoss.LunarRain.DetonateAuthority -= changes.OnLunarRainDetonate;
                        On.EntityStates.Destructible.LunarRainDeathState.OnEnter -= changes.OnLunarSpikeEnter;
                        On.EntityStates.Destructible.LunarRainDeathState.Explode -= changes.OnLunarSpikeExplode;
                    }
                    if (Configs.leapEnable)
                    {
                        On.EntityStates.FalseSonBoss.LunarGazeLeap.OnEnter -= changes.OnLeapEnter;
                        On.EntityStates.FalseSonBoss.LunarGazeExitLeap.OnEnter -= changes.OnLeapExit;
                    }
                    if (Configs.devastatorOrbEnable)
                    {
                        On.EntityStates.FalseSonBoss.PrimeDevastator.OnEnter -= changes.OnDevastatorEnter;
                        On.EntityStates.FalseSonBoss.PrimeDevastator.FixedUpdate -= changes.OnDevastatorUpdate;
                        On.EntityStates.FalseSonBoss.PrimeDevastator.FireDevastator -= changes.OnDevastatorFire;
                        On.PrimeDevastatorProjectileController.Start -= changes.OnDevastatorProjectileStart;
                        On.PrimeDevastatorProjectileController.Update -= changes.OnDevastatorProjectileUpdate;
                        On.RoR2.Projectile.ProjectileOwnerOrbiter.AcquireOwner -= changes.OnAcquireOwner;
                    }
                    if (Configs.devastatorDebuffEnable)
                    {
                        On.EntityStates.FalseSonBoss.PrimeDevastator.CreateOrbChain -= changes.OnDevastatorOrb;
                    }
                }
                
                // Example: fsActive false, laserActive true with laserEnable false, and
                // geodeActive false take this branch. Any set that is still active and enabled in
                // config sends the call on to hook instead.
                if ((!geodeActive || !Configs.geodeEnable) && (!laserActive || !Configs.laserEnable) && !fsActive)
                {
                    RunMeridianDelegate(self);
                }
                else { hook(self); }
            }
        }

        /// <summary>
        /// Makes the same decision as the boss detour for the laser set, but posts no chat message.
        /// </summary>
        private void OnLaserChangesStart(Action<LaserChanges, On.RoR2.MeridianEventTriggerInteraction.orig_Start, MeridianEventTriggerInteraction> orig, LaserChanges changes, On.RoR2.MeridianEventTriggerInteraction.orig_Start hook, MeridianEventTriggerInteraction self)
        {
            Util.GetTotalItemCountFromTeamArgs args = new Util.GetTotalItemCountFromTeamArgs(GeodeItem.geodeItem.itemIndex)
            {
                requiresAlive = false,
                requiresConnected = true,
                onlyPlayerControlledCharacters = true,
                requiredTeam = TeamIndex.Player
            };
            int itemCount = Util.GetTotalItemCountFromTeam(args);
            if (itemCount > 0)
            {
                if (!laserActive)
                {
                    laserActive = true;
                    // The Start handler is removed before Initialize runs again, so if Initialize
                    // subscribes it there is still a single subscription.
                    On.RoR2.MeridianEventTriggerInteraction.Start -= changes.OnMeridianStart;
                    changes.Initialize();
                }
                orig(changes, hook, self);
            }
            else
            {
                if (laserActive)
                {
                    laserActive = false;
                    On.EntityStates.PrimeMeridian.LunarGazeLaserCharge.OnEnter -= changes.OnLaserChargeEnter;
                    On.EntityStates.PrimeMeridian.LunarGazeLaserCharge.FixedUpdate -= changes.OnLaserChargeUpdate;
                    On.EntityStates.PrimeMeridian.LunarGazeLaserFire.OnEnter -= changes.OnLaserFireEnter;
                    On.EntityStates.PrimeMeridian.LunarGazeLaserFire.FixedUpdate -= changes.OnLaserFireUpdate;
                    On.EntityStates.PrimeMeridian.LunarGazeLaserFire.OnExit -= changes.OnLaserFireExit;
                    On.EntityStates.PrimeMeridian.LunarGazeLaserFire.UpdateTargettingLasers -= changes.OnLaserFireTarget;
                    On.EntityStates.PrimeMeridian.LunarGazeLaserFire.RetractLasers -= changes.OnLaserFireRetract;
                }

                // The flags are read after this detour's own update, so the result depends on
                // which detours have already run for this event.
                if ((!geodeActive || !Configs.geodeEnable) && (!laserActive || !Configs.laserEnable) && !fsActive)
                {
                    RunMeridianDelegate(self);
                }
                else { hook(self); }
            }
        }

        /// <summary>
        /// Makes the same decision again for the geode set, which also changes the geode prefab.
        /// </summary>
        private void OnGeodeChangesStart(Action<GeodeChanges, On.RoR2.MeridianEventTriggerInteraction.orig_Start, MeridianEventTriggerInteraction> orig, GeodeChanges changes, On.RoR2.MeridianEventTriggerInteraction.orig_Start hook, MeridianEventTriggerInteraction self)
        {
            Util.GetTotalItemCountFromTeamArgs args = new Util.GetTotalItemCountFromTeamArgs(GeodeItem.geodeItem.itemIndex)
            {
                requiresAlive = false,
                requiresConnected = true,
                onlyPlayerControlledCharacters = true,
                requiredTeam = TeamIndex.Player
            };
            int itemCount = Util.GetTotalItemCountFromTeam(args);
            if (itemCount > 0)
            {
                if (!geodeActive)
                {
                    geodeActive = true;
                    On.RoR2.MeridianEventTriggerInteraction.Start -= changes.OnMeridianStart;
                    changes.Initialize();
                }
                orig(changes, hook, self);
            }
            else
            {
                if (geodeActive)
                {
                    geodeActive = false;
                    // Removing the controller from the shared prefab means geodes instantiated
                    // afterwards come without it; Destroy takes effect at the end of the frame.
                    GeodeHalcyoniteController controller = GeodeChanges.geodePrefab.GetComponent<GeodeHalcyoniteController>();
                    if (controller != null) { UnityEngine.Object.Destroy(controller); }
                    On.RoR2.MeridianEventTriggerInteraction.HandleFSBFPhase1State -= changes.OnPhase1State;
                    On.RoR2.MeridianEventTriggerInteraction.HandleFSBFPhase3State -= changes.OnPhase3State;
                    On.RoR2.MeridianEventTriggerInteraction.HandleMeridianEventClearedState -= changes.OnClearedState;
                    On.RoR2.GeodeController.OnInteractionBegin -= changes.OnGeodeInteract;
                    On.EntityStates.Geode.GeodeInert.FixedUpdate -= changes.OnGeodeUpdate;
                    GlobalEventManager.onCharacterDeathGlobal -= changes.OnHalcDeath;
                    RecalculateStatsAPI.GetStatCoefficients -= changes.OnRecalcGeodeStats;
                    if (Configs.geodeBuffs)
                    {
                        IL.EntityStates.Geode.GeodeShatter.HandleCleanseNearbyPlayers -= changes.IL_GeodeShatter;
                    }
                    IL.RoR2.MeridianEventTriggerInteraction.OnMiddleRingStartFalling -= changes.IL_MiddleRingFalling;
                    IL.RoR2.MeridianEventTriggerInteraction.OnOuterRingStartFalling -= changes.IL_OuterRingFalling;
                    IL.RoR2.MeridianEventTriggerInteraction.HandleEventClearedFX -= changes.IL_EventClearedFX;
                }

                if ((!geodeActive || !Configs.geodeEnable) && (!laserActive || !Configs.laserEnable) && !fsActive)
                {
                    RunMeridianDelegate(self);
                }
                else { hook(self); }
            }
        }

        /// <summary>
        /// Starts the event without the change sets' handlers. It wires the trigger reference and
        /// posts the start sound. It sets the storm pattern on the server or applies the current
        /// state on clients. It then schedules the arena geode removal and spawns two geodes on the
        /// server.
        /// </summary>
        public void RunMeridianDelegate(MeridianEventTriggerInteraction self)
        {
            // self looks itself up, so the field points at the first
            // MeridianEventTriggerInteraction on this object.
            self.eventTriggerInteraction = self.GetComponent<MeridianEventTriggerInteraction>();
            self.startSceneAMB.Post(self.gameObject);
            if (NetworkServer.active)
            {
                LightningStormController.SetStormStrikePattern(self.startingLightningStrikePattern);
            }
            if (!NetworkServer.active)
            {
                self.ApplyCurrentState();
            }
            // The coroutine runs on self, so it stops if that object is destroyed or deactivated
            // within the 5 s.
            self.StartCoroutine(RemoveGeodesWithDelay(self, 5.0f));
            Vector3 spawn = self.arenaCenter.transform.position;
            if (NetworkServer.active)
            {
                // Only x and z are fixed; y follows the arena center lowered by 0.8, so a center
                // at y 10 puts the geode at 9.2.
                Vector3 position = new Vector3(170f, spawn.y - 0.8f, -108.2f);
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(geodePrefab, position, Quaternion.identity);
                // NetworkServer.Spawn makes the server-made instance appear on clients.
                NetworkServer.Spawn(gameObject);
            }
            if (NetworkServer.active)
            {
                Vector3 position = new Vector3(53.6f, spawn.y - 0.8f, -150.75f);
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(geodePrefab, position, Quaternion.identity);
                NetworkServer.Spawn(gameObject);
            }
        }

        /// <summary>
        /// Waits 1.5 s; only the server then broadcasts, so each client receives the line once.
        /// </summary>
        private IEnumerator DelayedMeridianMessage(MeridianEventTriggerInteraction self)
        {
            yield return new WaitForSeconds(1.5f);
            if (NetworkServer.active)
            {
                Chat.SendBroadcastChat(new Chat.SimpleChatMessage
                {
                    baseToken = "<style=cWorldEvent>The storm rumbles in anticipation...</style>",
                });
            }
        }

        /// <summary>
        /// After delay seconds, removes the four geodes the event references and any active objects
        /// named GeodeInnerRing1 to GeodeInnerRing5.
        /// </summary>
        private IEnumerator RemoveGeodesWithDelay(MeridianEventTriggerInteraction self, float delay)
        {
            yield return new WaitForSeconds(delay);
            NetworkServer.Destroy(self.arenaGeode1);
            NetworkServer.Destroy(self.arenaGeode2);
            NetworkServer.Destroy(self.arenaGeode3);
            NetworkServer.Destroy(self.arenaGeode4);
            // GameObject.Find returns only active objects and returns null when none matches,
            // hence the checks; it stops at the first match, so each name removes at most one
            // object.
            GameObject arenaGeode5 = GameObject.Find("GeodeInnerRing5");
            if (arenaGeode5 != null) { NetworkServer.Destroy(arenaGeode5); }
            GameObject arenaGeode4 = GameObject.Find("GeodeInnerRing4");
            if (arenaGeode4 != null) { NetworkServer.Destroy(arenaGeode4); }
            GameObject arenaGeode3 = GameObject.Find("GeodeInnerRing3");
            if (arenaGeode3 != null) { NetworkServer.Destroy(arenaGeode3); } 
            GameObject arenaGeode2 = GameObject.Find("GeodeInnerRing2");
            if (arenaGeode2 != null) { NetworkServer.Destroy(arenaGeode2); } 
            GameObject arenaGeode1 = GameObject.Find("GeodeInnerRing1");
            if (arenaGeode1 != null) { NetworkServer.Destroy(arenaGeode1); } 
        }

        /// <summary>
        /// Collects methods whose names contain methodName from two places: direct nested types of
        /// t whose names contain "&lt;&gt;", and methods declared on t whose names contain "&lt;".
        /// Nested types of nested types are not searched. The list is sorted by name, so its order
        /// is the same on every call. An empty methodName matches every candidate.
        /// </summary>
        public static List<MethodInfo> GetAnonymousMethods(Type t, string methodName) 
        {
            List<MethodInfo> anonymousMethods = new();
            Type[] nestedTypes = t.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            foreach ( Type nestedType in nestedTypes)
            {
                if (!nestedType.Name.Contains("<>"))
                {
                    continue;
                }
                // DeclaredOnly leaves out inherited members such as those of object.
                MethodInfo[] nestedMethods = nestedType.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
                foreach (MethodInfo method in nestedMethods)
                {
                    if (method.Name.Contains(methodName))
                    {
                        anonymousMethods.Add(method);
                    }
                }
            }
            MethodInfo[] methods = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
            foreach (MethodInfo method in methods)
            {
                if (!method.Name.Contains("<"))
                {
                    continue;
                }
                if (method.Name.Contains(methodName))
                {
                    anonymousMethods.Add(method);
                }
            }
            anonymousMethods = anonymousMethods.OrderBy(m => m.Name).ToList();

            return anonymousMethods;
        }

        /// <summary>
        /// Builds the per-stack suffix: num 10 with type "%" gives " &lt;style=cStack&gt;(+10% per
        /// stack)&lt;/style&gt;". num -5 gives "(-5% per stack)" because the minus comes from num
        /// itself. 0 or NaN gives an empty string, since neither comparison holds.
        /// </summary>
        public static string GetStackDesc(float num, string type)
        {
            string result;
            if (num > 0)
            {
                result = $" <style=cStack>(+{num}{type} per stack)</style>";
            }
            else if (num < 0)
            {
                result = $" <style=cStack>({num}{type} per stack)</style>";
            }
            else
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// The first item gives baseStat and each further item adds stackStat: base 10, stack 5 and
        /// 3 items give 10 - 5 + 15 = 20, while 0 items give 5.
        /// </summary>
        public static float GetStackedStats(float baseStat, float stackStat, int itemCount)
        {
            return baseStat - stackStat + (stackStat * itemCount);
        }

        /// <summary>
        /// Integer form of GetStackedStats; in the default unchecked context a product past int
        /// range wraps instead of throwing.
        /// </summary>
        public static int GetStackedStatsInt(int baseStat, int stackStat, int itemCount)
        {
            return baseStat - stackStat + (stackStat * itemCount);
        }

        /// <summary>
        /// Turns a fraction into a divisor that grows with stacks: (1 + baseDiv) / baseDiv - 2
        /// equals baseFraction / (1 - baseFraction), added once per item beyond the first. Example:
        /// baseFraction 0.5 gives a step of 1, so itemCount 1 returns 1 and itemCount 3 returns 3.
        /// At baseFraction 1, baseDiv is 0 and the float result is infinite, or NaN when itemCount
        /// is 1.
        /// </summary>
        public static float ConvertReductionIntoStackingDivision(float baseFraction, int itemCount)
        {
            float baseDiv = 1f - baseFraction;
            float stackDiv = ((1f + baseDiv) / baseDiv) - 2f;
            stackDiv *= itemCount - 1;
            stackDiv++;
            return stackDiv;
        }

        /// <summary>
        /// Logs each component on the object and on its active children, including the object's own
        /// components.
        /// </summary>
        public static void DumpComponents(GameObject gameObject)
        {
            foreach (Component component in gameObject.GetComponentsInChildren(typeof(Component)))
            {
                Log.Message(component);
            }
        }
    }
}
