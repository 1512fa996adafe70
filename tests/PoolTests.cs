/*
 * Checks the pools reached through Singleton<ObjectPoolingManager>: a second pool for the same
 * template is refused, GetObject hands out distinct active copies and adds one when all are out,
 * and deactivated copies go back, reset to the position given at creation, to be handed out again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PoolTests
{
    [Fact]
    public void PoolHandsOutCopiesGrowsWhenAllAreOutAndTakesThemBack()
    {
        Play.Launch("Home");
        GameObject template = EngineHost.Prefab("Crate");
        template.AddComponent<Rigidbody2D>();
        var pools = Singleton<ObjectPoolingManager>.Instance;
        Assert.True(pools.CreatePool(template, 2, new Vector3(4, 1, 0), Quaternion.identity));
        Assert.False(pools.CreatePool(template, 2, Vector3.zero, Quaternion.identity));
        Assert.Equal(2, EngineHost.sceneObjects.Count(o => o.name == "Crate"));

        GameObject[] copies = Enumerable.Range(0, 3).Select(_ => pools.GetObject("Crate")).ToArray();
        Assert.Equal(3, copies.Distinct().Count());
        // Each copy carries its own Rigidbody2D, not the template's.
        Assert.All(copies, c => Assert.True(c.activeSelf && c.GetComponent<Rigidbody2D>() != template.GetComponent<Rigidbody2D>()));
        Assert.Equal(3, EngineHost.sceneObjects.Count(o => o.name == "Crate"));

        copies[1].transform.position = Vector3.zero;
        pools.DeactivateObject(copies[1]);
        Assert.Equal((false, 4f), (copies[1].activeSelf, copies[1].transform.position.x));
        // A returned copy is reused before any new one is made.
        Assert.Same(copies[1], pools.GetObject("Crate"));

        pools.DeactivateAllObject();
        Assert.All(copies, c => Assert.False(c.activeSelf));
    }
}
