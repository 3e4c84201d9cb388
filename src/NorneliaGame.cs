using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An item of the More Games list: its data, name and icon.
/// </summary>
public class NorneliaGame : MonoBehaviour
{
    public NorneliaGameData Data;
    public Text NameText;
    public Image IconImage;
}
