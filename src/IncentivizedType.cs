/// <summary>
/// Three values numbered from 0: ExtraLife, EarnCurrency and UnlockLevel.
/// </summary>
public enum IncentivizedType
{
    ExtraLife,
    EarnCurrency,
    UnlockLevel
}
