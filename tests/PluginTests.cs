using System.Reflection;
using EntityStates.FalseSonBoss;
using HarmonyLib;
using RoR2;
using StormboundAddon;
using StormboundAddon.Changes;
using StormboundFalseSon;
using StormboundFalseSon.Changes;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

// Does the host's part once for the process: the item catalog, then the base mod's plug-in and this one, as the loader would.
public class PluginFixture
{
    /// <summary>
    /// Field initialisers run before the constructor body, so all three items are in the catalog
    /// before either plug-in wakes. The plain tier-1 item is the control that the cleansing pool
    /// must leave out.
    /// </summary>
    public readonly ItemDef tier1 = AddItem(ItemTier.Tier1), lunar = AddItem(ItemTier.Lunar), equipment = AddItem(ItemTier.Tier1, ItemTag.EquipmentRelated);
    /// <summary>
    /// Names of the base mod's handlers right after both Awake calls, sorted. The Meridian tests
    /// compare against it to see that a start with a shard leaves the tweaks as they were, or puts
    /// them back.
    /// </summary>
    public readonly List<string> handlersAfterAwake;

    public PluginFixture()
    {
        // The stub AddComponent calls no Awake, so each plug-in is woken by hand, base mod first
        // as its plug-in must be in place before the add-on hooks it.
        var loader = new GameObject("BepInEx_Manager");
        loader.AddComponent<StormboundFalseSonPlugin>().Awake();
        loader.AddComponent<StormboundAddonPlugin>().Awake();
        handlersAfterAwake = PluginTests.BaseModHandlers();
    }

    private static ItemDef AddItem(ItemTier tier, params ItemTag[] tags)
    {
        var itemDef = ScriptableObject.CreateInstance<ItemDef>();
        itemDef.tier = tier;
        itemDef.tags = tags;
        ItemCatalog.Add(itemDef);
        return itemDef;
    }
}

// The tests share the plug-ins' static state, so they stay in one class and run one after another.
public class PluginTests : IClassFixture<PluginFixture>
{
    private readonly PluginFixture fixture;

    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test. It undoes
    /// what earlier tests left: the temple test turns the server flag off, and most tests add
    /// bodies, objects or chat lines.
    /// </summary>
    public PluginTests(PluginFixture fixture)
    {
        this.fixture = fixture;
        NetworkServer.active = true;
        GameObject.liveObjects.Clear();
        CharacterBody.instancesList.Clear();
        Chat.log.Clear();
    }

    /// <summary>
    /// Reads every static field, public or not, in the assembly that holds Configs. It keeps the
    /// delegates among them and flattens their invocation lists. Only methods declared in a
    /// StormboundFalseSon namespace are kept, as Class.Method, sorted so registration order does
    /// not matter. After a start with no shard it is just the three OnMeridianStart entries.
    /// </summary>
    public static List<string> BaseModHandlers() => typeof(Configs).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
        .Select(f => f.GetValue(null)).OfType<Delegate>().SelectMany(d => d.GetInvocationList())
        .Where(d => d.Method.DeclaringType.Namespace.StartsWith("StormboundFalseSon"))
        .Select(d => $"{d.Method.DeclaringType.Name}.{d.Method.Name}").Order().ToList();

    /// <summary>
    /// The body goes into instancesList, which the test constructor empties. A count of 0 gives a
    /// player with no shard, which the Meridian tests use.
    /// </summary>
    private static CharacterBody Player(int shards)
    {
        var body = new GameObject("Player").AddComponent<CharacterBody>();
        body.inventory = body.gameObject.AddComponent<Inventory>();
        body.inventory.GiveItem(GeodeItem.geodeItem.itemIndex, shards);
        body.teamIndex = TeamIndex.Player;
        body.isPlayerControlled = true;
        CharacterBody.instancesList.Add(body);
        return body;
    }

    /// <summary>
    /// The centre is at (110, 20, -130). The four arena geodes and five GeodeInnerRing objects
    /// exist only as live objects, so the shardless test can see whether they are gone.
    /// </summary>
    private static MeridianEventTriggerInteraction Arena()
    {
        var arena = new GameObject("MeridianEventTrigger").AddComponent<MeridianEventTriggerInteraction>();
        arena.arenaCenter = new GameObject("ArenaCenter");
        arena.arenaCenter.transform.position = new Vector3(110f, 20f, -130f);
        arena.arenaGeode1 = new GameObject("ArenaGeode1");
        arena.arenaGeode2 = new GameObject("ArenaGeode2");
        arena.arenaGeode3 = new GameObject("ArenaGeode3");
        arena.arenaGeode4 = new GameObject("ArenaGeode4");
        for (var i = 1; i <= 5; i++) { new GameObject("GeodeInnerRing" + i); }
        return arena;
    }

