using UnityEngine;

/// <summary>
/// A character of the house, on an Interactable of type CHARACTER: it stands in a room, or waits in
/// the dock, hidden and out of touch.
/// </summary>
public class Character : MonoBehaviour {
    public bool isCharacterInDock;
    public int roomNumber;
    public CharacterAnimationController characterAnimation;

    void Awake() {
        characterAnimation = GetComponent<CharacterAnimationController>();
    }

    void Start() {
        MoveToNewRoom(GetComponentInParent<Room>().RoomNumber);
    }

    public void OnCharacterPulledFromDock() {
        SetDockState(false);
    }

    public void SetDockState(bool inDock) {
        isCharacterInDock = inDock;
        SetTouchDetectorsState(!inDock);
        gameObject.SetActive(!inDock);
    }

    public void SetTouchDetectorsState(bool state) {
        GetComponent<Interactable>().TouchCollider.enabled = state;
    }

    /// <summary>
    /// Records the room that the character is in now: the room it was in forgets it.
    /// </summary>
    public void MoveToNewRoom(int newRoomNumber) {
        SceneController.instance.GetRoom(roomNumber).OnCharacterLeft(this);
        roomNumber = newRoomNumber;
        SceneController.instance.GetRoom(roomNumber).characters.Add(this);
    }
}
