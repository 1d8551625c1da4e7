/*
 * Lazily created singleton that maps each prefab to an ObjectPool and each created instance back
 * to its pool. createPooled takes an instance from the prefab's pool or creates one. destroyPooled
 * returns known instances to their pool, now or after a delay, and destroys any other object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectPoolManager :MonoBehaviour
{
    Dictionary<GameObject, ObjectPool> prefab2pool = null;
    /// <summary>
    /// Entries stay after recycle, so an instance that is recycled and later reused still maps to
    /// its pool.
    /// </summary>
    Dictionary<GameObject, ObjectPool> instance2pool = null;

    // 单实例
    private static ObjectPoolManager _instance = null;
    public static ObjectPoolManager instance
    {
        get
        {
            // 如果不存在实例——ObjectPoolManager
            if (!_instance)
            {
                // Uses a manager already in the scene first, and creates a new GameObject with one
                // only if none is found.
                _instance = FindObjectOfType(typeof(ObjectPoolManager)) as ObjectPoolManager;

                if (!_instance)
                {
                    GameObject obj = new GameObject("ObjectPoolManager");    // 创建一个指定类型的对象
                    // AddComponent runs Awake at once, so the dictionaries exist before the getter
                    // returns.
                    _instance = obj.AddComponent<ObjectPoolManager>();
                }
            }
            return _instance;
        }
    }


    #region Mono 函数
    void OnDestroy()
    {
        prefab2pool.Clear();
        instance2pool.Clear();
        prefab2pool = null;
        instance2pool = null;

        // Clearing _instance lets the next access find or create a fresh manager.
        _instance = null;
    }


    void OnApplicationQuit()
    {
        _instance = null;
    }


    void Awake()
    {
        prefab2pool = new Dictionary<GameObject, ObjectPool>();
        instance2pool = new Dictionary<GameObject, ObjectPool>();
    }
    #endregion



    #region 公共函数
	public static GameObject createPooled(GameObject prefab)
	{
		// Without a position, objects appear at (5000, 5000, 5000).
		return instance.internalCreate(prefab, Vector3.one * 5000, Quaternion.identity);
	}



    public static GameObject createPooled(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        return instance.internalCreate(prefab, position, rotation);
    }



    public static void destroyPooled(GameObject obj)
    {
        _instance.internalDestroy(obj);
    }

    public static void destroyPooled(GameObject obj,float delay)
    {
        // The coroutine runs on the manager, so the delayed return stops if the manager is
        // destroyed first.
        _instance.StartCoroutine(_instance.internalDestroy(obj,delay));
    }

    #endregion




    #region 私有函数
    ObjectPool createPool(GameObject prefab)
    {
        ObjectPool pool = new ObjectPool();
        pool.prefab = prefab;

        return pool;
    }



    GameObject internalCreate(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        ObjectPool pool;
        // A pool is made the first time a prefab is seen and reused after that.
        if (prefab2pool.ContainsKey(prefab) == false)
        {
            pool = createPool(prefab);
            prefab2pool[prefab] = pool;
        }
        else
        {
            pool = prefab2pool[prefab];
        }


        var obj = pool.instantiate(position, rotation);
        instance2pool[obj] = pool;

        return obj;
    }


    void internalDestroy(GameObject obj)
    {
        // Objects not made through createPooled have no entry and are destroyed outright.
        if (instance2pool.ContainsKey(obj))
        {
            ObjectPool pool = instance2pool[obj];

            pool.recycle(obj);
        }
        else
        {
            // 销毁对象
            GameObject.Destroy(obj);
        }
    }


    IEnumerator internalDestroy(GameObject obj, float delay)
    {
        yield return new WaitForSeconds(delay);

        internalDestroy(obj);
    }


    #endregion



    public void RecyleAllObject()
    {
        // Recycles every instance ever created, idle ones included; the Contains check in recycle
        // keeps idle ones from being queued twice.
        foreach (var item in instance2pool)
        {
            item.Value.recycle(item.Key);
        }
    }

}
