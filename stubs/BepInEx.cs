// Stand-in for the BepInEx mod loader, which can't be had here: only what Thule_Scrap calls. A
// plug-in's config is the real file <GUID>.cfg beside its DLL; its log goes to the console.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin(string GUID, string Name, string Version) : Attribute
    {
        public string GUID { get; } = GUID;
        public string Name { get; } = Name;
    }

    public class BepInDependency(string DependencyGUID, BepInDependency.DependencyFlags Flags) : Attribute
    {
        public enum DependencyFlags { HardDependency = 1 }
    }

    public class PluginInfo { public string Location { get; set; } }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            var metadane = GetType().GetCustomAttribute<BepInPlugin>();
            Info = new PluginInfo { Location = GetType().Assembly.Location };
            Logger = new ManualLogSource(metadane.Name);
            Config = new ConfigFile(Path.Combine(Path.GetDirectoryName(Info.Location), metadane.GUID + ".cfg"));
        }

        public PluginInfo Info { get; }
        protected ManualLogSource Logger { get; }
        public ConfigFile Config { get; }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource(string sourceName)
    {
        public void LogInfo(object data) => Console.WriteLine($"[Info   :{sourceName}] {data}");
        public void LogWarning(object data) => Console.WriteLine($"[Warning:{sourceName}] {data}");
        public void LogError(object data) => Console.WriteLine($"[Error  :{sourceName}] {data}");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>
    {
        public T Value { get; set; }
    }

    // Bind takes the value from the file or the default, then writes back the whole file.
    public class ConfigFile(string path)
    {
        private readonly Dictionary<string, Dictionary<string, string>> _sekcje = File.Exists(path) ? Ini.Czytaj(path) : new();

        /// <summary>
        /// The description is ignored and never written, unlike BepInEx, which saves it as a
        /// comment above the entry.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            if (!_sekcje.TryGetValue(section, out var sekcja))
                _sekcje[section] = sekcja = new();
            T wartosc = sekcja.TryGetValue(key, out string tekst)
                ? (T)Convert.ChangeType(tekst, typeof(T), CultureInfo.InvariantCulture) : defaultValue;
            // Every value is stored lower-cased, strings included, unlike BepInEx, which keeps a
            // string's case.
            sekcja[key] = Convert.ToString(wartosc, CultureInfo.InvariantCulture).ToLowerInvariant();
            File.WriteAllLines(path, _sekcje.SelectMany(s => s.Value.Select(w => $"{w.Key} = {w.Value}").Prepend($"[{s.Key}]")));
            return new ConfigEntry<T> { Value = wartosc };
        }
    }
}
