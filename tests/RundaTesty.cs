// The plug-in is loaded once in this process; each test plays a round of the example's game.
using System;
using System.IO;
using System.Linq;
using HarmonyLib;
using LethalLib.Modules;
using Thule_Scrap;
using UnityEngine;
using Xunit;

public class RundaTesty
{
    /// <summary>
    /// The static constructor runs once before the first test, so registration and patching happen
    /// once per process and every later round reuses them.
    /// </summary>
    static RundaTesty() => new GameObject("BepInEx_Manager").AddComponent<Plugin>();

    /// <summary>
    /// zmiana edits the fresh round before Awake, so its changes are in place when the patches run.
    /// Console output is swapped for a StringWriter only across Awake and Start, which captures
    /// just the plug-in's log for that round.
    /// </summary>
    private static (StartOfRound runda, string log) Runda(Action<StartOfRound>? zmiana = null)
    {
        StartOfRound runda = Gra.NowaRunda();
        zmiana?.Invoke(runda);
        TextWriter konsola = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        runda.Awake();
        runda.Start();
        Console.SetOut(konsola);
        return (runda, log.ToString());
    }

    /// <summary>
    /// First throws if no item has that display name, failing the test.
    /// </summary>
    private static Item Przedmiot(StartOfRound runda, string itemName) => runda.allItemsList.itemsList.First(i => i.itemName == itemName);

    [Fact]
    public void Start_rejestruje_piec_przedmiotow_i_naklada_latki()
    {
        var (runda, _) = Runda();
        // levels[2] is "Lodowiec"; entries appear in registration order.
        Assert.Equal(new[] { "Bike rack=50", "Bike arm=50", "Child bike seat=50", "Plastic clip=100", "Roof bike rack=50" },
            runda.levels[2].spawnableScrap.Select(s => $"{s.spawnableItem.itemName}={s.rarity}"));
        // NetworkPrefabs keeps a static list and the plug-in loads once, so the count stays 5
        // however many rounds the tests play.
        Assert.Equal(5, NetworkPrefabs.Zarejestrowane.Count);
        Assert.Contains(Harmony.GetPatchInfo(AccessTools.Method(typeof(StartOfRound), "Start"))!.Postfixes, p => p.owner == "Nordwind.Thule_Scrap");
    }

    [Fact]
    public void Pobudka_kopiuje_dzwieki_ikone_i_grupy_a_dwureczny_tylko_GeneralItemClass()
    {
        var (runda, _) = Runda();
        // Toy Cube is the template of Child bike seat, so the sounds and icon must be the very
        // same objects.
        Item wzor = Przedmiot(runda, "Toy Cube"), zlom = Przedmiot(runda, "Child bike seat");
        Assert.Equal((wzor.grabSFX, wzor.dropSFX, wzor.pocketSFX, wzor.itemIcon), (zlom.grabSFX, zlom.dropSFX, zlom.pocketSFX, zlom.itemIcon));
        Assert.Equal(wzor.spawnPositionTypes, zlom.spawnPositionTypes);
        // Two-handed: CashRegister's [TabletopItems, GeneralItemClass] is cut to GeneralItemClass.
        Assert.Equal(new[] { "GeneralItemClass" }, Przedmiot(runda, "Bike rack").spawnPositionTypes.Select(g => g.name));
    }

    [Fact]
    public void Bron_bierze_zamach_z_lopaty_a_wzor_bez_broni_ostrzega()
    {
        var (runda, log) = Runda();
        Shovel wzor = Przedmiot(runda, "Stop Sign").spawnPrefab.GetComponent<Shovel>();
        Shovel bron = Przedmiot(runda, "Roof bike rack").spawnPrefab.GetComponent<Shovel>();
        Assert.Equal((wzor.reelUp, wzor.swing, wzor.hitSFX), (bron.reelUp, bron.swing, bron.hitSFX));
        // BigBolt's prefab has only a PhysicsProp, so there is no swing to copy.
        Assert.Contains("BigBolt nie jest bronią (Shovel) — Bike arm bez dźwięków zamachu.", log);
        Assert.Null(Przedmiot(runda, "Bike arm").spawnPrefab.GetComponent<Shovel>().swing);
    }

    [Fact]
    public void Brak_wzoru_ostrzega_i_pomija_tylko_ten_przedmiot()
    {
        // Remote is removed before Awake, so its scrap item finds no template while the others
        // still do.
        var (runda, log) = Runda(r => r.allItemsList.itemsList.RemoveAll(i => i.name == "Remote"));
        Assert.Contains("Brak przedmiotu gry Remote — Plastic clip bez dźwięków, ikony i grup spawnu.", log);
        Assert.Same(Przedmiot(runda, "Stop Sign").grabSFX, Przedmiot(runda, "Roof bike rack").grabSFX);
    }

    [Fact]
    public void Start_rundy_loguje_indeks_grupy_i_rzadkosc_na_planetach()
    {
        // Index 8: the five game items fill 0–4, and Plastic clip is the fourth of the five
        // registered scrap items (5–9). Its groups follow Remote's order.
        Assert.Contains("Plastic clip: indeks w allItemsList 8; grupy spawnu: SmallItems, TabletopItems, GeneralItemClass; " +
            "rzadkość: Skala=100, Fiord=100, Lodowiec=100", Runda().log);
    }
}
