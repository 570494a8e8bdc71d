// The start: does the host's part (the game and the mod loader) and prints what each step gives.
using System.Reflection;
using EntityStates.FalseSonBoss;
using RoR2;
using StormboundAddon;
using StormboundAddon.Changes;
using StormboundFalseSon;
using StormboundFalseSon.Changes;
using UnityEngine;
using UnityEngine.Networking;

// Marks this process as the network server, as in a hosted game, before any plug-in starts.
NetworkServer.active = true;
// These three take item indices 0, 1 and 2, because ItemCatalog.Add numbers items in the order
// they are added; items the plug-ins register get later indices.
AddItem("Tier1Item", ItemTier.Tier1);
AddItem("LunarItem", ItemTier.Lunar);
AddItem("EquipmentRelatedItem", ItemTier.Tier1, ItemTag.EquipmentRelated);
var loader = new GameObject("BepInEx_Manager");
// Awake is called by hand in the order BepInEx gives them: the base mod first, because the addon
// declares a dependency on StormboundFalseSon.
loader.AddComponent<StormboundFalseSonPlugin>().Awake();
loader.AddComponent<StormboundAddonPlugin>().Awake();
// If no text was added for the name token, GetString gives back the token itself.
Console.WriteLine($"Shard: {GeodeItem.geodeItem} \"{Language.GetString(GeodeItem.geodeItem.nameToken)}\", item index {(int)GeodeItem.geodeItem.itemIndex}");
Console.WriteLine($"Base mod handlers hooked: {BaseModHandlers()}");

// Init fills the pool inside the On hook chain. With no hook it would list every Lunar-tier item,
// here LunarItem and the shard, so the printed pool shows what the hooks change.
CostTypeCatalog.LunarItemOrEquipmentCostTypeHelper.Init();
Console.WriteLine("Cleansing shrine pool: " + string.Join(", ", CostTypeCatalog.LunarItemOrEquipmentCostTypeHelper.lunarItemIndices.Select(i => ItemCatalog.GetItemDef(i).name)));

var player = new GameObject("Player").AddComponent<CharacterBody>();
player.inventory = player.gameObject.AddComponent<Inventory>();
player.teamIndex = TeamIndex.Player;
player.isPlayerControlled = true;
// The body must be in instancesList, on the Player team and player-controlled, for team item
// counts to include its inventory.
CharacterBody.instancesList.Add(player);

var stage = new GameObject("Stage").AddComponent<Stage>();
stage.sceneDef = ScriptableObject.CreateInstance<SceneDef>();
stage.sceneDef.cachedName = "lemuriantemple";
// Start raises onStageStartGlobal, so any stage handlers the plug-ins added run now and see this
// scene name.
stage.Start();
// ToList takes the droplets out of liveObjects before the loop destroys them, so the walk does not
// depend on what Destroy does to that list.
foreach (var droplet in GameObject.liveObjects.Select(o => o.GetComponent<PickupDropletController>()).Where(d => d != null).ToList())
{
    Console.WriteLine($"Droplet of {ItemCatalog.GetItemDef(droplet.pickupIndex.itemIndex)} at {droplet.transform.position}, velocity {droplet.velocity}");
    // Picking up by hand: each droplet adds one of its item to the player.
    player.inventory.GiveItem(droplet.pickupIndex.itemIndex);
    UnityEngine.Object.Destroy(droplet.gameObject);
}
Console.WriteLine($"Player's shards: {player.inventory.GetItemCount(GeodeItem.geodeItem.itemIndex)}");

// The first arena starts while the player holds whatever shards the droplets gave. The heart spawn
// between the two arenas runs its OnEnter through the hooks, and the count printed after it shows
// what those hooks did to the shards.
StartArena("Meridian arena, with a shard");
new HeartSpawnState().OnEnter();
Console.WriteLine($"Heart spawned; player's shards: {player.inventory.GetItemCount(GeodeItem.geodeItem.itemIndex)}");
StartArena("Second Meridian arena, without a shard");

// When no tags are passed, params gives a zero-length array, so ContainsTag finds nothing.
static void AddItem(string name, ItemTier tier, params ItemTag[] tags)
{
    var itemDef = ScriptableObject.CreateInstance<ItemDef>();
    itemDef.name = name;
    itemDef.tier = tier;
    itemDef.tags = tags;
    ItemCatalog.Add(itemDef);
}

// The name matters: StartArena removes and lists live objects by whether their names contain
// Geode.
static GameObject Place(string name, float x, float y, float z)
{
    var gameObject = new GameObject(name);
    gameObject.transform.position = new Vector3(x, y, z);
    return gameObject;
}

// Builds a new Meridian trigger on each call, so every arena has its own object and the Start
// hooks run again on it.
static void StartArena(string title)
{
    Console.WriteLine($"--- {title}");
    // The stage is loaded anew: the last arena's geodes are gone.
    GameObject.liveObjects.RemoveAll(o => o.name.Contains("Geode"));
    var arena = new GameObject("MeridianEventTrigger").AddComponent<MeridianEventTriggerInteraction>();
    // The center is at (110, 20, -130), and the four geodes sit 20 units off it along both x and
    // z, one at each corner.
    arena.arenaCenter = Place("ArenaCenter", 110f, 20f, -130f);
    arena.arenaGeode1 = Place("ArenaGeode1", 90f, 20f, -110f);
    arena.arenaGeode2 = Place("ArenaGeode2", 130f, 20f, -110f);
    arena.arenaGeode3 = Place("ArenaGeode3", 90f, 20f, -150f);
    arena.arenaGeode4 = Place("ArenaGeode4", 130f, 20f, -150f);
    // The inner ring is five objects on the center's line, with x running from 107 (i = 1) to 115
    // (i = 5) in steps of 2.
    for (var i = 1; i <= 5; i++) { Place("GeodeInnerRing" + i, 105f + 2f * i, 20f, -130f); }
    // Cleared so that the printed chat holds only the messages from this arena's start.
    Chat.log.Clear();
    arena.Start();
    // True only if every hook in the Start chain passed the call on to orig, all the way down to
    // the vanilla body.
    Console.WriteLine($"Vanilla start ran: {arena.vanillaStarted}");
    Console.WriteLine("Chat: " + string.Join(" | ", Chat.log));
    // A count that differs from the last print shows that starting the arena hooked or unhooked
    // base mod handlers.
    Console.WriteLine($"Base mod handlers hooked: {BaseModHandlers()}");
    Console.WriteLine($"Lunar rain KillOnTimer duration: {FalseSonChanges.lunarRainPrefab.GetComponent<KillOnTimer>().duration}");
    Console.WriteLine($"Geode prefab has GeodeHalcyoniteController: {GeodeChanges.geodePrefab.GetComponent<GeodeHalcyoniteController>() != null}");
    // Lists every live object whose name contains Geode, so objects the start added or removed
    // show up here.
    Console.WriteLine("Live geodes: " + string.Join(", ", GameObject.liveObjects.Where(o => o.name.Contains("Geode")).Select(o => $"{o.name} {o.transform.position}")));
}

// Counts the base mod's handlers in every hook event of the game, R2API and the generated hooks.
static int BaseModHandlers() => typeof(Configs).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
    .Select(f => f.GetValue(null)).OfType<Delegate>().SelectMany(d => d.GetInvocationList())
    .Count(d => d.Method.DeclaringType.Namespace.StartsWith("StormboundFalseSon"));
