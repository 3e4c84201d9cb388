using System;

/// <summary>
/// One game of the More Games list, as the games service sends it.
/// </summary>
[Serializable]
public class NorneliaGameData
{
    public string ID;
    public string Name;
    public string MarketUrl;
    public string ImageUrl;
    public int Index;
}
