/// <summary>
/// IWhileDragAndDropEvents is used by ToddlerCharacter instead of this class
/// to know when a character (and it's garment wearings) is over this object.
/// </summary>

public interface IDragAndDropEvents {

    void OnDraggingOver(Interactable interactable);
    void OnDragExit(Interactable interactable);
    bool OnDragEndedOverThis(Interactable interactable); //if object is released in this instance
}
