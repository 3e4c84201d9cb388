/// <summary>
/// Numbered from 1 like the shop's CharWindowN, in the order of CostumeManager's cases.
/// </summary>
public enum CostumeType
{
    Basketball = 1,
    Football,
    Smiley,
    NinjaTurtle,
    Golfball,
    Ball8,
    Military,
    Rainbow,
    Ninja,
    Discoball,
    Beachball,
    Earth,
    Cow,
    Ladybug,
    Panda,
    Bird,
    Giraffe,
    Pig,
    Duck,
    Sealion,
    ElectroShock
}
