using UnityEngine;

#if UNITY_EDITOR
    using UnityEditor;
#endif

namespace EZ_Pooling
{
	[System.Serializable]
	public class EZ_PrefabPoolOption
	{
		public Transform prefabTransform;
		public bool isPoolExpanded = true;
		public bool showDebugLog;
		public bool poolCanGrow;
		public bool cullDespawned;
		public int cullAbove = 10;
		public float cullDelay = 2;
		public int cullAmount = 1;
		public bool enableHardLimit;
		public int hardLimit = 10;
		public int instancesToPreload = 1;
		public bool recycle;
	}
}
