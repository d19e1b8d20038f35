// Stand-in for PoolManager (PathologicalGames): a pool per name, made on first use; Spawn reuses
// a despawned instance, else instantiates Resources/<pool name>/<prefab name>; Despawn
// deactivates the instance and keeps it.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                if (!pools.TryGetValue(poolName, out SpawnPool pool)) pools[poolName] = pool = new SpawnPool(poolName);
                return pool;
            }
        }
    }

    public class SpawnPool
    {
        readonly string poolName;
        readonly List<Transform> spawned = new List<Transform>();
        readonly List<Transform> despawned = new List<Transform>();

        internal SpawnPool(string poolName)
        {
            this.poolName = poolName;
        }

        public Transform Spawn(string prefabName)
        {
            despawned.RemoveAll(t => t == null);
            Transform instance = despawned.Find(t => t.name == prefabName);
            if (instance != null)
            {
                despawned.Remove(instance);
                instance.gameObject.SetActive(true);
            }
            else
            {
                instance = Object.Instantiate(Resources.Load<GameObject>(poolName + "/" + prefabName)).transform;
            }
            spawned.Add(instance);
            return instance;
        }

        public bool IsSpawned(Transform instance)
        {
            return spawned.Contains(instance);
        }

        public void Despawn(Transform instance)
        {
            spawned.Remove(instance);
            despawned.Add(instance);
            instance.gameObject.SetActive(false);
        }
    }
}
