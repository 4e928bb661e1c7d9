/// <summary>
/// Kinds of clothing, for the laundry.
/// </summary>
public enum LaundryClothesType{
    DRESS, SOCKS, TSHIRT
}
