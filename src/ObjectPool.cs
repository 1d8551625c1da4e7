/*
 * Pool for one prefab: instantiate reuses a queued inactive instance before creating a new one,
 * and recycle deactivates an instance and queues it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool
{
    public GameObject prefab;
    public Queue<GameObject> pool;
    public ObjectPool()
    {
        pool = new Queue<GameObject>();
    }






    #region 公共函数
    public int Count { get { return pool.Count; } }



    public GameObject instantiate( Vector3 position, Quaternion rotation )
    {
        GameObject obj;
        if (pool.Count == 0)
        {
            obj = GameObject.Instantiate(prefab, position, rotation) as GameObject;
        }
        else
        {
            obj = pool.Dequeue();
            obj.transform.parent = null;
            obj.transform.position = position;
            obj.transform.rotation = rotation;

            obj.SetActiveRecursively(true);
            // Unity calls Start only once per object, so it is sent again to reset a reused
            // instance; objects without a Start method are unaffected.
            obj.SendMessage("Start", SendMessageOptions.DontRequireReceiver);
        }

		return obj;
    }



    public void recycle(GameObject obj)
    {
        obj.SetActiveRecursively(false);
        obj.transform.parent = ObjectPoolManager.instance.gameObject.transform;
        // Contains stops an object recycled twice from being queued twice.
        if (pool.Contains(obj) == false)
        {
            pool.Enqueue(obj);
        }
    }
    #endregion
}
