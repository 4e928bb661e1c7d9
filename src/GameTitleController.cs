/*
 * Plays the animated title screen. Show resets and hides every title element, then brings them in
 * with staggered DOTween scale, jump and fade tweens and starts two smoke puffs one second apart.
 * Each smoke method resets its puff and calls itself again when its last tween completes, so it
 * loops until Show kills its tweens. Update adds motion every frame: Stories rocks, Sweet bobs and
 * the play button pulses.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameTitleController : MonoBehaviour {

  public RectTransform Smoke1Transform;
  public Image Smoke1Image;

  public RectTransform Smoke2Transform;
  public Image Smoke2Image;

  public RectTransform SweetTransform;
  public RectTransform HomeTransform;

  public RectTransform StoriesTransform;
  public Image StoriesImage;

  public RectTransform ButtonPlayTransform;
  public Image ButtonPlayImage;

  private Tween timerAnimation;

  public void Show() {
    ResetAll();
    gameObject.SetActive(true);
    // The elements come in one after another: Home at 0.1 s, Sweet at 0.2 s, Stories at 0.5 s
    // (scaling up from 0.8, jumping to y -90 and fading in), then the play button fades in at 0.8
    // s.
    SweetTransform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.4f).SetDelay(0.2f).SetEase(Ease.OutBack);
    HomeTransform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.5f).SetDelay(0.1f).SetEase(Ease.OutBack);
    StoriesTransform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.3f).SetDelay(0.5f).SetEase(Ease.OutQuad);
    StoriesTransform.DOLocalJump(new Vector3(0.0f, -90.0f, 0.0f), 20, 1, 0.4f).SetDelay(0.5f).SetEase(Ease.OutQuad);
    StoriesImage.DOFade(1f, 0.3f).SetDelay(0.5f).SetEase(Ease.OutQuad);
    ButtonPlayImage.DOFade(1f, 0.5f).SetDelay(0.8f).SetEase(Ease.OutQuad);

    // Old smoke tweens and any pending second-puff timer are killed first, so calling Show again
    // does not start extra smoke loops.
    Smoke1Transform.DOKill();
    Smoke2Transform.DOKill();

    if (timerAnimation != null) {
      timerAnimation.Kill();
      timerAnimation = null;
    }

    Smoke1Anim();

    timerAnimation = DOTween.Sequence().AppendInterval(1.0f).AppendCallback(Smoke2Anim);
  }

  private void ResetAll() {
    // The zero-alpha colour is copied from StoriesImage, so all four images take its RGB and each
    // starts invisible.
    Color tempColor = StoriesImage.color;
    tempColor.a = 0.0f;

    SweetTransform.localScale = Vector3.zero;
    HomeTransform.localScale = Vector3.zero;
    ButtonPlayImage.color = tempColor;
    Smoke1Image.color = tempColor;
    Smoke2Image.color = tempColor;
    StoriesImage.color = tempColor;
    StoriesTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
  }

  private void Smoke1Anim() {
    Color tempColor = Smoke1Image.color;
    tempColor.a = 1f;
    Smoke1Image.color = tempColor;

    // Each cycle starts opaque at (100, 500) with scale 0.7. Over 2 s it drifts to (-40, 550),
    // turns 90° and grows to 1 in x and y, and it fades out between 1 s and 2 s, so it is
    // invisible when the y move's OnComplete restarts the cycle.
    Smoke1Transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
    Smoke1Transform.localPosition = new Vector3(100.0f, 500.0f, 0.0f);
    Smoke1Transform.localRotation = Quaternion.identity;
    Smoke1Image.DOFade(0f, 1f).SetDelay(1f).SetEase(Ease.OutQuad);
    Smoke1Transform.DOScale(Vector2.one, 2f).SetEase(Ease.OutElastic);
    Smoke1Transform.DOLocalRotate(new Vector3(0, 0, 90), 2f);
    Smoke1Transform.DOLocalMoveX(-40, 2f).SetEase(Ease.InOutQuad);
    Smoke1Transform.DOLocalMoveY(550, 2f).SetEase(Ease.OutQuint).OnComplete(Smoke1Anim);
  }

  private void Smoke2Anim() {
    Color tempColor = Smoke2Image.color;
    tempColor.a = 1f;
    Smoke2Image.color = tempColor;

    // The same cycle as Smoke1Anim for the second puff, which Show's sequence starts 1 s later.
    Smoke2Transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
    Smoke2Transform.localPosition = new Vector3(100.0f, 500.0f, 0.0f);
    Smoke2Transform.localRotation = Quaternion.identity;
    Smoke2Image.DOFade(0f, 1f).SetDelay(1f).SetEase(Ease.OutQuad);
    Smoke2Transform.DOScale(Vector2.one, 2f).SetEase(Ease.OutElastic);
    Smoke2Transform.DOLocalRotate(new Vector3(0, 0, 90), 2f);
    Smoke2Transform.DOLocalMoveX(-40, 2f).SetEase(Ease.InOutQuad);
    Smoke2Transform.DOLocalMoveY(550, 2f).SetEase(Ease.OutQuint).OnComplete(Smoke2Anim);
  }

  private void Update() {
    // Stories rocks by ±2° at 3 rad/s. Only its rotation is set here, so its jump tween is left
    // alone.
    float angle = 2f * Mathf.Sin(3f * Time.time);
    StoriesTransform.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));

    // Sweet bobs between y 214 and 226 and is placed here every frame, while its scale tween runs
    // untouched.
    float yPos = 220f + 6f * Mathf.Cos(1.5f * Time.time);

    SweetTransform.transform.localPosition = new Vector3(0, yPos, 0);

    // The play button's x and y scales move in opposite directions by 2% at 8 rad/s, giving a
    // squash-and-stretch pulse.
    float xScaleAnim = 1 + 0.02f * Mathf.Cos(8f * Time.time);
    float yScaleAnim = 1 - 0.02f * Mathf.Cos(8f * Time.time);

    ButtonPlayTransform.transform.localScale = new Vector3(xScaleAnim, yScaleAnim, 1f);
  }
}
