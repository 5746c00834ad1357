/*
 * When the pool spawns this object, it waits three seconds and then hands itself back to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using EZ_Pooling;
using UnityEngine;

public class ObjBehaviour : MonoBehaviour {

	void OnSpawned()
	{
		StartCoroutine(Decay());
	}

	IEnumerator Decay()
	{
		yield return new WaitForSeconds(3);
		
		EZ_PoolManager.Despawn(transform);
	}
}
