// Stand-in for the EZ_PoolManager object pool (namespace EZ_Pooling): Spawn reuses a despawned
// instance of the prefab or instantiates a new one; Despawn deactivates an instance and keeps it.
using System.Collections.Generic;
using UnityEngine;

namespace EZ_Pooling
{
    public static class EZ_PoolManager
    {
        static readonly Dictionary<Transform, Transform> _prefabOf = new Dictionary<Transform, Transform>();
        static readonly Dictionary<Transform, List<Transform>> _despawned = new Dictionary<Transform, List<Transform>>();

        public static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
        {
            if (!_despawned.TryGetValue(prefab, out var pool)) _despawned[prefab] = pool = new List<Transform>();
            pool.RemoveAll(t => t == null);
            Transform instance;
            if (pool.Count > 0)
            {
                instance = pool[0];
                pool.RemoveAt(0);
            }
            else
            {
                instance = Object.Instantiate(prefab);
                _prefabOf[instance] = prefab;
            }
            instance.position = position;
            instance.rotation = rotation;
            instance.gameObject.SetActive(true);
            instance.gameObject.SendMessage("OnSpawned");
            return instance;
        }

        public static void Despawn(Transform instance)
        {
            if (!instance.gameObject.activeSelf) return;
            instance.gameObject.SendMessage("OnDespawned");
            instance.gameObject.SetActive(false);
            if (_prefabOf.TryGetValue(instance, out var prefab)) _despawned[prefab].Add(instance);
        }
    }
}
