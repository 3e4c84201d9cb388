/// <summary>
/// Five states, Flying by default; GameManager's camera climbs only in Docking or Aiming.
/// </summary>
public enum PlayerStatus
{
    Flying,
    Docking,
    Aiming,
    ElectroBuggy,
    Rocket
}
