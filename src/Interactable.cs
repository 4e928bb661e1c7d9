using UnityEngine;

/// <summary>
/// Something in a room that a finger can drag: its colliders, its body, its type and its cluster.
/// </summary>
public class Interactable : MonoBehaviour {
    public InteractableType InteractableType;
    public Collider TouchCollider;
    public Collider BetweenInteractablesCollider;
    public Collider SurfaceCollider;
    public Rigidbody Rigidbody;
    public InteractableCluster InteractableCluster;
}
