/*
 * Opens and closes the character dock from drags and taps on the slider handle. It moves
 * dockTransform between collapsedPosition, which is never assigned here and so stays 0, and
 * expandedPosition, and it calls Show or Hide on the selection dock. A drag adds the finger's
 * vertical world movement to deltaY, clamps the dock inside that range and squashes the dragger
 * when pulled past either end; on release the dock opens if it ended higher than it started.
 * isDragging is shared with Update: while it is false the dragger wobbles, and each gesture sets
 * it until its elastic scale tween completes.
 */
using DG.Tweening;
using ZenraNia;
using UnityEngine;
using UnityEngine.EventSystems;

public class CharacterSelectionDockSlider : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler {
  public Transform dockTransform;
  public Transform dragger;

  public bool dockOpened;

  public CharacterSelectionDock selectionDock;

  private float deltaTouchPosition;
  private float lastTouchPosition;

  private float collapsedPosition;
  private float expandedPosition = 0.83f;

  private float deltaY;
  private float touchStart;

  private bool isDragging = false;

  void IBeginDragHandler.OnBeginDrag(PointerEventData eventData) {
    isDragging = true;

    float zDist = eventData.pointerPressRaycast.worldPosition.z - Camera.main.transform.position.z;
    Vector3 newScreenPos = new Vector3(eventData.position.x, eventData.position.y, zDist);
    Vector3 newTouchPosition = Camera.main.ScreenToWorldPoint(newScreenPos);

    // deltaY tracks where the dock would be without clamping, starting from its current height.
    // touchStart keeps that starting height for the open-or-close decision.
    deltaY = dockTransform.localPosition.y;
    touchStart = deltaY;

    deltaTouchPosition = newTouchPosition.y;
    lastTouchPosition = newTouchPosition.y;
  }

  void IDragHandler.OnDrag(PointerEventData eventData) {
    isDragging = true;
    float zDist = eventData.pointerPressRaycast.worldPosition.z - Camera.main.transform.position.z;
    Vector3 newScreenPos = new Vector3(eventData.position.x, eventData.position.y, zDist);
    Vector3 newTouchPosition = Camera.main.ScreenToWorldPoint(newScreenPos);

    // Only the y movement since the last event is added, so inside its range the dock follows the
    // finger one to one.
    deltaTouchPosition = newTouchPosition.y - lastTouchPosition;

    lastTouchPosition = newTouchPosition.y;

    deltaY += deltaTouchPosition;

    float final = deltaY;
    float slope = 0;

    if (final < collapsedPosition) {
      final = collapsedPosition;
      // Below the collapsed end, slope is half the overshoot, which widens and flattens the
      // dragger.
      slope = Mathf.Abs(deltaY * 0.5f);
      if (slope > 1) {
        // Dragging more than 2 units below the collapsed position forces the drag to end; pointerDrag
        // stops further drag events and the release's end drag.
        ExecuteEvents.Execute(eventData.pointerPress, eventData, ExecuteEvents.endDragHandler);
        eventData.pointerDrag = null;
      }
    } else if (final > expandedPosition) {
      final = expandedPosition;
      // Past the expanded end, slope is negative: with deltaY 1.0 it is 0.83 - 1.0 = -0.17. The
      // drag is forced to end once deltaY passes 1.18, which is 0.35 beyond the end.
      slope = expandedPosition - Mathf.Abs(deltaY);
      if (slope < -0.35f) {
        ExecuteEvents.Execute(eventData.pointerPress, eventData, ExecuteEvents.endDragHandler);
        eventData.pointerDrag = null;
      }
    }

    dockTransform.localPosition = new Vector3(0, final, 0);
    // The scale is (1 + slope, 1 - slope / 2). A slope of 0.5 gives 1.5 by 0.75, a slope of -0.17
    // gives 0.83 by about 1.09, and inside the range the scale is 1.
    dragger.localScale = new Vector3(1 + slope, 1 - (slope * 0.5f), 1f);
  }

  void IEndDragHandler.OnEndDrag(PointerEventData eventData) {
    // A release at or below the starting height closes the dock, and that includes no movement at
    // all.
    if (touchStart < deltaY) {
      OpenDock();
    } else {
      CloseDock();
    }

    // isDragging stays true until this tween ends, so Update's wobble does not overwrite it.
    dragger.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutElastic).OnComplete(() => {
      isDragging = false;
    });
  }

  void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
    if (!eventData.dragging) {
      // Set until the elastic scale finishes so Update's idle wobble does not override the tweens.
      isDragging = true;
      if (dockOpened) {
        CloseDock();
        // Closing squeezes the dragger narrow and tall and opening makes it wide and flat, for 0.1
        // s, before the elastic return 0.15 s later.
        dragger.DOScale(new Vector3(0.8f, 1.2f, 1f), 0.1f);
      } else {
        OpenDock();
        dragger.DOScale(new Vector3(1.2f, 0.8f, 1f), 0.1f);
      }
      dragger.DOScale(Vector3.one, 0.5f).SetDelay(0.15f).SetEase(Ease.OutElastic).OnComplete(() => {
        isDragging = false;
      });
    }
  }

  private void OpenDock() {
    // OpenDock and CloseDock act only when the state changes, so repeated calls neither replay the
    // sound nor restart the tween.
    if (!dockOpened) {
      selectionDock.Show();
      dockOpened = true;
      dockTransform.DOLocalMoveY(expandedPosition, 0.5f).SetEase(Ease.OutExpo);
      GameManager.instance.soundKit.PlayClip(SceneSound.instance.OpenWindow, SoundKitChannel.SFX_CHANNEL);
    }
  }

  public void CloseDock(bool shouldPlaySound = true) {
    if (dockOpened) {
      selectionDock.Hide();
      dockOpened = false;
      dockTransform.DOLocalMoveY(collapsedPosition, 0.5f).SetEase(Ease.OutExpo);

      if (shouldPlaySound) {
        GameManager.instance.soundKit.PlayClip(SceneSound.instance.ParentalGateWrongButton, SoundKitChannel.SFX_CHANNEL);
      }
    }
  }

  public void HideDockForIntroduction() {
    // Puts the dock below its range at once and leaves dockOpened unchanged.
    dockTransform.localPosition = new Vector3(dockTransform.localPosition.x, -0.5f, dockTransform.localPosition.z);
  }

  public void ShowDockAfterIntroduction() {
    dockOpened = false;
    // Resets dockOpened to false and slides the dock to the collapsed height after a 0.5 s delay.
    dockTransform.DOLocalMoveY(collapsedPosition, 0.5f).SetDelay(0.5f).SetEase(Ease.OutExpo);
  }

  private void Update() {
    if (!isDragging) {
      // Each axis wobbles by ±2%, a quarter cycle apart from the other, and the wobble repeats
      // about every 1.05 s (2π / 6).
      float xScaleAnim = 1 + 0.02f * Mathf.Cos(6f * Time.time);
      float yScaleAnim = 1 + 0.02f * Mathf.Sin(6f * Time.time);

      dragger.transform.localScale = new Vector3(xScaleAnim, yScaleAnim, 1f);
    }
  }
}
