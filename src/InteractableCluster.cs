using UnityEngine;

/// <summary>
/// An interactable with what moves along with it; ParentCluster is the receiver that holds it, if any.
/// </summary>
public class InteractableCluster : MonoBehaviour {
    public ReceiverCluster ParentCluster;
}
