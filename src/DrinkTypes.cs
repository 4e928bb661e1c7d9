/// <summary>
/// Kinds of drink, with NONE meaning no drink.
/// </summary>
public enum DrinkTypes {
    NONE, WATER, JUICE, TEA
}
