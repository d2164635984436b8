/*
 * Keeps ready-made, inactive copies of prefabs for reuse. Awake fills one list per entry with
 * Count instances, each deactivated and parked under a new container object; Pool[i] always
 * belongs to Entries[i]. GetObjectForType hands out an object by prefab name and PoolObject takes
 * one back. Both find the entry by comparing names, so objects must keep the prefab's name while
 * in use.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pooling system for all game objects
/// not Production ready
/// </summary>
[AddComponentMenu("Gameplay/EtcObjectPool")]
public class EtcObjectPool : MonoBehaviour
{
    public string PoolName;
    public ObjectPoolEntry[] Entries;

    [HideInInspector]
    public List<GameObject>[] Pool;

    protected GameObject ContainerObject;

    public static EtcObjectPool instance { get; private set; }

    void OnEnable()
    {
        instance = this;
    }

    void Awake()
    {
        ContainerObject = new GameObject(PoolName);

        Pool = new List<GameObject>[Entries.Length];

        for (int typeIndex = 0; typeIndex < Entries.Length; typeIndex++)
        {
            var entry = Entries[typeIndex];

            //create the pool
            Pool[typeIndex] = new List<GameObject>();

            for (int i = 0; i < entry.Count; i++)
            {

                var newObj = Instantiate(entry.Prefab) as GameObject;
                // Instantiate gives the copy a changed name, so it is reset here; PoolObject finds
                // the entry only by an exact name match.
                newObj.name = entry.Prefab.name;

                PoolObject(newObj);
            }
        }
    }

    public GameObject GetObjectForType(string objectType, bool onlyPooled)
    {


        for (int i = 0; i < Entries.Length; i++)
        {
            GameObject prefab = Entries[i].Prefab;

            if (prefab.name != objectType)
                continue;


            if (Pool[i].Count > 0)
            {
                GameObject pooledObject = Pool[i][0];
                pooledObject.name = Entries[i].Prefab.name;
                Pool[i].RemoveAt(0);

                pooledObject.transform.parent = null;
                pooledObject.SetActive(true);

                return pooledObject;
            }

            // A fresh instance made here is in no list until it is handed to PoolObject. With
            // onlyPooled set and an empty list, the result is null.
            if (!onlyPooled)
            {
                var obj = Instantiate(Entries[i].Prefab) as GameObject;
                obj.name = Entries[i].Prefab.name;
                return obj;
            }
        }

        return null;
    }

    public void PoolObject(GameObject obj)
    {
        for (int i = 0; i < Entries.Length; i++)
        {
            // An object whose name matches no entry is left as it is, still active.
            if (Entries[i].Prefab.name == obj.name)
            {
                obj.SetActive(false);

                obj.transform.parent = ContainerObject.transform;

                Pool[i].Add(obj);
                return;
            }
        }
    }

    [System.Serializable]
    public class ObjectPoolEntry
    {
        [SerializeField]
        public GameObject Prefab;

        [SerializeField]
        public int Count;
    }
}
