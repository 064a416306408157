/// <summary>
/// Lists three location-awareness settings. With no explicit values they take 0, 1 and 2 in
/// declaration order.
/// </summary>
public enum  MoPubLocationAwareness
{
    TRUNCATED,
    DISABLED,
    NORMAL
}
