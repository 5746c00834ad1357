/*
 * Draws a button at (10, 70) that spawns the prefab from the pool inside the unit sphere.
 */
using EZ_Pooling;
using UnityEngine;

public class test_recycleInstances : MonoBehaviour {
	public Transform prefab;
	
	
	void OnGUI()
	{
		if (GUI.Button(new Rect(10, 70, 100, 30), "Spawn"))
		{
			EZ_PoolManager.Spawn(prefab, Random.insideUnitSphere, Random.rotation);
		}
	}
}
