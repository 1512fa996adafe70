/*
 * Reuses GameObject copies instead of creating and destroying them. The manager keeps one
 * ObjectPool per prefab, stored under the prefab's name. A pool hands out its first inactive copy
 * and adds a new copy when none is free. When a copy is released, the pool hides it and moves it
 * back to its starting position and rotation. The manager records each object it hands out, so all
 * of them can be released at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool
{
    List<GameObject> pooledObjects;
    GameObject pooledObj;
    int initialPoolSize;
    Vector3 initialPosition;
    Quaternion initialRotation;

    public ObjectPool(GameObject obj, int howMany, Vector3 position, Quaternion rotation)
    {
        pooledObjects = new List<GameObject>();
        pooledObj = obj;
        initialPoolSize = howMany;
        initialPosition = position;
        initialRotation = rotation;
        for (int i = 0; i < initialPoolSize; i++)
        {
            CreateObject();
        }
    }

    public GameObject GetObject()
    {
        // Linear scan, so a pool whose copies 0 and 1 are active hands out copy 2.
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeSelf)
            {
                pooledObjects[i].SetActive(true);
                return pooledObjects[i];
            }
        }
        GameObject newItem = CreateObject();
        newItem.SetActive(true);
        return newItem;
    }

    private GameObject CreateObject()
    {
        GameObject newItem = Object.Instantiate(pooledObj, initialPosition, initialRotation);
        newItem.SetActive(false);
        // Copies take the prefab's own name, without the clone suffix, so the manager's name
        // lookup finds their pool again.
        newItem.name = pooledObj.name;
        pooledObjects.Add(newItem);
        Object.DontDestroyOnLoad(newItem);
        return newItem;
    }

    public bool DeactivateObject(GameObject obj)
    {
        obj.SetActive(false);
        obj.transform.position = initialPosition;
        obj.transform.rotation = initialRotation;
        return true;
    }
}

public class ObjectPoolingManager : Singleton<ObjectPoolingManager>
{
    Dictionary<string, ObjectPool> objectPools;
    List<GameObject> activatedObjects;

    public ObjectPoolingManager()
    {
        objectPools = new Dictionary<string, ObjectPool>();
        activatedObjects = new List<GameObject>();
    }

    public bool CreatePool(GameObject objToPool, int initialPoolSize, Vector3 position, Quaternion rotation)
    {
        if (objectPools.ContainsKey(objToPool.name))
        {
            return false;
        }
        ObjectPool pool = new ObjectPool(objToPool, initialPoolSize, position, rotation);
        objectPools.Add(objToPool.name, pool);
        return true;
    }

    public GameObject GetObject(string objName)
    {
        // Throws KeyNotFoundException if no pool was created under objName.
        GameObject obj = objectPools[objName].GetObject();
        activatedObjects.Add(obj);
        return obj;
    }

    public bool DeactivateObject(GameObject obj)
    {
        // Removal comes before the pool lookup, so DeactivateAllObject's loop still shrinks the
        // list when no pool matches.
        activatedObjects.Remove(obj);
        ObjectPool pool;
        return (objectPools.TryGetValue(obj.name, out pool)) ? pool.DeactivateObject(obj) : false;
    }

    public bool DeactivateAllObject()
    {
        while (activatedObjects.Count != 0)
        {
            DeactivateObject(activatedObjects[0]);
        }
        return true;
    }
}
