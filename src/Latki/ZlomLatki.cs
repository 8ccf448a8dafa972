/*
 * Patches StartOfRound so the items listed in Plugin.Zlom borrow their sounds, icon, spawn groups
 * and swing sounds from the game items they are paired with. The copying runs after Awake. A
 * diagnostic pass after Start logs where each item can spawn and at what weight.
 */
using System;
using System.Linq;
using HarmonyLib;
using UnityEngine;

namespace Thule_Scrap.Latki
{
    // Dźwięki, ikona i grupy miejsc spawnu bierze się z oryginalnych przedmiotów-wzorców gry
    // (allItemsList.itemsList). Przedmioty dwuręczne zachowują tylko grupę GeneralItemClass.
    [HarmonyPatch]
    internal static class ZlomLatki
    {
        [HarmonyPatch(typeof(StartOfRound), "Awake")]
        [HarmonyPostfix]
        private static void PoAwake(StartOfRound __instance)
        {
            foreach (var (zlom, nazwaWzoru) in Plugin.Zlom)
            {
                // The template is matched by the Unity object name, not by itemName, and null
                // entries are skipped.
                Item? wzor = __instance.allItemsList.itemsList.Find(
                    (Item i) => i != null && i.name == nazwaWzoru);
                if (wzor == null)
                {
                    Plugin.Log.LogWarning($"Brak przedmiotu gry {nazwaWzoru} — {zlom.itemName} bez dźwięków, ikony i grup spawnu.");
                    continue;
                }
                zlom.grabSFX      = wzor.grabSFX;
                zlom.dropSFX      = wzor.dropSFX;
                zlom.pocketSFX    = wzor.pocketSFX;
                zlom.itemIcon     = wzor.itemIcon;
                // Two-handed items keep only the group named "GeneralItemClass": a template list
                // [X, GeneralItemClass] becomes [GeneralItemClass], and a list without it becomes
                // empty. One-handed items copy the whole list.
                zlom.spawnPositionTypes = wzor.spawnPositionTypes.Where(
                    g => !zlom.twoHanded || g.name == "GeneralItemClass").ToList();
                // Swing sounds are copied only when both prefabs carry a Shovel component.
                Shovel? sh = zlom.spawnPrefab.GetComponent<Shovel>();
                Shovel? wzorSh = wzor.spawnPrefab != null ? wzor.spawnPrefab.GetComponent<Shovel>() : null;
                if (sh != null && wzorSh != null)
                {
                    // Dźwięki zamachu z broni-wzorca.
                    sh.reelUp = wzorSh.reelUp;
                    sh.swing = wzorSh.swing;
                    sh.hitSFX = wzorSh.hitSFX;
                }
                else if (sh != null && wzorSh == null)
                {
                    Plugin.Log.LogWarning($"{nazwaWzoru} nie jest bronią (Shovel) — {zlom.itemName} bez dźwięków zamachu.");
                }
            }
        }

        [HarmonyPatch(typeof(StartOfRound), "Start")]
        [HarmonyPostfix]
        private static void PoStart(StartOfRound __instance)
        {
            // Diagnostyka w LogInfo: indeks, grupy spawnu i rzadkość przedmiotu na każdym księżycu.
            foreach (var (zlom, nazwaWzoru) in Plugin.Zlom)
            {
                // For each moon, the first spawn entry for this item is taken and moons without
                // one are dropped, which yields strings like "Planet=50".
                var hosty = __instance.levels.Select(l =>
                    (planeta: l.PlanetName, wpis: l.spawnableScrap.FirstOrDefault(s => s.spawnableItem == zlom)))
                    .Where(x => x.wpis != null).Select(x => $"{x.planeta}={x.wpis!.rarity}");
                // IndexOf returns -1 when the item is not in allItemsList.
                Plugin.Log.LogInfo($"{zlom.itemName}: indeks w allItemsList {__instance.allItemsList.itemsList.IndexOf(zlom)}; " +
                    $"grupy spawnu: {string.Join(", ", zlom.spawnPositionTypes.Select(g => g.name))}; rzadkość: {string.Join(", ", hosty)}");
            }
        }
    }
}
