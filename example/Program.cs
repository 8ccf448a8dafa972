// The host's part: adds the plug-in to a GameObject as the loader does, then wakes and starts a round.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Thule_Scrap;
using UnityEngine;

new GameObject("BepInEx_Manager").AddComponent<Plugin>();
StartOfRound runda = Gra.NowaRunda();
// Awake comes first because LethalLib's Harmony prefix on it appends every registered scrap item
// to allItemsList and to each level's spawnableScrap.
runda.Awake();
// Runs between Awake and Start, so it prints the items as they stand before Start's patches; the
// ?. operators print a blank where a sound, icon or Shovel is missing.
foreach (Item z in runda.allItemsList.itemsList.OfType<ItemModu>())
    Console.WriteLine($"{z.itemName}: {z.grabSFX?.name}, {z.itemIcon?.name}, {z.spawnPrefab.GetComponent<Shovel>()?.swing?.name}");
runda.Start();

public static class Gra
{
    // A round with the game's template items (blank sounds and icons named after them) and three levels.
    public static StartOfRound NowaRunda()
    {
        // g[0] is GeneralItemClass, g[1] SmallItems and g[2] TabletopItems; the order each item
        // lists them in is kept, e.g. Remote's SmallItems, TabletopItems, GeneralItemClass.
        ItemGroup[] g = new[] { "GeneralItemClass", "SmallItems", "TabletopItems" }.Select(n => new ItemGroup { name = n }).ToArray();
        return new StartOfRound
        {
            allItemsList = new AllItemsList { itemsList = { Wzor("CashRegister", g[2], g[0]), Wzor("BigBolt", g[0], g[1]),
                Wzor("ToyCube", g[1], g[2]), Wzor("Remote", g[1], g[2], g[0]), Wzor("StopSign", g[0], g[2]) } },
            levels = new[] { "Skala", "Fiord", "Lodowiec" }.Select(n => new SelectableLevel { PlanetName = n }).ToArray(),
        };
    }

    private static Item Wzor(string nazwa, params ItemGroup[] grupy)
    {
        var prefab = new GameObject(nazwa);
        // Only the StopSign prefab carries a Shovel with swing sounds; every other template has
        // only a PhysicsProp.
        if (nazwa == "StopSign")
        {
            Shovel lopata = prefab.AddComponent<Shovel>();
            (lopata.reelUp, lopata.swing, lopata.hitSFX) = (Dzwiek("reelUp"), Dzwiek("swing"), Dzwiek("hit"));
        }
        else
            prefab.AddComponent<PhysicsProp>();
        return new Item
        {
            name = nazwa, itemName = Regex.Replace(nazwa, "(?<=.)([A-Z])", " $1"), spawnPrefab = prefab, spawnPositionTypes = grupy.ToList(),
            grabSFX = Dzwiek("grab"), dropSFX = Dzwiek("drop"), pocketSFX = Dzwiek("pocket"),
            itemIcon = new Sprite { name = nazwa + " icon" },
        };

        // Each call makes a new clip named after the item and kind, e.g. "BigBolt grab", so tests
        // can tell clips apart by reference.
        AudioClip Dzwiek(string rodzaj) => new() { name = $"{nazwa} {rodzaj}" };
    }
}
