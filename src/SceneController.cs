using DG.Tweening;
using UnityEngine;
using ZenraNia;

/// <summary>
/// The rooms are this object's children, in order, each a Room. Changing room slides this object in
/// one second so that the actual room is in view.
/// </summary>
public class SceneController : Singleton<SceneController> {
    int actualRoomNumber;

    public void ChangeRoom(int direction) {
        actualRoomNumber = Mathf.Clamp(actualRoomNumber + direction, 0, transform.childCount - 1);
        transform.DOLocalMoveX(-GetActualRoom().transform.localPosition.x, 1f).SetEase(Ease.InOutQuad);
    }

    public int GetActualRoomNumber() {
        return actualRoomNumber;
    }

    public Room GetActualRoom() {
        return GetRoom(actualRoomNumber);
    }

    public Room GetRoom(int roomNumber) {
        return transform.GetChild(roomNumber).GetComponent<Room>();
    }
}
