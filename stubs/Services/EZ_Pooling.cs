// Replacement for EZ_Pooling's pool manager: spawns copies of prefabs and keeps despawned copies for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace EZ_Pooling
{
    public static class EZ_PoolManager
    {
        static readonly Dictionary<Transform, List<Transform>> free = new Dictionary<Transform, List<Transform>>(); // prefab → despawned copies
        static readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();      // copy → prefab
        static readonly HashSet<Transform> despawned = new HashSet<Transform>();

        public static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
        {
            if (!free.TryGetValue(prefab, out var list))
            {
                Prune();
                free[prefab] = list = new List<Transform>();
            }
            Transform t = null;
            while (t == null && list.Count > 0)
            {
                t = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
                if (t == null) Prune();
            }
            if (t == null)
            {
                t = Object.Instantiate(prefab.gameObject).transform;
                prefabOf[t] = prefab;
            }
            despawned.Remove(t);
            t.position = position;
            t.rotation = rotation;
            t.gameObject.SetActive(true);
            t.gameObject.SendMessage("OnSpawned", null, SendMessageOptions.DontRequireReceiver);
            return t;
        }

        public static void Despawn(Transform t)
        {
            if (t == null || despawned.Contains(t) || !prefabOf.TryGetValue(t, out var prefab)) return;
            t.gameObject.SendMessage("OnDespawned", null, SendMessageOptions.DontRequireReceiver);
            t.gameObject.SetActive(false);
            despawned.Add(t);
            free[prefab].Add(t);
        }

        // Forgets destroyed copies and prefabs (an engine reset destroys them all).
        static void Prune()
        {
            foreach (var c in new List<Transform>(prefabOf.Keys))
                if (c == null || prefabOf[c] == null) { prefabOf.Remove(c); despawned.Remove(c); }
            foreach (var p in new List<Transform>(free.Keys))
                if (p == null) free.Remove(p);
                else free[p].RemoveAll(c => c == null);
        }
    }
}
