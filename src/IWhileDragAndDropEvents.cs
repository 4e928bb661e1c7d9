/// <summary>
/// Drag and drop hooks; OnDrop receives whether the object was captured.
/// </summary>
public interface IWhileDragAndDropEvents{
    void OnDrag();
    void OnDrop(bool isCaptured);
}
