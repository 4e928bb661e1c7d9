using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The full-version offer: its background fades in and out, and its Buy button asks the store for
/// the full version.
/// </summary>
public class BuyFullVersionController : MonoBehaviour {
    public Image background;

    public void ShowBuyFullVersionBackground() {
        background.DOKill();
        background.DOFade(1f, 1f);
    }

    public void HideBuyFullVersionBackground() {
        background.DOKill();
        background.DOFade(0f, 1f);
    }

    public void OnTapBuyButton() {
        GameManager.instance.storeKit.BuyProduct(GameManager.instance.appDefinition.inAppId);
    }
}
