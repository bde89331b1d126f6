// Object-pool replacement: the pool library is not in the project. Pools keep copies of a prefab,
// activate a free one on Spawn and deactivate it on Unspawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Breed
{
    static Breed instance;
    Dictionary<string, BreedPool> pools = new Dictionary<string, BreedPool>();

    public static Breed Instance() => instance ?? (instance = new Breed());

    public BreedPool Create(string name, GameObject prefab) => pools[name] = new BreedPool(prefab);

    /// <summary>Destroys every pool's objects.</summary>
    public void RemoveAll()
    {
        foreach (BreedPool pool in pools.Values)
            foreach (GameObject o in pool.items) Object.DestroyImmediate(o);
        pools.Clear();
    }
}

public class BreedPool
{
    GameObject prefab;
    internal List<GameObject> items = new List<GameObject>();

    public BreedPool(GameObject prefab) { this.prefab = prefab; }

    GameObject Make()
    {
        GameObject o = (GameObject)Object.Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
        o.SetActive(false);
        items.Add(o);
        return o;
    }

    /// <summary>Makes n inactive copies of the prefab.</summary>
    public void Preload(int n)
    {
        for (int i = 0; i < n; i++) Make();
    }

    /// <summary>Activates a free copy there, or a new copy when none is free.</summary>
    public GameObject Spawn(Vector3 position, Quaternion rotation)
    {
        GameObject o = items.FirstOrDefault(i => i && !i.active) ?? Make();
        o.transform.position = position;
        o.transform.rotation = rotation;
        o.SetActive(true);
        return o;
    }

    public int GetActiveCount() => items.Count(i => i && i.active);

    public void Unspawn(GameObject o) => o.SetActive(false);

    public void UnspawnAll()
    {
        foreach (GameObject o in items.Where(i => i)) o.SetActive(false);
    }
}
