/*
 * Adds five salvage items from an asset bundle shipped next to the plugin, with each item's spawn
 * weight and on/off switch read from the config file. Awake binds the master switch, loads the
 * bundle, registers every item through Zarejestruj and only then applies the Harmony patches.
 * Zarejestruj records each item with the name of the game item it copies from in the shared Zlom
 * list, which the patches read later when the game starts. If the mod is disabled or the bundle
 * fails to load, Awake returns early, so no patches are applied and Zlom stays empty.
 */
using System.IO;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;
using LethalLib.Modules;

namespace Thule_Scrap
{
    // Specjalizacje klas gry.
    public class ItemModu : Item { }
    /// <summary>
    /// Empty subclasses: they add no members, so they behave exactly like the game types they
    /// extend.
    /// </summary>
    public class ScanNodeModu : ScanNodeProperties { }
    public class PhysicsPropModu : PhysicsProp { }
    public class RzucanyModu : StunGrenadeItem { }
    public class BronModu : Shovel { }

    [BepInPlugin(MyPluginInfo.PLUGIN_GUID, MyPluginInfo.PLUGIN_NAME, MyPluginInfo.PLUGIN_VERSION)]
    [BepInDependency("evaisa.lethallib", BepInDependency.DependencyFlags.HardDependency)]
    public class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// The Harmony id equals the plugin GUID; the instance does nothing until PatchAll runs at
        /// the end of Awake.
        /// </summary>
        private readonly Harmony _harmony = new(MyPluginInfo.PLUGIN_GUID);

        /// <summary>
        /// Assigned first thing in Awake, so it must not be used before the plugin wakes.
        /// </summary>
        internal static ManualLogSource Log { get; private set; } = null!;

        internal static ConfigEntry<bool> Wlaczony { get; private set; } = null!;

        // Złom zarejestrowany w Awake: para (przedmiot, nazwa przedmiotu-wzorca gry).
        // Czyta ją ZlomLatki.
        internal static readonly List<(Item item, string nazwaWzoru)> Zlom
            = new List<(Item, string)>();

        /// <summary>
        /// The order matters: Zlom must be filled before PatchAll, because the patched StartOfRound
        /// methods iterate it.
        /// </summary>
        private void Awake()
        {
            Log = Logger;

            Wlaczony = Config.Bind("General", "Enabled", true,
                "true = the mod works, false = the mod is off (restart the game after changing).");

            if (!Wlaczony.Value)
            {
                Log.LogInfo("Thule_Scrap wyłączony w ustawieniach.");
                return;
            }

            // The bundle file is expected in the same folder as the plugin DLL.
            string bundlePath = Path.Combine(
                Path.GetDirectoryName(Info.Location)!, "thule_scrap");
            // LoadFromFile returns null when the file is missing or unreadable, which the next
            // check handles.
            AssetBundle? bundle = AssetBundle.LoadFromFile(bundlePath);
            if (bundle == null)
            {
                Log.LogError($"Nie wczytano bundla {bundlePath} — złom nie zostanie dodany.");
                return;
            }

            // These rarity values are only defaults; the config entry bound inside Zarejestruj
            // overrides each one.
            Zarejestruj(bundle, folder: "BikeRack",      wzor: "CashRegister", rzadkosc: 50);
            Zarejestruj(bundle, folder: "BikeArm",       wzor: "BigBolt",      rzadkosc: 50);
            Zarejestruj(bundle, folder: "ChildBikeSeat", wzor: "ToyCube",      rzadkosc: 50);
            Zarejestruj(bundle, folder: "PlasticClip",   wzor: "Remote",       rzadkosc: 100);
            Zarejestruj(bundle, folder: "RoofBikeRack",  wzor: "StopSign",     rzadkosc: 50);

            _harmony.PatchAll(typeof(Plugin).Assembly);
            Log.LogInfo($"Thule_Scrap {MyPluginInfo.PLUGIN_VERSION} załadowany. Złom: {string.Join(", ", Zlom.ConvertAll(z => z.item.itemName))}.");
        }

        /// <summary>
        /// Loads the asset at a path built from the folder name, for example
        /// "Assets/Thule_Scrap/BikeRack/BikeRackItem.asset". The item must be loaded before the
        /// config is bound, because its itemName forms the config keys.
        /// </summary>
        private void Zarejestruj(AssetBundle bundle, string folder, string wzor, int rzadkosc)
        {
            Item item = bundle.LoadAsset<Item>($"Assets/Thule_Scrap/{folder}/{folder}Item.asset");

            Utilities.FixMixerGroups(item.spawnPrefab);
            // Registers the prefab as a network prefab so that spawned copies can be replicated to
            // clients.
            NetworkPrefabs.RegisterNetworkPrefab(item.spawnPrefab);

            bool wlaczony = Config.Bind("Scrap", $"{item.itemName} - enabled", true,
                "true = spawns on moons, false = does not spawn (the item stays registered, so saves keep working).").Value;
            // The configured value replaces the default passed in; 0 gives the item no spawn
            // chance.
            rzadkosc = Config.Bind("Scrap", $"{item.itemName} - rarity", rzadkosc,
                "Spawn weight on every moon (0 = never; vanilla scrap uses 1-100).").Value;
            if (!wlaczony)
            {
                // A disabled item is still registered with weight 0 rather than skipped, so items
                // already in saves keep resolving.
                rzadkosc = 0;
                Log.LogInfo($"{item.itemName} wyłączony w ustawieniach — nie pojawi się na księżycach.");
            }

            // The same weight applies to every level type, so a value of 50 means 50 on each moon.
            Items.RegisterScrap(item, rzadkosc, LethalLib.Modules.Levels.LevelTypes.All);
            Zlom.Add((item, wzor));
        }
    }
}
