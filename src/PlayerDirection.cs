/// <summary>
/// Two values, Left (0) and Right (1), so an unset field reads Left.
/// </summary>
public enum PlayerDirection
{
    Left,
    Right
}
