/*
 * Runs demo scenes through the Play helpers and checks motion and pooling from object positions
 * and activity. As the tests use them, Run starts a scene with optional steps, More continues the
 * same run, Wait adds a pause and string arrays send commands such as pressing a GUI button. Each
 * More builds on the state left by the earlier calls, so the order of steps in a test is part of
 * what it checks.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class DemoTests
{
    /// <summary>
    /// Allows up to 0.01 units of drift, where Vector3 equality would allow only 1e-5.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.InRange(Vector3.Distance(expected, actual), 0, 0.01f);

    [Fact]
    public void Basics_BothCubesMoveTheSameWayThereAndBackEndlessly()
    {
        Run("Basics");
        Vector3 a0 = Pos("cubeA"), b0 = Pos("cubeB");
        // Each pair is a pause and the expected x offset after it; -1 means that stop skips the x
        // check. With the pauses applied in turn, the expected offsets are -2 at 1 s, 0 at 2 s and
        // -2 at 3 s: there and back.
        foreach (var (wait, offset) in new[] { (0.3f, -1f), (0.7f, -2), (1, 0), (1, -2) })
        {
            More(Wait(wait));
            Vector3 a = Pos("cubeA") - a0, b = Pos("cubeB") - b0;
            Assert.Equal(a, b);
            // x falling as y rises by the same amount keeps both cubes on one diagonal.
            Assert.Equal(-a.x, a.y, 3);
            if (offset != -1) Assert.Equal(offset, a.x, 1);
        }
    }

    [Fact]
    public void Sequences_RisesAndTurns_ThenSquashes_WhileMovingRight_FourTimesAsYoyo()
    {
        Run("Sequences", Wait(1));
        Assert.Equal(2, Pos("target").y, 2);
        Assert.Equal(135, Obj("target").transform.eulerAngles.y, 1);
        More(Wait(1));
        Near(new Vector3(4, 2, 0), Pos("target"));
        Assert.Equal(0.2f, Obj("target").transform.localScale.y, 2);
        More(Wait(2));
        Near(Vector3.zero, Pos("target"));
        More(Wait(2));
        Near(new Vector3(4, 2, 0), Pos("target"));
        More(Wait(2.5f));
        Near(Vector3.zero, Pos("target"));
        More(Wait(1));
        Near(Vector3.zero, Pos("target"));
        Assert.Equal(Vector3.one, Obj("target").transform.localScale);
    }

    /// <summary>
    /// Pool instances are found by the clone name alone, active or not.
    /// </summary>
    static GameObject[] Instances() => Engine.Objects.Where(g => g.name == "PooledCube(Clone)").ToArray();

    [Fact]
    public void Recycle_SpawnFallsIntoTheBoundaryBackToThePool_ThenIsReusedStill()
    {
        Run("test_recycleInstances", new[] { "gui Spawn" });
        var cube = Instances().Single();
        Assert.InRange(cube.transform.position.magnitude, 0, 1);
        More(Wait(2));
        Assert.False(cube.activeSelf);
        More(new[] { "gui Spawn" });
        // Same instance, so the second spawn reuses the pooled cube rather than creating one.
        Assert.Same(cube, Instances().Single());
        Assert.True(cube.activeSelf);
        Assert.Equal(Vector3.zero, cube.GetComponent<Rigidbody>().velocity);
        Assert.InRange(cube.transform.position.magnitude, 0, 1);
    }

    [Fact]
    public void SmartDespawn_OneEveryPointEightSeconds_EachStaysThreeSecondsThenBackToThePoolAndReused_GuiSpawnsTwenty()
    {
        Run("test_smartDespawnCull", Wait(0.1f));
        var first = Instances().Single();
        var at = first.transform.position;
        More(Wait(2.8f));
        Assert.True(first.activeSelf);
        Assert.Equal(at, first.transform.position);
        // At about 2.9 s, one spawn every 0.8 s gives four live cubes: at 0, 0.8, 1.6 and 2.4 s.
        Assert.Equal(4, Instances().Count(g => g.activeSelf));
        More(Wait(0.2f));
        // Just past 3 s the first cube's lifetime has ended.
        Assert.False(first.activeSelf);
        More(Wait(0.2f));
        Assert.True(first.activeSelf);
        // The spawn at 3.2 s reused the first cube, so the count stays at four.
        Assert.Equal(4, Instances().Length);
        var before = Instances().Where(g => g.activeSelf).ToArray();
        More(new[] { "gui Spawn 20 Prefabs" });
        var twenty = Instances().Where(g => g.activeSelf).Except(before).ToArray();
        Assert.Equal(20, twenty.Length);
        More(Wait(2.9f));
        Assert.All(twenty, g => Assert.True(g.activeSelf));
        More(Wait(0.15f));
        Assert.All(twenty, g => Assert.False(g.activeSelf));
    }
}
