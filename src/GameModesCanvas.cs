using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level list. Each level shows as locked, open or completed; an open level starts it, and a
/// locked one offers the unlock screen.
/// </summary>
public class GameModesCanvas : BaseCanvas
{
    public FadeControl darkPanelFade;
    public GameObject levelButtonPrefab;
    public GameObject contentPanel;
    public Sprite lockedSprite;
    public Sprite openSprite;
    public Sprite completedSprite;

    private List<Button> levelButtons;

    private void Start()
    {
        HideNow();
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        darkPanelFade.FadeIn(0.5f);
        base.Show();
        PrepareLevels();
    }

    public void PrepareLevels()
    {
        LevelManager levelManager = GameManager.Current.levelManager;
        if (levelButtons == null)
        {
            levelButtons = new List<Button>();
            for (int level = 1; level <= levelManager.levelCount; level++)
            {
                int levelID = level;
                GameObject item = Instantiate<GameObject>(levelButtonPrefab);
                item.name = "Level" + level;
                item.transform.SetParent(contentPanel.transform);
                // Five columns, 110 apart, rows going down.
                item.GetComponent<RectTransform>().anchoredPosition = new Vector2(-220 + ((level - 1) % 5) * 110, ((level - 1) / 5) * -110);
                item.transform.Find("Text").GetComponent<Text>().text = level.ToString();
                Button button = item.GetComponent<Button>();
                button.onClick.AddListener(() => { Level_Click(levelID); });
                levelButtons.Add(button);
            }
        }

        for (int i = 0; i < levelButtons.Count; i++)
        {
            int level = i + 1;
            if (levelManager.GetLevelCompleteStatus(level))
                levelButtons[i].image.sprite = completedSprite;
            else if (levelManager.GetLevelLockStatus(level))
                levelButtons[i].image.sprite = openSprite;
            else
                levelButtons[i].image.sprite = lockedSprite;
        }
    }

    public void Level_Click(int level)
    {
        GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
        LevelManager levelManager = GameManager.Current.levelManager;
        // The stored "LevelLock" flag is true once a level is open.
        if (!levelManager.GetLevelLockStatus(level))
        {
            levelManager.levelToUnlockID = level;
            GameManager.Current.canvasManager.ShowCanvas("UnlockLevelCanvas");
            return;
        }

        darkPanelFade.FadeOut(0.5f);
        Hide();
        GameManager.Current.canvasManager.HomeCanvas.Hide();
        GameManager.Current.canvasManager.HomeCanvas.darkPanelFade.FadeOut(0.5f);
        // A cleared level is not taken for one just won, so the chosen level starts as it is.
        levelManager.ClearLevel();
        levelManager.currentLevelID = level;
        GameManager.Current.StartGame(0.5f);
    }

    public void Close_Click()
    {
        GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
        darkPanelFade.FadeOut(0.75f);
        Hide();
    }
}
