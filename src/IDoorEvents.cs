/// <summary>
/// Callback receiving the door's new open or closed state.
/// </summary>
public interface IDoorEvents {
    void OnDoorChanged(bool isDoorOpen);
}
