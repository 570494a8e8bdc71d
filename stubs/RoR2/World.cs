// Stand-in for the game's (RoR2) bodies, stages, chat and the Meridian event; plain, they let the plug-ins run.
using UnityEngine;

namespace RoR2
{
    public enum TeamIndex { Neutral, Player }

    public class CharacterBody : MonoBehaviour
    {
        public static readonly List<CharacterBody> instancesList = new();
        public Inventory inventory;
        public TeamIndex teamIndex;
        public bool isPlayerControlled;
    }

    public static class Util
    {
        public struct GetTotalItemCountFromTeamArgs
        {
            public ItemIndex itemIndex;
            public TeamIndex requiredTeam;
            public bool requiresAlive, requiresConnected, onlyPlayerControlledCharacters;

            public GetTotalItemCountFromTeamArgs(ItemIndex itemIndex) { this.itemIndex = itemIndex; }
        }

        // Every listed body is alive and connected here, so only the team and player control are checked.
        public static int GetTotalItemCountFromTeam(GetTotalItemCountFromTeamArgs args) => CharacterBody.instancesList
            .Where(body => body.teamIndex == args.requiredTeam && (body.isPlayerControlled || !args.onlyPlayerControlledCharacters) && body.inventory != null)
            .Sum(body => body.inventory.GetItemCount(args.itemIndex));
    }

    public class SceneDef : ScriptableObject { public string cachedName; }

    public class Stage : MonoBehaviour
    {
        public static event Action<Stage> onStageStartGlobal;
        public SceneDef sceneDef;

        public void Start() => onStageStartGlobal?.Invoke(this);
    }

    public static class Chat
    {
        public static readonly List<string> log = new();

        public class SimpleChatMessage { public string baseToken; }

        /// <summary>
        /// Here the message is only added to a local log as translated text, while the game sends
        /// the broadcast to every client.
        /// </summary>
        public static void SendBroadcastChat(SimpleChatMessage message) => log.Add(Language.GetString(message.baseToken));
    }

    public class LightningStrikePattern { }

    public class LightningStormController : MonoBehaviour
    {
        /// <summary>
        /// Does nothing here; the game applies the pattern to the storm.
        /// </summary>
        public static void SetStormStrikePattern(LightningStrikePattern pattern) { }
    }

    public class MeridianEventTriggerInteraction : MonoBehaviour
    {
        public MeridianEventTriggerInteraction eventTriggerInteraction;
        public AK.Wwise.Event startSceneAMB = new();
        public LightningStrikePattern startingLightningStrikePattern = new();
        public GameObject arenaCenter, arenaGeode1, arenaGeode2, arenaGeode3, arenaGeode4;
        public bool vanillaStarted;

        public void ApplyCurrentState() { }

        public void Start() => On.RoR2.MeridianEventTriggerInteraction.Call(this, self => self.vanillaStarted = true);
    }

    public class KillOnTimer : MonoBehaviour { public float duration; }

    public class DamageReport { }

    public class GlobalEventManager : MonoBehaviour
    {
        /// <summary>
        /// Never raised in this stub, while the game raises it on every character's death.
        /// </summary>
        public static event Action<DamageReport> onCharacterDeathGlobal;
    }

    public class LightningStrikeInstance { }

    public class HealthComponent : MonoBehaviour { }

    public class GeodeController : MonoBehaviour { }
}

namespace RoR2.Projectile
{
    public class ProjectileOwnerOrbiter : UnityEngine.MonoBehaviour { }
}

public class PrimeDevastatorProjectileController : UnityEngine.MonoBehaviour { }
