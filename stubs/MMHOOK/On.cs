// Stand-in for the game's generated hooks (On.*, IL.*): a static class per hooked type, an event per hooked method. Where
// the game's stand-in runs a method, its hooks chain as the real ones do: the last added runs first, each gets the next as orig.
using MonoMod.Cil;

namespace On
{
    /// <summary>
    /// Every plain hook event here shares this one shape, orig and instance only, while the
    /// generated hooks give each method its own delegates carrying its parameters and return value.
    /// </summary>
    public delegate void Handler<T>(Action<T> orig, T self);
}

namespace On.EntityStates.FalseSonBoss
{
    using S = global::EntityStates.FalseSonBoss;

    public static class HeartSpawnState
    {
        public delegate void orig_OnEnter(S.HeartSpawnState self);
        public delegate void hook_OnEnter(orig_OnEnter orig, S.HeartSpawnState self);
        public static event hook_OnEnter OnEnter;

        internal static void Call(S.HeartSpawnState self, orig_OnEnter orig)
        {
            foreach (hook_OnEnter hook in OnEnter?.GetInvocationList() ?? []) { var next = orig; orig = s => hook(next, s); }
            orig(self);
        }
    }

    /// <summary>
    /// Nothing raises these events in this stub, so handlers added to them are stored but never
    /// run; the generated hooks instead detour the method as soon as a handler is added.
    /// </summary>
    public static class Lightning1SpawnState { public static event Handler<S.Lightning1SpawnState> OnEnter; }
    public static class Lightning2SpawnState { public static event Handler<S.Lightning2SpawnState> OnEnter; }
    public static class SkyJumpDeathState { public static event Handler<S.SkyJumpDeathState> GiveColossusItem; }
    public static class FissureSlam { public static event Handler<S.FissureSlam> HasLoSToPlayer, DetonateAuthority, OnEnter, TriggerAnimationEvent, OnExit; }
    public static class SwatAwayPlayersWindup { public static event Handler<S.SwatAwayPlayersWindup> OnEnter, GetNextStateAuthority; }
    public static class SwatAwayPlayersSlam { public static event Handler<S.SwatAwayPlayersSlam> OnEnter, OnExit; }
    public static class CorruptedPathsDash { public static event Handler<S.CorruptedPathsDash> OnEnter, FixedUpdate; }
    public static class TaintedOffering { public static event Handler<S.TaintedOffering> FixedUpdate, OnEnter; }
    public static class LunarRain { public static event Handler<S.LunarRain> OnEnter, TryGeneratePositionsFromStage, DetonateAuthority; }
    public static class LunarGazeLeap { public static event Handler<S.LunarGazeLeap> OnEnter; }
    public static class LunarGazeExitLeap { public static event Handler<S.LunarGazeExitLeap> OnEnter; }
    public static class PrimeDevastator { public static event Handler<S.PrimeDevastator> OnEnter, FixedUpdate, FireDevastator, CreateOrbChain; }
}

namespace On.EntityStates.PrimeMeridian
{
    using S = global::EntityStates.PrimeMeridian;

    public static class LunarGazeLaserCharge { public static event Handler<S.LunarGazeLaserCharge> OnEnter, FixedUpdate; }
    public static class LunarGazeLaserFire { public static event Handler<S.LunarGazeLaserFire> OnEnter, FixedUpdate, OnExit, UpdateTargettingLasers, RetractLasers; }
}

namespace On.EntityStates.Geode
{
    public static class GeodeInert { public static event Handler<global::EntityStates.Geode.GeodeInert> FixedUpdate; }
}

namespace On.EntityStates.Destructible
{
    public static class LunarRainDeathState { public static event Handler<global::EntityStates.Destructible.LunarRainDeathState> OnEnter, Explode; }
}

namespace On.RoR2
{
    using S = global::RoR2;

    public static class MeridianEventTriggerInteraction
    {
        public delegate void orig_Start(S.MeridianEventTriggerInteraction self);
        public delegate void hook_Start(orig_Start orig, S.MeridianEventTriggerInteraction self);
        public static event hook_Start Start;
        public static event Handler<S.MeridianEventTriggerInteraction> HandleFSBFPhase1State, HandleFSBFPhase3State, HandleMeridianEventClearedState;

        internal static void Call(S.MeridianEventTriggerInteraction self, orig_Start orig)
        {
            foreach (hook_Start hook in Start?.GetInvocationList() ?? []) { var next = orig; orig = s => hook(next, s); }
            orig(self);
        }
    }

    public static class CostTypeCatalog
    {
        public static class LunarItemOrEquipmentCostTypeHelper
        {
            public delegate void orig_Init();
            public delegate void hook_Init(orig_Init orig);
            public static event hook_Init Init;

            internal static void Call(orig_Init orig)
            {
                foreach (hook_Init hook in Init?.GetInvocationList() ?? []) { var next = orig; orig = () => hook(next); }
                orig();
            }
        }
    }

    public static class LightningStrikeInstance { public static event Handler<S.LightningStrikeInstance> SetupDefaultBlastInfo; }
    public static class HealthComponent { public static event Handler<S.HealthComponent> ProcParry; }
    public static class GeodeController { public static event Handler<S.GeodeController> OnInteractionBegin; }
}

namespace On.RoR2.Projectile
{
    public static class ProjectileOwnerOrbiter { public static event Handler<global::RoR2.Projectile.ProjectileOwnerOrbiter> AcquireOwner; }
}

namespace On
{
    public static class PrimeDevastatorProjectileController { public static event Handler<global::PrimeDevastatorProjectileController> Start, Update; }
}

namespace IL.EntityStates.Geode
{
    /// <summary>
    /// Manipulators added here never run, whereas in MonoMod adding one runs it at once to rewrite
    /// the method's IL.
    /// </summary>
    public static class GeodeShatter { public static event ILContext.Manipulator HandleCleanseNearbyPlayers; }
}

namespace IL.RoR2
{
    public static class MeridianEventTriggerInteraction { public static event ILContext.Manipulator OnMiddleRingStartFalling, OnOuterRingStartFalling, HandleEventClearedFX; }
}
