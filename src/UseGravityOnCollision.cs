/*
 * Keeps an interactable floating, with gravity and two of its colliders off, until it is dragged
 * or touched by another interactable.
 */
using UnityEngine;

public class UseGravityOnCollision : MonoBehaviour, IWhileDragAndDropEvents {

    Interactable interactable;
    bool gravityActivated;

    public void OnDrag() {
        // Dragging re-enables the colliders and sets the flag without turning on gravity, so a
        // later collision no longer enables it.
        gravityActivated = true;
        interactable.SurfaceCollider.enabled = true;
        interactable.BetweenInteractablesCollider.enabled = true;
    }
    public void OnDrop(bool isCaptured) {

    }

    // Use this for initialization
    void Start() {
        interactable = GetComponent<Interactable>();
        interactable.Rigidbody.useGravity = false;
        interactable.SurfaceCollider.enabled = false;
        interactable.BetweenInteractablesCollider.enabled = false;
    }

    void OnCollisionEnter(Collision collision) {
        // Gravity turns on once, at the first contact with another Interactable, and only if no
        // drag came first.
        if (!gravityActivated && collision.collider.GetComponent<Interactable>() != null) {
            gravityActivated = true;
            interactable.Rigidbody.useGravity = true;
        }
    }
}
