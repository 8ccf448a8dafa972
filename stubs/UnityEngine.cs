// Stand-in for the Unity engine, which can't be had here: only what Thule_Scrap and its host call.
// Art is blank; an asset bundle is a text file (src/thule_scrap) read like the .cfg files, by Ini.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object { public string name { get; set; } = ""; }
public class ScriptableObject : Object { }
public class Component : Object { }
public class Behaviour : Component { }
public class MonoBehaviour : Behaviour { }
public class AudioClip : Object { }
public class Sprite : Object { }

public class GameObject : Object
{
    private readonly List<Component> _komponenty = new();

    public GameObject(string name) => this.name = name;

    public T GetComponent<T>() where T : class => _komponenty.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    // Like the engine, a component's Awake runs when it is added.
    public Component AddComponent(Type typ)
    {
        var komponent = (Component)Activator.CreateInstance(typ);
        _komponenty.Add(komponent);
        typ.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(komponent, null);
        return komponent;
    }
}

// A section per asset: "type" is its class, any other key sets the field of that name; a GameObject
// field lists the prefab's component classes, from the asset's own assembly.
public class AssetBundle
{
    private Dictionary<string, Dictionary<string, string>> _zasoby;

    public static AssetBundle LoadFromFile(string path)
    {
        try { return new AssetBundle { _zasoby = Ini.Czytaj(path) }; }
        catch (Exception) { return null; }
    }

    public T LoadAsset<T>(string name) where T : Object
    {
        if (!_zasoby.TryGetValue(name, out var pola))
            return null;
        var zasob = (T)Activator.CreateInstance(Type.GetType(pola["type"], true));
        zasob.name = Path.GetFileNameWithoutExtension(name);
        foreach (var (klucz, wartosc) in pola.Where(p => p.Key != "type"))
        {
            FieldInfo pole = zasob.GetType().GetField(klucz);
            if (pole.FieldType != typeof(GameObject))
            {
                pole.SetValue(zasob, Convert.ChangeType(wartosc, pole.FieldType, CultureInfo.InvariantCulture));
                continue;
            }
            var prefab = new GameObject(zasob.name);
            foreach (string typ in wartosc.Split(','))
                prefab.AddComponent(zasob.GetType().Assembly.GetType(typ.Trim(), true));
            pole.SetValue(zasob, prefab);
        }
        return zasob;
    }
}

// Reads "[section]" and "key = value" lines; '#' starts a comment.
internal static class Ini
{
    internal static Dictionary<string, Dictionary<string, string>> Czytaj(string sciezka)
    {
        var sekcje = new Dictionary<string, Dictionary<string, string>>();
        var sekcja = new Dictionary<string, string>();
        foreach (string linia in File.ReadAllLines(sciezka).Select(l => l.Trim()))
        {
            int rowna = linia.IndexOf('=');
            if (linia.StartsWith("["))
                sekcje[linia.Trim('[', ']')] = sekcja = new Dictionary<string, string>();
            else if (rowna > 0 && !linia.StartsWith("#"))
                sekcja[linia[..rowna].Trim()] = linia[(rowna + 1)..].Trim();
        }
        return sekcje;
    }
}
