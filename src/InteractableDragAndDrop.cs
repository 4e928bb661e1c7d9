using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On an interactable's touch collider: drags the interactable under the finger at its depth. A drag
/// releases it from the cluster that holds it, tells the receiver under the pointer while it moves,
/// and on release offers it to that receiver.
/// </summary>
public class InteractableDragAndDrop : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
    Interactable interactable;
    IDragAndDropEvents receiverUnderPointer;

    /// <summary>
    /// Hands the ongoing touch to target: the rest of the same drag goes to it.
    /// </summary>
    public static void TransferTouch(PointerEventData eventData, GameObject target) {
        eventData.pointerDrag = target;
        ExecuteEvents.Execute(target, eventData, ExecuteEvents.beginDragHandler);
    }

    public void OnBeginDrag(PointerEventData eventData) {
        interactable = GetComponentInParent<Interactable>();
        InteractableCluster cluster = interactable.InteractableCluster;
        if (cluster.ParentCluster != null) {
            cluster.ParentCluster.ReleaseInteractableCluster(cluster);
        }
        foreach (IWhileDragAndDropEvents dragEvents in interactable.GetComponents<IWhileDragAndDropEvents>()) {
            dragEvents.OnDrag();
        }
    }

    public void OnDrag(PointerEventData eventData) {
        float zDist = interactable.transform.position.z - Camera.main.transform.position.z;
        interactable.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y, zDist));

        IDragAndDropEvents receiver = GetReceiverUnderPointer(eventData);
        if (receiverUnderPointer != null && receiverUnderPointer != receiver) {
            receiverUnderPointer.OnDragExit(interactable);
        }
        receiverUnderPointer = receiver;
        if (receiver != null) {
            receiver.OnDraggingOver(interactable);
        }
    }

    public void OnEndDrag(PointerEventData eventData) {
        IDragAndDropEvents receiver = GetReceiverUnderPointer(eventData);
        receiverUnderPointer = null;
        bool isCaptured = receiver != null && receiver.OnDragEndedOverThis(interactable);
        foreach (IWhileDragAndDropEvents dragEvents in interactable.GetComponents<IWhileDragAndDropEvents>()) {
            dragEvents.OnDrop(isCaptured);
        }
    }

    static IDragAndDropEvents GetReceiverUnderPointer(PointerEventData eventData) {
        GameObject underPointer = eventData.pointerCurrentRaycast.gameObject;
        return underPointer == null ? null : underPointer.GetComponentInParent<IDragAndDropEvents>();
    }
}
