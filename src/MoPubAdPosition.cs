/// <summary>
/// Lists screen anchor positions numbered 0 to 6 from top-left to bottom-right. The explicit values
/// fix the integer each name maps to.
/// </summary>
public enum MoPubAdPosition
{
    TopLeft = 0,
    TopCenter = 1,
    TopRight = 2,
    Centered = 3,
    BottomLeft = 4,
    BottomCenter = 5,
    BottomRight = 6
}
