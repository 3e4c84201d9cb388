using System;
using System.Collections.Generic;

/// <summary>
/// The games service's answer: the More Games list.
/// </summary>
[Serializable]
public class DataPack
{
    public List<NorneliaGameData> List;
}
