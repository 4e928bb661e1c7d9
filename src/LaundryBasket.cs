/*
 * Accepts dragged laundry clothes into the basket's receiver cluster and counts what it holds,
 * tweening the content's height as items are collected or released.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

public class LaundryBasket : MonoBehaviour, IDragAndDropEvents, IClusterEvents {
    public ReceiverCluster ReceiverCluster;
    public Transform BasketContent;
    private int numClothes = 0;

    public void OnDraggingOver(Interactable interactable) {
    }

    public void OnDragExit(Interactable interactable) {
    }

    /// <summary>
    /// Only laundry clothes are taken and reported with true; any other type gets false.
    /// </summary>
    public bool OnDragEndedOverThis(Interactable interactable) {
        if (interactable.InteractableType == InteractableType.LAUNDRY_CLOTHES) {
            interactable.InteractableCluster.ParentCluster = ReceiverCluster;
            ReceiverCluster.CollectInteractableCluster(interactable.InteractableCluster, false);
            return true;
        }
        return false;
    }

    public void OnInteractableCollected(Interactable interactable) {
        numClothes++;
        // Height is 0.25 plus 0.25 per item over 0.2 seconds, so empty is 0.25 and three items
        // reach 1.0.
        BasketContent.DOScale(new Vector3(1f, .25f + 0.25f * numClothes, 1f), 0.2f);
    }
    public void OnInteractableReleased(Interactable interactable) {
        numClothes--;
        BasketContent.DOScale(new Vector3(1f, .25f + 0.25f * numClothes, 1f), 0.2f);
    }
}