    /// <summary>
    /// Droplets are gathered from all live objects, not only from this call, so counts add up
    /// within one test: 1 after the first temple, 2 after the second.
    /// </summary>
    private static List<PickupDropletController> StartStage(string name)
    {
        var stage = new GameObject("Stage").AddComponent<Stage>();
        stage.sceneDef = ScriptableObject.CreateInstance<SceneDef>();
        stage.sceneDef.cachedName = name;
        stage.Start();
        return GameObject.liveObjects.Select(o => o.GetComponent<PickupDropletController>()).Where(d => d != null).ToList();
    }

    /// <summary>
    /// The hook class keeps its subscribers in a private static field named after the hooked
    /// method; this lists their method names.
    /// </summary>
    private static IEnumerable<string> Hooked(Type hooks, string name) =>
        ((Delegate)hooks.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).GetInvocationList().Select(d => d.Method.Name);

    [Fact]
    public void AwakeRegistersTheShardAndPutsMainsHooksInPlace()
    {
        Assert.Same(GeodeItem.geodeItem, ItemCatalog.GetItemDef(GeodeItem.geodeItem.itemIndex));
        Assert.Contains("OnFalseSonSpawn", Hooked(typeof(On.EntityStates.FalseSonBoss.HeartSpawnState), "OnEnter"));
        Assert.Contains("OnCleanseInit", Hooked(typeof(On.RoR2.CostTypeCatalog.LunarItemOrEquipmentCostTypeHelper), "Init"));
        foreach (var changes in new[] { typeof(FalseSonChanges), typeof(LaserChanges), typeof(GeodeChanges) })
        {
            // Each change class's OnMeridianStart must carry exactly one Harmony prefix, so the
            // add-on patched all three once.
            Assert.Single(Harmony.GetPatchInfo(AccessTools.Method(changes, "OnMeridianStart")).Prefixes);
        }
        // A list equal to its distinct form means no handler was registered twice.
        Assert.Equal(fixture.handlersAfterAwake.Distinct(), fixture.handlersAfterAwake);
    }

    [Fact]
    public void ShardIsALunarItemWithItsTokensModelAndIcon()
    {
        var shard = GeodeItem.geodeItem;
        Assert.Contains("StormboundAddon", shard.ToString());
        Assert.Equal("Meridian Shard", Language.GetString(shard.nameToken));
        Assert.Equal("A golden shard from an ancient temple, brimming with electricity.", Language.GetString(shard.pickupToken));
        // The description is expected to be the same text as the pickup line.
        Assert.Equal(Language.GetString(shard.pickupToken), Language.GetString(shard.descriptionToken));
        Assert.Same(GeodeItem.itemPrefab, shard.pickupModelPrefab);
        Assert.Equal("StormboundAddonItem", shard.pickupModelPrefab.name);
        Assert.Same(GeodeItem.itemIcon, shard.pickupIconSprite);
        Assert.Equal(ItemTier.Lunar, shard.tier);
    }

    [Fact]
    public void TempleStageDropsOneShardOnTheServerOnly()
    {
        var droplet = Assert.Single(StartStage("lemuriantemple"));
        Assert.Equal(GeodeItem.geodeItem.itemIndex, droplet.pickupIndex.itemIndex);
        Assert.Equal(new Vector3(-9.17f, 23.92f, -174.18f), droplet.transform.position);
        Assert.Equal(Vector3.zero, droplet.velocity);
        // The second temple start adds one more droplet to the one still live. A non-temple stage
        // and a client-only start add none, so the count stays 2.
        Assert.Equal(2, StartStage("lemuriantemple").Count);
        Assert.Equal(2, StartStage("golemplains").Count);
        NetworkServer.active = false;
        Assert.Equal(2, StartStage("lemuriantemple").Count);
    }

    [Fact]
    public void HeartSpawnTakesOneShardFromEveryInventoryThenEnters()
    {
        var carrier = Player(2);
        // A monster with no inventory sits in the list too, and the spawn must still go through.
        CharacterBody.instancesList.Add(new GameObject("Monster").AddComponent<CharacterBody>());
        var state = new HeartSpawnState();
        state.OnEnter();
        // Two shards become one: exactly one is taken per inventory.
        Assert.Equal(1, carrier.inventory.GetItemCount(GeodeItem.geodeItem.itemIndex));
        Assert.True(state.entered);
    }

    [Fact]
    public void CleansingPoolHoldsLunarAndEquipmentItemsButNotTheShard()
    {
        CostTypeCatalog.LunarItemOrEquipmentCostTypeHelper.Init();
        // Only the lunar and equipment-related items are expected, in that order. The shard is
        // left out though it is lunar, and the plain tier-1 item is left out as well.
        Assert.Equal([fixture.lunar.itemIndex, fixture.equipment.itemIndex], CostTypeCatalog.LunarItemOrEquipmentCostTypeHelper.lunarItemIndices);
    }

