using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A character's button in the dock. Its portrait (view) pops up when the dock opens; a drag on it is
/// handed to the dock; a character dropped on its detector goes back into the dock at its place.
/// </summary>
public class CharacterSelectionButton : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDragAndDropEvents {
    public Character originalCharacter;
    public Transform view;
    public BoxCollider detector;
    public bool isIncludedInFreeVersion = true;

    [HideInInspector]
    public float posY;
    [HideInInspector]
    public int positionInDock;
    [HideInInspector]
    public bool isAnimating;

    // Each slot is 0.7 wide; the first and the last detectors reach this far past it, to the dock's ends.
    const float detectorReach = 10f;

    CharacterSelectionDock dock {
        get { return GetComponentInParent<CharacterSelectionDock>(); }
    }

    void Awake() {
        posY = view.localPosition.y;
        // Every button starts off; the dock turns on those that it shows.
        SetButtonEnabled(false);
        dock.characterSelectionButtons.Add(this);
    }

    public void OnBeginDrag(PointerEventData eventData) {
        dock.OnDragBeginOnButton(eventData, this);
    }

    public void OnDrag(PointerEventData eventData) {
        dock.OnDragOnButton(eventData, this);
    }

    public void OnEndDrag(PointerEventData eventData) {
        dock.OnDragEndOnButton(eventData, this);
    }

    public void Pop(float delay) {
        isAnimating = true;
        view.DOKill();
        view.localPosition = new Vector3(view.localPosition.x, posY, view.localPosition.z);
        view.localScale = Vector3.zero;
        view.DOScale(Vector3.one, 0.3f).SetDelay(delay).SetEase(Ease.OutBack).OnComplete(() => { isAnimating = false; });
    }

    public void GoDown() {
        view.DOKill();
        view.DOLocalMoveY(posY - 1f, 0.3f);
    }

    /// <summary>
    /// Shows or hides the portrait and turns the button's touch and drop detector on or off.
    /// </summary>
    public void SetButtonEnabled(bool isEnabled) {
        view.gameObject.SetActive(isEnabled);
        GetComponent<Collider>().enabled = isEnabled;
        detector.enabled = isEnabled;
    }

    /// <summary>
    /// The character goes into the dock and its portrait pops back in.
    /// </summary>
    public void AddCharacterToButton() {
        originalCharacter.SetDockState(true);
        Pop(0f);
    }

    public bool CheckIfCharacterIsInActualRoom() {
        return !originalCharacter.isCharacterInDock && originalCharacter.roomNumber == SceneController.instance.GetActualRoomNumber();
    }

    public void SetDetectorsSizeAndPosition(int index, int count) {
        float left = index == 0 ? detectorReach : 0f;
        float right = index == count - 1 ? detectorReach : 0f;
        detector.size = new Vector3(0.7f + left + right, detector.size.y, detector.size.z);
        detector.center = new Vector3((right - left) / 2f, detector.center.y, detector.center.z);
    }

    public void OnDraggingOver(Interactable interactable) {
    }

    public void OnDragExit(Interactable interactable) {
    }

    public bool OnDragEndedOverThis(Interactable interactable) {
        if (interactable.InteractableType != InteractableType.CHARACTER) {
            return false;
        }
        dock.AddCharacterToDock(interactable.GetComponent<Character>(), positionInDock);
        return true;
    }
}
