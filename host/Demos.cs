// The demo scenes, named after their scripts: Basics, Sequences, test_recycleInstances, test_smartDespawnCull.
using UnityEngine;

public static partial class Scenes
{
    static void RegisterDemos()
    {
        Engine.Scenes["Basics"] = () =>
        {
            Camera();
            var basics = Obj("Basics").AddComponent<Basics>();
            basics.cubeA = Obj("cubeA", -1, 0).transform;
            basics.cubeB = Obj("cubeB", 1, 0).transform;
        };
        Engine.Scenes["Sequences"] = () =>
        {
            Camera();
            Obj("Sequences").AddComponent<Sequences>().target = Obj("target").transform;
        };
        Engine.Scenes["test_recycleInstances"] = () =>
        {
            var prefab = PooledCube<basic_object>();
            prefab.gameObject.AddComponent<Rigidbody>();
            var boundary = Obj("DestroyerBoundary", 0, -6);
            var trigger = boundary.AddComponent<BoxCollider>();
            trigger.isTrigger = true;
            trigger.size = new Vector3(40, 1, 40);
            boundary.AddComponent<DestroyerBoundary>();
            Obj("Demo").AddComponent<test_recycleInstances>().prefab = prefab;
        };
        Engine.Scenes["test_smartDespawnCull"] = () => Obj("Demo").AddComponent<test_smartDespawnCull>().prefab = PooledCube<ObjBehaviour>();
    }

    // A pooled prefab with a box collider and the demo's own script on it.
    static Transform PooledCube<T>() where T : Component, new()
    {
        Camera();
        var prefab = Engine.Asset(Obj("PooledCube"));
        prefab.AddComponent<BoxCollider>();
        prefab.AddComponent<T>();
        return prefab.transform;
    }
}
