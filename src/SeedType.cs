/// <summary>
/// Vegetable seed kinds: beet, carrot, lettuce and turnip.
/// </summary>
public enum SeedType {
    BEET, CARROT, LETTUCE, TURNIP
}
