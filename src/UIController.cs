/*
 * Scene singleton that holds UI references; ShowBlur and HideBlur only switch the blur object on
 * or off.
 */
using UnityEngine;
using ZenraNia;

public class UIController : Singleton<UIController> {
    public AudioClip genericButton;
    public AudioClip openWindowClip;
    public GameObject blur;
    public ParentalGate parentalGate;
    public ParentalControl parentalControl;

    public void ShowBlur() {
        blur.SetActive(true);
    }

    public void HideBlur() {
        blur.SetActive(false);
    }
}
