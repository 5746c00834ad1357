/*
 * Spawns one pooled prefab every 0.8 s from start, and a GUI button adds 20 more at random points
 * within radius 4 with random rotations.
 */
using EZ_Pooling;
using UnityEngine;

public class test_smartDespawnCull : MonoBehaviour {

	public Transform prefab;
	
	// Use this for initialization
	void Start ()
	{
		InvokeRepeating("Auto", 0, 0.8f);
	}
	
	
	void OnGUI()
	{
		if (GUI.Button(new Rect(10, 70, 200, 30), "Spawn 20 Prefabs"))
		{
			for (int i = 0; i < 20; i++)
			{
				EZ_PoolManager.Spawn(prefab, Random.insideUnitSphere * 4, Random.rotation);
			}
		}
	}
	
	
	void Auto()
	{
		EZ_PoolManager.Spawn(prefab, Random.insideUnitSphere, Random.rotation);
	}
}
