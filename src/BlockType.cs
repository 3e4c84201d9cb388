/// <summary>
/// Shares its numbering with CostumeType, since the shop casts a costume id to a block type.
/// </summary>
public enum BlockType
{
    Normal = 1,
    Arabesque,
    Argyle,
    BlackRhread,
    Climpek,
    Cutcube,
    Diagonal,
    Dimention,
    Elastopast,
    Floral,
    Wool
}
