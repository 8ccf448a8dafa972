// Each runs the example in a process of its own, from a folder with its own config and bundle.
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class StartTesty
{
    /// <summary>
    /// Thule_Scrap.dll is copied into a new temp folder, so the plug-in reads its
    /// Nordwind.Thule_Scrap.cfg and bundle from there, isolated from other runs. When zBundlem is
    /// false, the thule_scrap bundle is left out.
    /// </summary>
    private static string Uruchom(string? ustawienia, bool zBundlem = true)
    {
        string katalog = Directory.CreateTempSubdirectory().FullName;
        foreach (string plik in new[] { "Example.dll", "Example.runtimeconfig.json", "Thule_Scrap.dll", "Stubs.dll", "0Harmony.dll", "thule_scrap" })
            if (zBundlem || plik != "thule_scrap")
                File.Copy(Path.Combine(AppContext.BaseDirectory, plik), Path.Combine(katalog, plik));
        // With null, no cfg is written, so every Bind falls back to its default and creates the
        // file.
        if (ustawienia != null)
            File.WriteAllText(Path.Combine(katalog, "Nordwind.Thule_Scrap.cfg"), ustawienia);
        using var przyklad = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(katalog, "Example.dll")) { RedirectStandardOutput = true })!;
        // The output is read to the end before WaitForExit, so a full pipe buffer cannot block the
        // child while the test waits on it.
        string log = przyklad.StandardOutput.ReadToEnd();
        przyklad.WaitForExit();
        Directory.Delete(katalog, true);
        return log;
    }

    [Theory]
    [InlineData("[General]\nEnabled = false", true, "Thule_Scrap wyłączony w ustawieniach.")]
    [InlineData(null, false, "Nie wczytano bundla")]
    public void Wylaczony_mod_lub_brak_bundla_nic_nie_rejestruje(string? ustawienia, bool zBundlem, string komunikat)
    {
        string log = Uruchom(ustawienia, zBundlem);
        Assert.Contains(komunikat, log);
        Assert.DoesNotContain("Bike rack", log);
    }

    [Fact]
    public void Ustawienia_wylaczaja_przedmiot_i_zmieniaja_rzadkosc()
    {
        // Keys go in the [Scrap] section as "<item name> - enabled" and "<item name> - rarity".
        string log = Uruchom("[Scrap]\nBike arm - enabled = false\nPlastic clip - rarity = 7");
        Assert.Contains("Bike arm wyłączony w ustawieniach — nie pojawi się na księżycach.", log);
        // A disabled item is still registered, but its rarity is 0 on every level.
        Assert.Matches("Bike arm: indeks .* rzadkość: Skala=0, Fiord=0, Lodowiec=0", log);
        Assert.Matches("Plastic clip: indeks .* rzadkość: Skala=7, Fiord=7, Lodowiec=7", log);
    }
}
