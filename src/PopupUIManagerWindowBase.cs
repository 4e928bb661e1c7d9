using DG.Tweening;
using UnityEngine;
using ZenraNia;

/// <summary>
/// A popup window with a CanvasGroup. Show activates it and fades it in, and taps are allowed once it
/// is shown; Close stops taps at once, fades it out and then deactivates it.
/// </summary>
public class PopupUIManagerWindowBase : MonoBehaviour {
    public bool isTapAllowed;

    const float fadeDuration = 0.3f;

    public void Show(bool animated, float delay) {
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
        gameObject.SetActive(true);
        canvasGroup.DOKill();
        canvasGroup.alpha = 0f;
        canvasGroup.DOFade(1f, animated ? fadeDuration : 0f).SetDelay(delay).OnComplete(() => { isTapAllowed = true; });
    }

    public void Close(bool animated, float delay, bool playCloseSound) {
        isTapAllowed = false;
        if (playCloseSound) {
            GameManager.instance.soundKit.PlayClip(SceneSound.instance.CloseWindow, SoundKitChannel.SFX_CHANNEL);
        }
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.DOKill();
        canvasGroup.DOFade(0f, animated ? fadeDuration : 0f).SetDelay(delay).OnComplete(() => { gameObject.SetActive(false); });
    }
}
