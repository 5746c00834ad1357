/*
 * Returns any collider entering this trigger to its pool.
 */
using EZ_Pooling;
using UnityEngine;

public class DestroyerBoundary : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        EZ_PoolManager.Despawn(other.transform);
    }
}
