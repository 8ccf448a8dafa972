// Stand-in for the LethalLib content library, which can't be had here: only what Thule_Scrap calls.
// It hooks the round's Awake with Harmony to put registered scrap into the item list and on every level.
using System.Collections.Generic;
using HarmonyLib;
using UnityEngine;

namespace LethalLib.Modules;

public static class Utilities
{
    // The stand-in engine has no audio mixer, so there is nothing to fix.
    public static void FixMixerGroups(GameObject prefab) { }
}

public static class NetworkPrefabs
{
    public static readonly List<GameObject> Zarejestrowane = new();

    public static void RegisterNetworkPrefab(GameObject prefab) => Zarejestrowane.Add(prefab);
}

public static class Levels
{
    public enum LevelTypes { All }
}

public static class Items
{
    private static readonly List<(Item item, int rarity)> _zlom = new();

    public static void RegisterScrap(Item spawnableItem, int rarity, Levels.LevelTypes levelFlags)
    {
        if (_zlom.Count == 0)
            new Harmony("evaisa.lethallib").Patch(AccessTools.Method(typeof(StartOfRound), "Awake"),
                new HarmonyMethod(typeof(Items), nameof(PrzedAwake)));
        _zlom.Add((spawnableItem, rarity));
    }

    private static void PrzedAwake(StartOfRound __instance)
    {
        foreach (var (item, rarity) in _zlom)
        {
            __instance.allItemsList.itemsList.Add(item);
            foreach (SelectableLevel level in __instance.levels)
                level.spawnableScrap.Add(new SpawnableItemWithRarity { spawnableItem = item, rarity = rarity });
        }
    }
}
