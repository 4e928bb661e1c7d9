using DG.Tweening;
using UnityEngine;

/// <summary>
/// The introduction of the first Play: the menu button and the dock go, the intro bars come in and,
/// after duration seconds, go out again.
/// </summary>
public class Introduction : MonoBehaviour {
    public float duration = 2f;

    public void StartIntroduction() {
        GameUIManager.instance.HideMenuButtonForIntroduction();
        GameDelegate.instance.dockSlider.HideDockForIntroduction();
        GameUIManager.instance.ShowGameIntroBars();
        DOTween.Sequence().AppendInterval(duration).AppendCallback(GameUIManager.instance.HideGameIntroBars);
    }
}
