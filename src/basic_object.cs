/*
 * Zeroes a pooled rigidbody's velocity on spawn so reused instances start still.
 */
using EZ_Pooling;
using UnityEngine;

public class basic_object : MonoBehaviour {

	void OnSpawned()
	{
		if (GetComponent<Rigidbody>())
		{
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
	}

	void OnDespawned()
	{
	}
}
