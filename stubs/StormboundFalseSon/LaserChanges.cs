// Stand-in for the base mod's laser tweaks: Initialize hooks the Meridian start and the laser handlers; each only calls orig.
using EntityStates.PrimeMeridian;
using RoR2;

namespace StormboundFalseSon.Changes
{
    public class LaserChanges
    {
        public void Initialize()
        {
            On.RoR2.MeridianEventTriggerInteraction.Start += OnMeridianStart;
            On.EntityStates.PrimeMeridian.LunarGazeLaserCharge.OnEnter += OnLaserChargeEnter;
            On.EntityStates.PrimeMeridian.LunarGazeLaserCharge.FixedUpdate += OnLaserChargeUpdate;
            On.EntityStates.PrimeMeridian.LunarGazeLaserFire.OnEnter += OnLaserFireEnter;
            On.EntityStates.PrimeMeridian.LunarGazeLaserFire.FixedUpdate += OnLaserFireUpdate;
            On.EntityStates.PrimeMeridian.LunarGazeLaserFire.OnExit += OnLaserFireExit;
            On.EntityStates.PrimeMeridian.LunarGazeLaserFire.UpdateTargettingLasers += OnLaserFireTarget;
            On.EntityStates.PrimeMeridian.LunarGazeLaserFire.RetractLasers += OnLaserFireRetract;
        }

        public void OnMeridianStart(On.RoR2.MeridianEventTriggerInteraction.orig_Start orig, MeridianEventTriggerInteraction self) => orig(self);
        public void OnLaserChargeEnter(Action<LunarGazeLaserCharge> orig, LunarGazeLaserCharge self) => orig(self);
        public void OnLaserChargeUpdate(Action<LunarGazeLaserCharge> orig, LunarGazeLaserCharge self) => orig(self);
        public void OnLaserFireEnter(Action<LunarGazeLaserFire> orig, LunarGazeLaserFire self) => orig(self);
        public void OnLaserFireUpdate(Action<LunarGazeLaserFire> orig, LunarGazeLaserFire self) => orig(self);
        public void OnLaserFireExit(Action<LunarGazeLaserFire> orig, LunarGazeLaserFire self) => orig(self);
        public void OnLaserFireTarget(Action<LunarGazeLaserFire> orig, LunarGazeLaserFire self) => orig(self);
        public void OnLaserFireRetract(Action<LunarGazeLaserFire> orig, LunarGazeLaserFire self) => orig(self);
    }
}
