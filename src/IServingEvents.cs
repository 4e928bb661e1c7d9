/// <summary>
/// is Used by AddServingDragAndDrop.
/// </summary>
public interface IServingEvents {
    void OnServedContent();
}
