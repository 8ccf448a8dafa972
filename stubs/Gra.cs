// Stand-in for the game's classes, which can't be had here: only what Thule_Scrap and its host use.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Item : ScriptableObject
{
    public string itemName;
    public bool twoHanded;
    public GameObject spawnPrefab;
    public AudioClip grabSFX, dropSFX, pocketSFX;
    public Sprite itemIcon;
    public List<ItemGroup> spawnPositionTypes = new();
}

public class ItemGroup : ScriptableObject { }

public class AllItemsList : ScriptableObject
{
    public List<Item> itemsList = new();
}

public class SelectableLevel : ScriptableObject
{
    public string PlanetName;
    public List<SpawnableItemWithRarity> spawnableScrap = new();
}

public class SpawnableItemWithRarity
{
    public Item spawnableItem;
    public int rarity;
}

public class GrabbableObject : MonoBehaviour { }
public class PhysicsProp : GrabbableObject { }
public class StunGrenadeItem : GrabbableObject { }
public class ScanNodeProperties : MonoBehaviour { }

public class Shovel : GrabbableObject
{
    public AudioClip reelUp, swing, hitSFX;
}

public class StartOfRound : MonoBehaviour
{
    public AllItemsList allItemsList;
    public SelectableLevel[] levels;

    /// <summary>
    /// Both bodies are empty here, unlike the game's, so a round's Awake and Start do only what
    /// Harmony patches add.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public void Awake() { }
    [MethodImpl(MethodImplOptions.NoInlining)] public void Start() { }
}
