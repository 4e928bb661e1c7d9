/*
 * Pins an object to screen edges using the edge points that CameraController2D publishes. In Start
 * each configured entry stores its offset and moves the object so one axis sits at that edge plus
 * the offset, keeping the other coordinates. A Left entry followed by a Top entry therefore places
 * it at the top-left corner. The camera's setup has to run first; until then the edge statics are
 * still zero vectors.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LocateInEdge2D : MonoBehaviour {

    public enum Edges { Left, Right, Top, Bottom }

    [System.Serializable]
    public struct EdgesToLocate
    {
        public Edges ToEdge;
        /// <summary>
        /// Offset added to the edge coordinate in world units; negative values move left or down.
        /// </summary>
        public float Desviation;
    }

    public EdgesToLocate[] AdjustProperties;

    void Start() {
        // Entries apply in array order, so a later entry for the same axis overrides an earlier
        // one.
        foreach (EdgesToLocate e in AdjustProperties) {
            switch (e.ToEdge) {
                case Edges.Left: {
                        leftDistance = e.Desviation;
                        transform.localPosition = GetLeftDistance();
                        break;
                    }
                case Edges.Right: {
                        rightDistance = e.Desviation;
                        transform.localPosition = GetRightDistance();
                        break;
                    }
                case Edges.Top: {
                        topDistance = e.Desviation;
                        transform.localPosition = GetTopDistance();
                        break;
                    }
                case Edges.Bottom: {
                        bottomDistance = e.Desviation;
                        transform.localPosition = GetBottomDistance();
                        break;
                    }

            }
        } 
    }

    float leftDistance = 0;
    float rightDistance = 0;
    float topDistance = 0;
    float bottomDistance = 0;

    public Vector3 GetLeftDistance() {
        // Example: with Left.x = -11.38 and an offset of 1, x becomes -10.38.
        return new Vector3(CameraController2D.Left.x + leftDistance, transform.localPosition.y, transform.localPosition.z);
    }

    public Vector3 GetRightDistance() {
        return new Vector3(CameraController2D.Right.x + rightDistance, transform.localPosition.y, transform.localPosition.z);
    }

    public Vector3 GetTopDistance() {
        return new Vector3(transform.localPosition.x, CameraController2D.Top.y + topDistance, transform.localPosition.z);
    }

    public Vector3 GetBottomDistance() {
        return new Vector3(transform.localPosition.x, CameraController2D.Bottom.y + bottomDistance, transform.localPosition.z);
    }

}
