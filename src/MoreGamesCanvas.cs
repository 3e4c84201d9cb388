/*
 * Lists other games from the data manager's server cache as a two-column grid of buttons, each
 * opening that game's market URL. Show fades in the dark panel and builds the list. Later Shows
 * reuse it, because PrepareGamesList returns early once gamesList has entries. Start must run
 * first, since it creates gamesList. Icons load through one coroutine per entry, started on this
 * canvas.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoreGamesCanvas : BaseCanvas
{
    public FadeControl darkPanelFade;
    
    public GameObject gameItemPrefab;
    public GameObject contentPanel;
    public Scrollbar scrollBar;
    
    List<NorneliaGame> gamesList;

	private void Start()
	{
        gamesList = new List<NorneliaGame>();
        HideNow();
	}
    
	public override void Show()
	{
		gameObject.SetActive(true);
        darkPanelFade.FadeIn(0.5f);
		base.Show();
        PrepareGamesList();
	}

    public void PrepareGamesList()
    {
        if (gamesList.Count > 0)
            return;
        foreach (NorneliaGameData serverData in GameManager.Current.dataManager.ServerDataCache)
        {
            // Skips the running app's own entry and entries without a market URL.
            if (serverData.ID.Equals(Application.bundleIdentifier) || string.IsNullOrEmpty(serverData.MarketUrl))
                continue;
            GameObject boxItem = Instantiate<GameObject>(gameItemPrefab);
            boxItem.transform.parent = contentPanel.transform;
            NorneliaGame newGame = boxItem.GetComponent<NorneliaGame>();
            newGame.Data = serverData;
            // The index counts only kept entries, so skipped ones leave no gap in the grid.
            newGame.Data.Index = gamesList.Count;
            // Even index goes to column x -80, odd to x 80, and the row is index / 2 times -175.
            // Index 3 gives (80, -175).
            boxItem.GetComponent<RectTransform>().anchoredPosition = new Vector3(newGame.Data.Index % 2 == 0 ? -80 : 80, (serverData.Index / 2) * -175, 0);
            // Setting transform.parent keeps the world transform, so the local scale is set back
            // to 1 here.
            boxItem.transform.localScale = new Vector3(1, 1, 1);
            newGame.NameText.text = newGame.Data.Name;
            DownloadGameImage(newGame);
            // newGame is declared inside the loop, so each button's lambda holds its own entry.
            boxItem.GetComponent<Button>().onClick.AddListener(() => { Game_Click(newGame); } );
            gamesList.Add(newGame);
        }
        RectTransform crdt = contentPanel.GetComponent<RectTransform>();
        // Height is the number of rows times 175, clamped to 420..10000. Five games give 3 rows,
        // so 525. Three games give 350, which is raised to 420.
        crdt.sizeDelta = new Vector2(392, Mathf.Clamp(((gamesList.Count + 1) / 2) * 175, 420, 10000));
        crdt.anchoredPosition = new Vector3(crdt.anchoredPosition.x, -10000, 0);
    }
    
    public void DownloadGameImage(NorneliaGame game)
    {
        StartCoroutine(downloadGameImageCoroutine(game));
    }

    /// <summary>
    /// Waits for the download, copies the image into a texture of the same size and wraps it in a
    /// sprite pivoted at the bottom-left. The sprite is assigned only if this canvas is still
    /// active. Exceptions after the download are logged, so one bad image does not stop the others.
    /// </summary>
    private IEnumerator downloadGameImageCoroutine(NorneliaGame game)
    {
        WWW www = new WWW(game.Data.ImageUrl);
        yield return www;
        try
        {
            Texture2D texture = new Texture2D(www.texture.width, www.texture.height, TextureFormat.DXT1, false);
            www.LoadImageIntoTexture(texture);
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);

            if (gameObject.activeSelf && sprite != null)
                game.IconImage.sprite = sprite;

            // Releases the downloaded texture and the WWW, then asks Unity to unload unused
            // assets.
            DestroyImmediate(www.texture);
            texture = null;
            www.Dispose();
            www = null;
            Resources.UnloadUnusedAssets();
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
    
    public void Game_Click(NorneliaGame game)
    {
        GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
        Application.OpenURL(game.Data.MarketUrl);
    }

    public void Close_Click()
    {
        GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
        darkPanelFade.FadeOut(0.75f);
		Hide();
    }
}
