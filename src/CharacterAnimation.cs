/// <summary>
/// Animation states a character can be put into, from idle to dressing.
/// </summary>
public enum CharacterAnimation {
    IDLE,
    EATING,
    SURPRISE,
    WALK,
    SIT_DOWN,
    ON_TRICYCLE,
    SLEEP,
    DRESS
}
