/*
 * Simulates drags and collisions between room 1's objects, then runs the player loop long enough
 * for the basket's fill tween before reading its content scale, cluster links and the transform
 * hierarchy. The balloon test starts the game twice, because after a drag the balloon reacts to
 * hits differently.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The laundry basket and the floating balloon in room 1.
/// </summary>
public class InteractableTests {
    static float Content() => Game.Find("BasketContent").transform.localScale.y;

    [Fact]
    public void BasketCollectsLaundryOnlyAndShrinksWhenAPieceIsDraggedOut() {
        Game.Start();
        Player.Drag("Sock", new Vector2(600, 500), new Vector2(1300, 500), "Basket");
        Player.Drag("Shirt", new Vector2(700, 500), new Vector2(1300, 500), "Basket");
        Player.Drag("Apple", new Vector2(1100, 500), new Vector2(1300, 500), "Basket");
        PlayerLoop.Run(0.3f);
        // One piece gives 0.5 and two give 0.75, so each laundry piece adds 0.25 to the content's
        // y scale; the apple is refused and gets no parent cluster.
        Assert.Equal(0.75f, Content());
        Assert.Equal(Game.Get<ReceiverCluster>("Basket"), Game.Get<InteractableCluster>("Sock").ParentCluster);
        Assert.Equal(Game.Find("Basket").transform, Game.Find("Sock").transform.parent);
        Assert.Null(Game.Get<InteractableCluster>("Apple").ParentCluster);

        Player.Drag("Sock", new Vector2(1300, 500), new Vector2(800, 500), null);
        PlayerLoop.Run(0.3f);
        Assert.Equal(0.5f, Content());
        Assert.Null(Game.Get<InteractableCluster>("Sock").ParentCluster);
        Assert.Equal(Game.Find("Room1").transform, Game.Find("Sock").transform.parent);
    }

    [Fact]
    public void BalloonFloatsUntilDraggedOrHitByAnInteractable() {
        Game.Start();
        Interactable balloon = Game.Get<Interactable>("Balloon");
        Assert.False(balloon.Rigidbody.useGravity || balloon.SurfaceCollider.enabled || balloon.BetweenInteractablesCollider.enabled);
        // A hit from the basket, a receiver, leaves the balloon floating; only a hit from another
        // interactable such as the apple turns gravity on.
        Player.Collide("Balloon", "Basket");
        Assert.False(balloon.Rigidbody.useGravity);
        Player.Collide("Balloon", "Apple");
        Assert.True(balloon.Rigidbody.useGravity);

        Game.Start();
        balloon = Game.Get<Interactable>("Balloon");
        balloon.Rigidbody.velocity = new Vector3(2, 0, 0);
        // The drag zeroes the velocity set above and enables both colliders, after which a hit
        // from the apple no longer turns gravity on.
        Player.Drag("Balloon", new Vector2(960, 700), new Vector2(900, 700), null);
        Assert.True(balloon.SurfaceCollider.enabled && balloon.BetweenInteractablesCollider.enabled);
        Assert.Equal(Vector3.zero, balloon.Rigidbody.velocity);
        Player.Collide("Balloon", "Apple");
        Assert.False(balloon.Rigidbody.useGravity);
    }
}
