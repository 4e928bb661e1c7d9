/// <summary>
/// Size classes for storable items, with NULL as the unset value.
/// </summary>
public enum StorableSize {
    NULL, SMALL, MEDIUM, BIG, EXTRA_LARGE
}
