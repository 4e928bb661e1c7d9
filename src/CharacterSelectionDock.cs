/*
 * Keeps a horizontal row of character buttons for the characters that are not in the current room,
 * and lets the player pull a character out of the row into the room or drop one back in. Showing
 * rebuilds the row from characterSelectionButtons, lays it out centred on 0 and pops each button.
 * The button drag methods move the pressed button vertically, then either end the drag, spring the
 * button back or pull its character out. activeButtons is the shared state: adding or pulling a
 * character changes it, then ReorderButtons re-lays it out and UpdateDetectors resizes the drop
 * detectors, while halfWidth from Start bounds the scroll through maxScrollDist.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class CharacterSelectionDock : MonoBehaviour, IDragAndDropEvents {
  [HideInInspector]
  public List<CharacterSelectionButton> characterSelectionButtons = new List<CharacterSelectionButton>();

  public Transform charactersGroup;
  public CharacterSelectionDockSlider slider;
  public BoxCollider characterDetector;

  public Transform dockButton;

  public Transform bottomRightAnchor;
  public Transform bottomAnchor;

  private CharacterSelectionButton actualButton;
  private Character actualCharacter;

  private List<CharacterSelectionButton> activeButtons = new List<CharacterSelectionButton>();

  private Vector3 startingTouchPosition = Vector3.zero;
  private Vector3 deltaTouchPosition = Vector3.zero;
  private Vector3 lastTouchPosition = Vector3.zero;

  private Vector2 screenSize = Vector2.zero;

  private Tweener scrollTweener;

  private float maxScrollDist;

  private float halfWidth;

  public void ShowCharacterSelectionDock() {
    SetActiveButtons();

    // Pop gets 0.15 times a button's distance from the centre, so with three buttons at -0.7, 0
    // and 0.7 the outer two get 0.105 and the middle one 0.
    for (int i = 0; i < activeButtons.Count; i++) {
      activeButtons[i].Pop(Mathf.Abs(activeButtons[i].transform.localPosition.x) * 0.15f);
    }

    Vector3 localPos = charactersGroup.localPosition;
    localPos.x = 0;
    charactersGroup.localPosition = localPos;
  }

  /// <summary>
  /// Does the same work as ShowCharacterSelectionDock; CharacterSelectionDockSlider calls this one
  /// when the dock opens.
  /// </summary>
  public void Show() {
    SetActiveButtons();
    for (int i = 0; i < activeButtons.Count; i++) {
      activeButtons[i].Pop(Mathf.Abs(activeButtons[i].transform.localPosition.x) * 0.15f);
    }

    Vector3 localPos = charactersGroup.localPosition;
    localPos.x = 0;
    charactersGroup.localPosition = localPos;
  }

  /// <summary>
  /// The buttons are sent down but activeButtons is kept as it is; the next Show rebuilds it
  /// anyway.
  /// </summary>
  public void Hide() {
    for (int i = 0; i < activeButtons.Count; i++) {
      activeButtons[i].GoDown();
    }

  }

  public void OnDragBeginOnButton(PointerEventData eventData, CharacterSelectionButton button) {
    // The touch is projected into the world at the depth where the press ray hit, so later deltas
    // are in the same world units as the button positions.
    float zDist = eventData.pointerPressRaycast.worldPosition.z - Camera.main.transform.position.z;
    Vector3 newScreenPos = new Vector3(eventData.position.x, eventData.position.y, zDist);
    Vector3 newTouchPosition = Camera.main.ScreenToWorldPoint(newScreenPos);

    startingTouchPosition = newTouchPosition;
    deltaTouchPosition = startingTouchPosition;
    lastTouchPosition = deltaTouchPosition;

    // maxScrollDist is half the row's width plus one button slot, minus halfWidth. With 10 buttons
    // and halfWidth 2 it is 11 * 0.35 - 2 = 1.85; when the row fits it is zero or negative and no
    // clamping happens.
    maxScrollDist = (activeButtons.Count + 1) * 0.35f - halfWidth;

    // A running scroll tween is stopped so it does not fight the new touch.
    if (scrollTweener != null) {
      scrollTweener.Kill();
    }

    actualCharacter = button.originalCharacter;
    actualButton = button;
  }

  public void OnDragOnButton(PointerEventData eventData, CharacterSelectionButton button) {
    Vector3 localPos = charactersGroup.localPosition;
    float zDist = eventData.pointerPressRaycast.worldPosition.z - Camera.main.transform.position.z;
    Vector3 newScreenPos = new Vector3(eventData.position.x, eventData.position.y, zDist);
    Vector3 newTouchPosition = Camera.main.ScreenToWorldPoint(newScreenPos);

    // From here on deltaTouchPosition holds the movement since the previous event, not the start
    // position set at drag begin.
    deltaTouchPosition = newTouchPosition - lastTouchPosition;

    lastTouchPosition = newTouchPosition;

    Vector3 localPosButton = actualButton.view.transform.localPosition;

    // && binds tighter than ||. The button moves at a tenth of the finger's speed when it is below
    // its rest height posY and still going down, or when the second test holds. Otherwise it
    // follows the finger one to one.
    if (localPosButton.y < actualButton.posY && deltaTouchPosition.y < 0 || startingTouchPosition.y - deltaTouchPosition.y < -100) {
      localPosButton.y += deltaTouchPosition.y * 0.1f;
    } else {
      localPosButton.y += deltaTouchPosition.y;
    }

    actualButton.view.transform.localPosition = localPosButton;

    // More than 1.1 world units of sideways movement since the press ends the button drag, and
    // clearing pointerDrag stops further drag events on it. Otherwise a rise of more than 100
    // screen pixels above the press point pulls the character out.
    if ((Mathf.Abs(startingTouchPosition.x - newTouchPosition.x)) > 1.1f) {
      OnDragEndOnButton(eventData, button);
      eventData.pointerDrag = null;
    } else if ((eventData.pressPosition.y - eventData.position.y) < -100f) {
      PullCharacterFromDock(eventData);
    }
  }

  public void OnDragEndOnButton(PointerEventData eventData, CharacterSelectionButton button) {
    Vector3 localPos = charactersGroup.localPosition;
    // The scroll is clamped back into ±maxScrollDist with a 0.5 s tween kept in scrollTweener, so
    // the next drag can kill it.
    if (localPos.x < -maxScrollDist && maxScrollDist > 0) {
      scrollTweener = charactersGroup.DOLocalMoveX(-maxScrollDist, 0.5f).SetEase(Ease.OutExpo);
    } else if (localPos.x > maxScrollDist && maxScrollDist > 0) {
      scrollTweener = charactersGroup.DOLocalMoveX(maxScrollDist, 0.5f).SetEase(Ease.OutExpo);
    }

    // The dragged button springs back to its rest height posY whatever happened during the drag.
    actualButton.view.transform.DOLocalMoveY(actualButton.posY, 0.3f).SetEase(Ease.OutBack);
  }

  public void AddCharacterToDock(Character character, int position) {
    // The break means at most one button is inserted. position must lie between 0 and
    // activeButtons.Count, or List.Insert throws. If no button matches, the list is unchanged, but
    // the row is still re-laid out and the room is still told the character left.
    for (int i = 0; i < characterSelectionButtons.Count; i++) {
      if (characterSelectionButtons[i].originalCharacter == character) {
        activeButtons.Insert(position, characterSelectionButtons[i]);
        characterSelectionButtons[i].SetButtonEnabled(true);
        characterSelectionButtons[i].AddCharacterToButton();
        break;
      }
    }

    // Reordering gives every button its new slot and positionInDock, and the detectors are then
    // sized for the new count.
    ReorderButtons();

    UpdateDetectors();

    SceneController.instance.GetActualRoom().OnCharacterLeft(character);
  }

  public void HideCharacterSelectionDock() {
    for (int i = 0; i < activeButtons.Count; i++) {
      activeButtons[i].GoDown();
    }
  }

  public void OnUserBoughtFullVersion() {
    // CreateCharacterButtons only toggles which buttons are active. The newly shown ones are laid
    // out the next time the dock opens, because Show rebuilds the row.
    slider.CloseDock();
    CreateCharacterButtons(true);
  }

  public void OnRoomChanged() {
  }

  public void OnDraggingOver(Interactable interactable) {
  }

  public void OnDragExit(Interactable interactable) {
  }

  /// <summary>
  /// A character dropped on characterDetector, which is on only while the dock is empty, goes in at place 0.
  /// </summary>
  public bool OnDragEndedOverThis(Interactable interactable) {
    if (interactable.InteractableType != InteractableType.CHARACTER) {
      return false;
    }
    AddCharacterToDock(interactable.GetComponent<Character>(), 0);
    return true;
  }

  private void PullCharacterFromDock(PointerEventData eventData) {
    // The character's depth is kept between 5.7 and 11.2 units past the camera on z. With the
    // camera at z -10, that is -4.3 to 1.2.
    float minZ = Camera.main.transform.position.z + 9.7f - 4f; 
    float maxZ = Camera.main.transform.position.z + 9.7f + 1.5f;

    // The character is reactivated and parented to the room before TransferTouch hands the touch
    // to its touch collider.
    actualButton.SetButtonEnabled(false);
    actualCharacter.isCharacterInDock = false;
    actualCharacter.gameObject.SetActive(true);
    actualCharacter.transform.SetParent(SceneController.instance.GetActualRoom().transform);
    actualCharacter.OnCharacterPulledFromDock();
    actualCharacter.SetTouchDetectorsState(true);
    InteractableDragAndDrop.TransferTouch(eventData, actualCharacter.GetComponent<Interactable>().TouchCollider.gameObject);
    actualCharacter.MoveToNewRoom(SceneController.instance.GetActualRoom().RoomNumber);

    float calcZ = Mathf.Clamp(actualCharacter.transform.position.z, minZ, maxZ);

    // The distance from the camera to a point 7 units above the character, at the clamped depth,
    // sets how far along the touch ray the character is placed, so it lands under the finger. The
    // ray point's z can still leave the limits, so it is clamped again below.
    float characterToCameraDist = Vector3.Distance(new Vector3(actualCharacter.transform.position.x, actualCharacter.transform.position.y + 7f, calcZ), Camera.main.transform.position);

    Ray ray = Camera.main.ScreenPointToRay(eventData.position);
    Vector3 newCharacterPos = ray.GetPoint(characterToCameraDist);

    EffectsController.instance.ShowSmokeParticles(eventData.position);

    newCharacterPos.z = Mathf.Clamp(newCharacterPos.z, minZ, maxZ);

    actualCharacter.transform.position = newCharacterPos;

    actualCharacter.characterAnimation.ShowAnimation(CharacterAnimation.IDLE);
    actualCharacter.characterAnimation.ShowEyesNormal();
    actualCharacter.GetComponent<Interactable>().BetweenInteractablesCollider.enabled = false;

    // Removing the button and re-laying out the row closes the gap. If it was the last button,
    // UpdateDetectors turns characterDetector on so a character can be dropped back into the empty
    // dock.
    activeButtons.Remove(actualButton);
    ReorderButtons();
    UpdateDetectors();
  }

  private void SetActiveButtons() {
    UpdateActiveButtons();

    int count = 0;
    // Buttons are spaced 0.7 apart and centred on 0. With 4 buttons cPos is -1.05, giving -1.05,
    // -0.35, 0.35 and 1.05. Only x changes; y and z are kept.
    float cPos = (activeButtons.Count - 1) * -0.35f;

    foreach (CharacterSelectionButton cButton in activeButtons) {
      cButton.SetButtonEnabled(true);
      cButton.transform.localPosition = new Vector3(cPos + count * 0.7f, cButton.transform.localPosition.y, cButton.transform.localPosition.z);
      count++;
    }
  }

  private void UpdateActiveButtons() {
    // The row holds every button whose character is not in the current room, in
    // characterSelectionButtons order, and positionInDock is set to each button's index.
    activeButtons.Clear();

    foreach (CharacterSelectionButton button in characterSelectionButtons) {
      if (!button.CheckIfCharacterIsInActualRoom()) {
        activeButtons.Add(button);
      }
    }

    for (int i = 0; i < activeButtons.Count; i++) {
      activeButtons[i].positionInDock = i;
    }

    UpdateDetectors();
  }

  private void UpdateDetectors() {
    for (int i = 0; i < activeButtons.Count; i++) {
      activeButtons[i].SetDetectorsSizeAndPosition(i, activeButtons.Count);
    }

    // characterDetector is on only while the dock is empty; otherwise each button's detectors are
    // sized by its index and the count.
    if (activeButtons.Count == 0) {
      characterDetector.enabled = true;
    } else {
      characterDetector.enabled = false;
    }
  }

  private void ReorderButtons() {
    float cPos = (activeButtons.Count - 1) * -0.35f;

    for (int i = 0; i < activeButtons.Count; i++) {
      activeButtons[i].positionInDock = i;
      // A button that is still animating is snapped to its slot with y and z set to 0, while the
      // rest slide there in 0.2 s.
      if (activeButtons[i].isAnimating) {
        activeButtons[i].transform.localPosition = new Vector3(cPos + i * 0.7f, 0, 0);
      } else {
        activeButtons[i].transform.DOLocalMoveX(cPos + i * 0.7f, 0.2f).SetEase(Ease.OutExpo);
      }
    }

    // maxScrollDist is recomputed for the new count, and the scroll is clamped as at drag end but
    // with a 0.2 s tween.
    maxScrollDist = (activeButtons.Count + 1) * 0.35f - halfWidth;

    Vector3 localPos = charactersGroup.localPosition;
    if (localPos.x < -maxScrollDist && maxScrollDist > 0) {
      scrollTweener = charactersGroup.DOLocalMoveX(-maxScrollDist, 0.2f).SetEase(Ease.OutExpo);
    } else if (localPos.x > maxScrollDist && maxScrollDist > 0) {
      scrollTweener = charactersGroup.DOLocalMoveX(maxScrollDist, 0.2f).SetEase(Ease.OutExpo);
    }
  }

  private IEnumerator ShowCharacterIdleAnimation() {
    yield return new WaitForSeconds(0.01f);
    actualCharacter.characterAnimation.ShowAnimation(CharacterAnimation.IDLE);
  }

  private IEnumerator EnableTouchDetectors() {
    yield return new WaitForSeconds(0.3f);
    foreach (CharacterSelectionButton cButton in characterSelectionButtons) {
      cButton.enabled = true;
    }
  }

  private void CreateCharacterButtons(bool userBoughtFullVersion = false) {
    foreach (CharacterSelectionButton cButton in characterSelectionButtons) {
      // A button is shown when its character is in the free version or the app is the full
      // version; either way it stays in characterSelectionButtons.
      cButton.gameObject.SetActive(cButton.isIncludedInFreeVersion || GameManager.instance.appDefinition.isFullVersion);
    }
  }

  private void Start() {

    CreateCharacterButtons();
    screenSize = new Vector2(Screen.width, Screen.height);

    // Buttons are laid out before halfWidth is known. halfWidth only feeds maxScrollDist, which is
    // computed when a drag starts or the row is reordered.
    SetActiveButtons();

    // bottomRightAnchor goes to the bottom-right corner of the view, 5.5 units in front of the
    // camera, and its local x is read back as halfWidth. The dock button sits 0.5 inside that
    // edge, and bottomAnchor sits at the same height, centred.
    bottomRightAnchor.position = Camera.main.ViewportToWorldPoint(new Vector3(1f, 0f, 5.5f));
    halfWidth = bottomRightAnchor.localPosition.x;

    bottomAnchor.localPosition = new Vector3(0, bottomRightAnchor.localPosition.y, 5.5f);
    dockButton.localPosition = new Vector3(halfWidth - 0.5f, -0.07f, 0);
  }
}
