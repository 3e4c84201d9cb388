/// <summary>
/// An enum of two values: Left is 0 and Right is 1.
/// </summary>
public enum CylSide
{
    Left,
    Right
}
