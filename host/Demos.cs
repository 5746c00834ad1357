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
        Engine.Scenes["test_recycleInstances"] = () => Obj("Demo").AddComponent<test_recycleInstances>().prefab = PoolDemo<basic_object>();
        Engine.Scenes["test_smartDespawnCull"] = () => Obj("Demo").AddComponent<test_smartDespawnCull>().prefab = PoolDemo<ObjBehaviour>();
    }

    // A pooled prefab with a Rigidbody and a box collider, and a DestroyerBoundary trigger below.
    static Transform PoolDemo<T>() where T : Component, new()
    {
        Camera();
        var boundary = Obj("DestroyerBoundary", 0, -6);
        var trigger = boundary.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.size = new Vector3(40, 1, 40);
        boundary.AddComponent<DestroyerBoundary>();
        var prefab = Engine.Asset(Obj("PooledCube"));
        prefab.AddComponent<Rigidbody>();
        prefab.AddComponent<BoxCollider>();
        prefab.AddComponent<T>();
        return prefab.transform;
    }
}