    [Fact]
    public void MeridianStartWithAShardKeepsTheBaseModTweaks()
    {
        Player(1);
        var arena = Arena();
        arena.Start();
        Assert.True(arena.vanillaStarted);
        Assert.Equal(fixture.handlersAfterAwake, BaseModHandlers());
        Assert.Contains(arena.arenaGeode1, GameObject.liveObjects);
        // With a shard the vanilla start runs, the handler set matches the snapshot and the arena
        // geodes stay. One world-event line goes to chat.
        Assert.Equal(["<style=cWorldEvent>The storm rumbles in anticipation...</style>"], Chat.log);
    }

    [Fact]
    public void MeridianStartWithoutAShardStripsTheTweaksUntilAShardIsBack()
    {
        Player(0);
        var arena = Arena();
        arena.Start();
        // With no shard anywhere, the vanilla start is expected not to run.
        Assert.False(arena.vanillaStarted);
        // Only the three OnMeridianStart handlers remain, as they must stay to react to the next
        // start.
        Assert.Equal(["FalseSonChanges.OnMeridianStart", "GeodeChanges.OnMeridianStart", "LaserChanges.OnMeridianStart"], BaseModHandlers());
        Assert.Equal(12f, FalseSonChanges.lunarRainPrefab.GetComponent<KillOnTimer>().duration);
        Assert.Null(GeodeChanges.geodePrefab.GetComponent<GeodeHalcyoniteController>());
        // ArenaGeode1 to 4 and all five inner rings have left the live list, and two Geode clones
        // are in their place.
        Assert.Equal(["ArenaCenter", "Geode(Clone)", "Geode(Clone)"], GameObject.liveObjects.Select(o => o.name).Where(n => n.Contains("Geode") || n.StartsWith("Arena")));
        // Each clone is 0.8 below the centre height of 20: (110 + 60, 19.2, -130 + 21.8) and (110
        // - 56.4, 19.2, -130 - 20.75).
        Assert.Equal([new Vector3(170f, 20f - 0.8f, -108.2f), new Vector3(53.6f, 20f - 0.8f, -150.75f)],
            GameObject.liveObjects.Where(o => o.name == "Geode(Clone)").Select(o => o.transform.position));

        // The shardless player is still listed. One carrier of a single shard is enough for the
        // next start to bring the whole handler set and the geode controller back.
        Player(1);
        Arena().Start();
        Assert.Equal(fixture.handlersAfterAwake, BaseModHandlers());
        Assert.NotNull(GeodeChanges.geodePrefab.GetComponent<GeodeHalcyoniteController>());
    }

    [Fact]
    public void HelpersGiveStackTextsStatsAndLambdaBodies()
    {
        Assert.Equal(" <style=cStack>(+5% per stack)</style>", Main.GetStackDesc(5f, "%"));
        Assert.Equal(" <style=cStack>(-3% per stack)</style>", Main.GetStackDesc(-3f, "%"));
        Assert.Equal("", Main.GetStackDesc(0f, "%"));
        // Both expected values fit base + per-stack × (stacks - 1): 10 + 5 × 2 = 20, and with 0
        // stacks 10 + 5 × -1 = 5.
        Assert.Equal(20f, Main.GetStackedStats(10f, 5f, 3));
        Assert.Equal(5, Main.GetStackedStatsInt(10, 5, 0));
        // The reduction helper gives 1 for one stack and 2 for two stacks of 0.5.
        Assert.Equal(2f, Main.ConvertReductionIntoStackingDivision(0.5f, 2));
        Assert.Equal(1f, Main.ConvertReductionIntoStackingDivision(0.5f, 1));
        var bodies = Main.GetAnonymousMethods(typeof(Lambdas), "Make");
        // Make holds three bodies: the lambdas twice and next, and the static local function
        // Local. Other's lambda must not be counted.
        Assert.Equal(3, bodies.Count);
        Assert.All(bodies, m => Assert.StartsWith("<Make>", m.Name));
        // The bodies must come back sorted by name.
        Assert.Equal(bodies.OrderBy(m => m.Name), bodies);
        // At least one body must be declared on Lambdas itself.
        Assert.Contains(bodies, m => m.DeclaringType == typeof(Lambdas));
    }

    /// <summary>
    /// Its methods exist only as input for the GetAnonymousMethods checks, and their results are
    /// never used.
    /// </summary>
    private class Lambdas
    {
        public static int Make(int x)
        {
            Func<int, int> twice = y => y * 2;
            Func<int> next = () => x + 1;
            return twice(next()) + Local(x);
            static int Local(int y) => y;
        }

        public static void Other() { Action nothing = () => { }; nothing(); }
    }
}
