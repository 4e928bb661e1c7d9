/*
 * Collecting sets the cluster's ParentCluster, lists it and parents it under this transform;
 * releasing clears ParentCluster, unlists it and parents it to this receiver's own parent, not to
 * wherever it came from. Both then pass the cluster's Interactable to every IClusterEvents
 * component on this object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the clusters collected into it, and tells this object's IClusterEvents scripts when one is
/// collected or released.
/// </summary>
public class ReceiverCluster : MonoBehaviour {
    public List<InteractableCluster> collectedClusters = new List<InteractableCluster>();

    public void CollectInteractableCluster(InteractableCluster cluster, bool snapToReceiver) {
        cluster.ParentCluster = this;
        collectedClusters.Add(cluster);
        cluster.transform.SetParent(transform);
        // Without snapping, SetParent keeps the cluster's world position by default, so it stays
        // where it was.
        if (snapToReceiver) {
            cluster.transform.localPosition = Vector3.zero;
        }
        foreach (IClusterEvents clusterEvents in GetComponents<IClusterEvents>()) {
            clusterEvents.OnInteractableCollected(cluster.GetComponent<Interactable>());
        }
    }

    public void ReleaseInteractableCluster(InteractableCluster cluster) {
        cluster.ParentCluster = null;
        collectedClusters.Remove(cluster);
        cluster.transform.SetParent(transform.parent);
        foreach (IClusterEvents clusterEvents in GetComponents<IClusterEvents>()) {
            clusterEvents.OnInteractableReleased(cluster.GetComponent<Interactable>());
        }
    }
}
