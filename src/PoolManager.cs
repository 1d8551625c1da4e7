/*
 * Preloads prefabs from Resources and fills an object pool with idle instances, so gameplay can
 * take objects without creating new ones. Start waits until the scene is no longer Level0, loads
 * every prefab into a map keyed by name, and then starts filling the pool. The loading screen
 * calls InitPool again and watches HasInit and InitProgress. GetObject takes an instance of a
 * loaded prefab from the pool by name, optionally placing it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PoolManager : MonoSingleton<PoolManager>
{
    bool hasInit;
    public bool HasInit
    {
        get
        {
            return hasInit;
        }
    }

    float initProgress;
    public float InitProgress
    {
        get
        {
            return initProgress;
        }
    }

    Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    IEnumerator Start()
    {
        // LoadResouces must run before any InitPool, because the fill steps read prefabs by key
        // and throw on a key that was never added.
        while (Application.loadedLevelName == "Level0")
        {
            yield return null;
        }
        LoadResouces();
        InitPool();
    }

    public void InitPool()
    {
        // Resetting the flags before the coroutine starts means a caller checking HasInit right
        // away sees false until this fill completes.
        hasInit = false;
        initProgress = 0;
        StartCoroutine(InitPool_ienum());
    }

    IEnumerator InitPool_ienum()
    {
        // The fill is split across frames and adds 0.1 to InitProgress per batch, so progress
        // reads 0.1 to 0.4 while filling and jumps to 1 when done.
        initProgress += 0.1f;
        InitPoolObjectsByEnumType(typeof(OresNames), 50);
        yield return null;

        initProgress += 0.1f;
        InitPoolObjectsByEnumType(typeof(GoldDebris), 15);
        yield return null;

        initProgress += 0.1f;
        InitPool(prefabs["Tile"], 1280);//8*8*20
        yield return null;
        InitPool(prefabs["TileDebris"], 50);
        InitPool(prefabs["LavaRock"], 100);
        initProgress += 0.1f;
        yield return null;

        InitPool(prefabs["Explosion"], 10);
        InitPool(prefabs["Extension"], 10);

        hasInit = true;
        initProgress = 1;
    }

    void LoadResouces()
    {
        LoadResoucesByEnum("Ores/", typeof(OresNames));
        LoadResoucesByEnum("GoldDebris/", typeof(GoldDebris));
        LoadResoucesByEnum("DrillPrefabs/", typeof(UnitNames));

        GameObject extension = Resources.Load("DrillPrefabs/Extension") as GameObject;
        // Add throws on an existing key, so no name in UnitNames, OresNames or GoldDebris may
        // equal one of these fixed keys.
        prefabs.Add("Extension", extension);

        GameObject tile = Resources.Load("TerrainTile/Tile") as GameObject;
        prefabs.Add("Tile", tile);

        GameObject tileDebris = Resources.Load("TerrainTile/TileDebris") as GameObject;
        prefabs.Add("TileDebris", tileDebris);

        GameObject lavaRock = Resources.Load("TerrainTile/LavaRock") as GameObject;
        prefabs.Add("LavaRock", lavaRock);

        GameObject bomb = Resources.Load("Fx/Explosion") as GameObject;
        prefabs.Add("Explosion", bomb);

    }

    /// <summary>
    /// Each enum value name is also the prefab's file name, so OresNames values load from Ores/
    /// plus the name. A missing file is logged and left out of the map.
    /// </summary>
    void LoadResoucesByEnum(string url, System.Type enumType)
    {
        string[] names = System.Enum.GetNames(enumType);

        foreach (string name in names)
        {
            if (!prefabs.ContainsKey(name))
            {
                GameObject go = Resources.Load(url + name) as GameObject;
                if (go != null)
                {
                    prefabs.Add(name, go);
                }
                else
                {
                    Debug.LogError("no prefab in: " + url + name);
                }
            }
        }
    }

    void InitPoolObjectsByEnumType(System.Type type, int count)
    {
        string[] names = System.Enum.GetNames(type);
        foreach (var name in names)
        {
            // Every enum name must have loaded, because the indexer throws on a missing key.
            InitPool(prefabs[name], count);
        }
    }

    /// <summary>
    /// All instances are taken before any is returned, so count separate objects exist and all of
    /// them go back to the pool idle.
    /// </summary>
    void InitPool(GameObject preb, int count)
    {
        List<GameObject> tempList = new List<GameObject>();
        for (int i = 0; i < count; ++i)
        {
            GameObject go = ObjectPoolManager.createPooled(preb);
            go.name = preb.name + "_Pool";
            tempList.Add(go);
        }
        foreach (var go in tempList)
        {
            ObjectPoolManager.destroyPooled(go);
        }
    }

    public GameObject GetObject(string name)
    {
        // An unknown name logs an error and returns null; the positioned overload passes that null
        // on and logs a second error.
        if (prefabs.ContainsKey(name))
        {
            GameObject preb = prefabs[name];
            return ObjectPoolManager.createPooled(preb);
        }
        else
        {
            Debug.LogError("Get Object Error");
            return null;
        }
    }

    public GameObject GetObject(string name, Vector3 position, Quaternion rotation)
    {
        GameObject obj = GetObject(name);
        if (obj != null)
        {
            obj.transform.position = position;
            obj.transform.rotation = rotation;
            return obj;
        }
        else
        {
            Debug.LogError("Get Object Error");
            return null;
        }
    }
    public override void Release()
    {
    }
}
