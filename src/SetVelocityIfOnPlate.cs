/*
 * On drop, zeroes the velocity of an interactable whose gravity is off, so it does not drift;
 * dragging does nothing.
 */
using UnityEngine;

public class SetVelocityIfOnPlate : MonoBehaviour, IWhileDragAndDropEvents {

    Interactable interactable;

    public void OnDrag() {
    }
    public void OnDrop(bool isCaptured) {
        if (!interactable.Rigidbody.useGravity) {
            interactable.Rigidbody.velocity = Vector3.zero;
        }
    }

    // Use this for initialization
    void Start() {
        interactable = GetComponent<Interactable>();
    }

}
