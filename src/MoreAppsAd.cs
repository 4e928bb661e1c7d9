using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One app's slot in the more-apps popup; a tap opens the store link that the popup set.
/// </summary>
public class MoreAppsAd : MonoBehaviour, IPointerClickHandler {
    public string Id;
    public Image icon;
    public Text title;
    public Text subtitle;
    public string AppLink;
    public GameObject newBadge;

    public void OnPointerClick(PointerEventData eventData) {
        Application.OpenURL(AppLink);
    }
}
