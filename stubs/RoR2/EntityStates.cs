// Stand-in for the game's entity states (EntityStates) that the hooks name; only the heart spawn is entered here.
namespace EntityStates.FalseSonBoss
{
    public class HeartSpawnState
    {
        public bool entered;

        public void OnEnter() => On.EntityStates.FalseSonBoss.HeartSpawnState.Call(this, self => self.entered = true);
    }

    /// <summary>
    /// These states are empty here, so the methods their hooks name do not exist and never run.
    /// </summary>
    public class Lightning1SpawnState { }
    public class Lightning2SpawnState { }
    public class SkyJumpDeathState { }
    public class FissureSlam { }
    public class SwatAwayPlayersWindup { }
    public class SwatAwayPlayersSlam { }
    public class CorruptedPathsDash { }
    public class TaintedOffering { }
    public class LunarRain { }
    public class LunarGazeLeap { }
    public class LunarGazeExitLeap { }
    public class PrimeDevastator { }
}

namespace EntityStates.PrimeMeridian
{
    public class LunarGazeLaserCharge { }
    public class LunarGazeLaserFire { }
}

namespace EntityStates.Geode
{
    public class GeodeInert { }
}

namespace EntityStates.Destructible
{
    public class LunarRainDeathState { }
}
