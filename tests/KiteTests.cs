/*
 * Checks the rope built in the kite scene: the link objects created under the rope container,
 * their names, placement and joints. It also checks which rigidbody type the kite, links and
 * weight have before and after physics is enabled.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class KiteTests
{
    /// <summary>
    /// Only the direct children of ropeAll are returned, in sibling order.
    /// </summary>
    private static GameObject[] Links(KiteScene scene) => scene.ropeAll.transform.Cast<Transform>().Select(t => t.gameObject).ToArray();

    [Fact]
    public void StartBuildsTheRopeAndFreezesItUntilEnabled()
    {
        KiteScene scene = KiteScene.Build(4);
        Assert.Equal(new[] { "rope001", "rope002", "rope003", "rope004" }, Links(scene).Select(l => l.name));
        Assert.Equal(-30, Links(scene)[3].transform.localPosition.y);
        // Until enabled, every link and the kite are Static, while the weight is Kinematic.
        Assert.All(Links(scene), l => Assert.Equal(RigidbodyType2D.Static, l.GetComponent<Rigidbody2D>().bodyType));
        Assert.Equal(RigidbodyType2D.Static, scene.kite.GetComponent<Rigidbody2D>().bodyType);
        Assert.Equal(RigidbodyType2D.Kinematic, scene.weight.GetComponent<Rigidbody2D>().bodyType);

        scene.kiteAndRope.SetEnabledWithAllRigidbody(true);
        Assert.Equal(RigidbodyType2D.Dynamic, scene.kite.GetComponent<Rigidbody2D>().bodyType);
        // Enabling makes the kite Dynamic but leaves the weight Kinematic.
        Assert.Equal(RigidbodyType2D.Kinematic, scene.weight.GetComponent<Rigidbody2D>().bodyType);
        scene.kiteAndRope.PlayAddForce(new Vector2(30, 120));
        Assert.Equal(new Vector2(30, 120), scene.kite.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void EachLinkHangsFromTheOneBeforeAndTheWeightHoldsTheLast()
    {
        KiteScene scene = KiteScene.Build(4);
        // Joint gives each link's connected body: the first link hangs from the container and
        // every later link hangs from the one before it.
        Assert.Equal(new[] { "ropeAll", "rope001", "rope002", "rope003" }, Links(scene).Select(KiteScene.Joint));
        Assert.Equal("rope004", KiteScene.Joint(scene.weight));
    }

    [Fact]
    public void ARopeWithEnoughLinksIsLeftAsItIs()
    {
        // Three links are placed in advance for a rope of three, so none are added and the placed
        // names remain.
        KiteScene scene = KiteScene.Build(3, 3);
        Assert.Equal(new[] { "placed0", "placed1", "placed2" }, Links(scene).Select(l => l.name));
    }
}
