// Stand-in for the base mod's false son tweaks: Initialize hooks every handler (under the Configs guards) and lengthens the
// lunar rain; each handler only calls orig. The Meridian start handler is hooked once, when the tweaks are created.
using EntityStates.Destructible;
using EntityStates.FalseSonBoss;
using RoR2;
using RoR2.Projectile;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace StormboundFalseSon.Changes
{
    public class FalseSonChanges
    {
        public static GameObject lunarRainPrefab = Addressables.LoadAssetAsync<GameObject>("RoR2/DLC2/FalseSonBoss/LunarRain.prefab").WaitForCompletion();

        public FalseSonChanges()
        {
            // The game's prefab lingers for 12 seconds.
            lunarRainPrefab.AddComponent<KillOnTimer>().duration = 12f;
            On.RoR2.MeridianEventTriggerInteraction.Start += OnMeridianStart;
        }

        public void Initialize()
        {
            On.EntityStates.FalseSonBoss.HeartSpawnState.OnEnter += OnSpawn1Enter;
            On.EntityStates.FalseSonBoss.Lightning1SpawnState.OnEnter += OnSpawn2Enter;
            On.EntityStates.FalseSonBoss.Lightning2SpawnState.OnEnter += OnSpawn3Enter;
            On.RoR2.LightningStrikeInstance.SetupDefaultBlastInfo += OnSetupLightning;
            R2API.RecalculateStatsAPI.GetStatCoefficients += OnRecalcFSStats;
            if (Configs.eyeEnable)
            {
                On.EntityStates.FalseSonBoss.SkyJumpDeathState.GiveColossusItem += OnGiveColossusItem;
            }
            if (Configs.slamEnable)
            {
                On.EntityStates.FalseSonBoss.FissureSlam.HasLoSToPlayer += OnFissureSlamLoS;
                On.EntityStates.FalseSonBoss.FissureSlam.DetonateAuthority += OnFissureSlamDetonate;
                On.EntityStates.FalseSonBoss.FissureSlam.OnEnter += OnFissureSlamEnter;
                On.EntityStates.FalseSonBoss.FissureSlam.TriggerAnimationEvent += OnFissureSlamTriggerAnimation;
                On.EntityStates.FalseSonBoss.FissureSlam.OnExit += OnFissureSlamExit;
                On.EntityStates.FalseSonBoss.SwatAwayPlayersWindup.OnEnter += OnSwatEnter;
                On.EntityStates.FalseSonBoss.SwatAwayPlayersWindup.GetNextStateAuthority += OnSwatState;
                On.EntityStates.FalseSonBoss.SwatAwayPlayersSlam.OnEnter += OnSwatEnter2;
                On.EntityStates.FalseSonBoss.SwatAwayPlayersSlam.OnExit += OnSwatExit2;
            }
            if (Configs.dashEnable)
            {
                On.EntityStates.FalseSonBoss.CorruptedPathsDash.OnEnter += OnDashEnter;
                On.EntityStates.FalseSonBoss.CorruptedPathsDash.FixedUpdate += OnDashUpdate;
                On.RoR2.HealthComponent.ProcParry += OnProcParry;
            }
            if (Configs.offeringEnable)
            {
                On.EntityStates.FalseSonBoss.TaintedOffering.FixedUpdate += OnTaintedOfferingUpdate;
                On.EntityStates.FalseSonBoss.TaintedOffering.OnEnter += OnTaintedOfferingEnter;
            }
            if (Configs.rainEnable)
            {
                On.EntityStates.FalseSonBoss.LunarRain.OnEnter += OnLunarRainEnter;
                On.EntityStates.FalseSonBoss.LunarRain.TryGeneratePositionsFromStage += OnLunarRainGeneratePositions;
                lunarRainPrefab.GetComponent<KillOnTimer>().duration = 20f;
                On.EntityStates.FalseSonBoss.LunarRain.DetonateAuthority += OnLunarRainDetonate;
                On.EntityStates.Destructible.LunarRainDeathState.OnEnter += OnLunarSpikeEnter;
                On.EntityStates.Destructible.LunarRainDeathState.Explode += OnLunarSpikeExplode;
            }
            if (Configs.leapEnable)
            {
                On.EntityStates.FalseSonBoss.LunarGazeLeap.OnEnter += OnLeapEnter;
                On.EntityStates.FalseSonBoss.LunarGazeExitLeap.OnEnter += OnLeapExit;
            }
            if (Configs.devastatorOrbEnable)
            {
                On.EntityStates.FalseSonBoss.PrimeDevastator.OnEnter += OnDevastatorEnter;
                On.EntityStates.FalseSonBoss.PrimeDevastator.FixedUpdate += OnDevastatorUpdate;
                On.EntityStates.FalseSonBoss.PrimeDevastator.FireDevastator += OnDevastatorFire;
                On.PrimeDevastatorProjectileController.Start += OnDevastatorProjectileStart;
                On.PrimeDevastatorProjectileController.Update += OnDevastatorProjectileUpdate;
                On.RoR2.Projectile.ProjectileOwnerOrbiter.AcquireOwner += OnAcquireOwner;
            }
            if (Configs.devastatorDebuffEnable)
            {
                On.EntityStates.FalseSonBoss.PrimeDevastator.CreateOrbChain += OnDevastatorOrb;
            }
        }

        public void OnMeridianStart(On.RoR2.MeridianEventTriggerInteraction.orig_Start orig, MeridianEventTriggerInteraction self) => orig(self);
        public void OnSpawn1Enter(On.EntityStates.FalseSonBoss.HeartSpawnState.orig_OnEnter orig, HeartSpawnState self) => orig(self);
        public void OnSpawn2Enter(Action<Lightning1SpawnState> orig, Lightning1SpawnState self) => orig(self);
        public void OnSpawn3Enter(Action<Lightning2SpawnState> orig, Lightning2SpawnState self) => orig(self);
        public void OnSetupLightning(Action<LightningStrikeInstance> orig, LightningStrikeInstance self) => orig(self);
        public void OnRecalcFSStats(CharacterBody sender, object args) { }
        public void OnGiveColossusItem(Action<SkyJumpDeathState> orig, SkyJumpDeathState self) => orig(self);
        public void OnFissureSlamLoS(Action<FissureSlam> orig, FissureSlam self) => orig(self);
        public void OnFissureSlamDetonate(Action<FissureSlam> orig, FissureSlam self) => orig(self);
        public void OnFissureSlamEnter(Action<FissureSlam> orig, FissureSlam self) => orig(self);
        public void OnFissureSlamTriggerAnimation(Action<FissureSlam> orig, FissureSlam self) => orig(self);
        public void OnFissureSlamExit(Action<FissureSlam> orig, FissureSlam self) => orig(self);
        public void OnSwatEnter(Action<SwatAwayPlayersWindup> orig, SwatAwayPlayersWindup self) => orig(self);
        public void OnSwatState(Action<SwatAwayPlayersWindup> orig, SwatAwayPlayersWindup self) => orig(self);
        public void OnSwatEnter2(Action<SwatAwayPlayersSlam> orig, SwatAwayPlayersSlam self) => orig(self);
        public void OnSwatExit2(Action<SwatAwayPlayersSlam> orig, SwatAwayPlayersSlam self) => orig(self);
        public void OnDashEnter(Action<CorruptedPathsDash> orig, CorruptedPathsDash self) => orig(self);
        public void OnDashUpdate(Action<CorruptedPathsDash> orig, CorruptedPathsDash self) => orig(self);
        public void OnProcParry(Action<HealthComponent> orig, HealthComponent self) => orig(self);
        public void OnTaintedOfferingUpdate(Action<TaintedOffering> orig, TaintedOffering self) => orig(self);
        public void OnTaintedOfferingEnter(Action<TaintedOffering> orig, TaintedOffering self) => orig(self);
        public void OnLunarRainEnter(Action<LunarRain> orig, LunarRain self) => orig(self);
        public void OnLunarRainGeneratePositions(Action<LunarRain> orig, LunarRain self) => orig(self);
        public void OnLunarRainDetonate(Action<LunarRain> orig, LunarRain self) => orig(self);
        public void OnLunarSpikeEnter(Action<LunarRainDeathState> orig, LunarRainDeathState self) => orig(self);
        public void OnLunarSpikeExplode(Action<LunarRainDeathState> orig, LunarRainDeathState self) => orig(self);
        public void OnLeapEnter(Action<LunarGazeLeap> orig, LunarGazeLeap self) => orig(self);
        public void OnLeapExit(Action<LunarGazeExitLeap> orig, LunarGazeExitLeap self) => orig(self);
        public void OnDevastatorEnter(Action<PrimeDevastator> orig, PrimeDevastator self) => orig(self);
        public void OnDevastatorUpdate(Action<PrimeDevastator> orig, PrimeDevastator self) => orig(self);
        public void OnDevastatorFire(Action<PrimeDevastator> orig, PrimeDevastator self) => orig(self);
        public void OnDevastatorProjectileStart(Action<PrimeDevastatorProjectileController> orig, PrimeDevastatorProjectileController self) => orig(self);
        public void OnDevastatorProjectileUpdate(Action<PrimeDevastatorProjectileController> orig, PrimeDevastatorProjectileController self) => orig(self);
        public void OnAcquireOwner(Action<ProjectileOwnerOrbiter> orig, ProjectileOwnerOrbiter self) => orig(self);
        public void OnDevastatorOrb(Action<PrimeDevastator> orig, PrimeDevastator self) => orig(self);
    }
}
