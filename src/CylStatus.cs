/// <summary>
/// Three states numbered from 0: IncomingCylinder, Fading, then Invisible.
/// </summary>
public enum CylStatus
{
    IncomingCylinder,
    Fading,
    Invisible
}
