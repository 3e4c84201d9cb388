using System.Collections;
using UnityEngine;

/// <summary>
/// The start of the scene: the managers hang off it, and every script reaches it as Current.
/// Runs the rounds: start, game over, revive, replay, cancel and pause.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Current;

    public DataManager dataManager;
    public StatsManager statsManager;
    public LevelManager levelManager;
    public GemManager gemManager;
    public SoundManager soundManager;
    public CanvasManager canvasManager;
    public AdmobManager admobManager;
    public IAPManager iapManager;
    public CostumeManager costumeManager;
    public BlockTypeManager blockTypeManager;
    public RateManager rateManager;
    public TowerManager towerManager;
    public WallManager wallManager;
    public Material wallMaterial;
    public ProjectileTrajectoryController ptController;
    public Camera mainCamera;

    [HideInInspector]
    public PlayerManager activePlayerManager;
    [HideInInspector]
    public bool play;
    [HideInInspector]
    public float Score;

    // The camera sits this far above the docked ball; the first dock leaves it where it starts.
    private const float cameraAboveBall = 0.5f;
    private const float ballDropHeight = 2f;
    private Vector3 cameraStartPosition;
    private bool isRevived;

    public bool IsVibrate
    {
        get { return dataManager.GetBool("isVibrate", true); }
        set { dataManager.SetBool("isVibrate", value); }
    }

    public int GameStartCount
    {
        get { return dataManager.GetInt("gameStartCount", 0); }
        set { dataManager.SetInt("gameStartCount", value); }
    }

    void Awake()
    {
        Current = this;
        cameraStartPosition = mainCamera.transform.position;
        GameStartCount++;
        // Tried before the home screen decides on its More Games popup.
        rateManager.TryOpeningRatePopup();
    }

    void FixedUpdate()
    {
        // In a level, passing the active section's end line finishes it.
        Level level = levelManager.activeLevel;
        if (play && activePlayerManager != null && level != null && level.activeSection != null
            && activePlayerManager.transform.position.y > level.activeSection.EndPositionYRelativeToWorld)
        {
            level.SectionFinished();
        }
    }

    void LateUpdate()
    {
        // The camera climbs with a docked ball and never follows a falling one.
        if (play && activePlayerManager != null
            && (activePlayerManager.playerStatus == PlayerStatus.Docking || activePlayerManager.playerStatus == PlayerStatus.Aiming))
        {
            Vector3 position = mainCamera.transform.position;
            float targetY = activePlayerManager.transform.position.y + cameraAboveBall;
            if (targetY > position.y)
            {
                position.y = Mathf.Lerp(position.y, targetY, Time.deltaTime * 3);
                mainCamera.transform.position = position;
            }
        }
    }

    public void StartGame(float delay)
    {
        play = false;
        StartCoroutine(StartGameWithDelay(delay));
    }

    private IEnumerator StartGameWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        // A level whose sections are all finished was won: the next round plays the next level.
        Level lastLevel = levelManager.activeLevel;
        if (levelManager.currentLevelID > 0 && levelManager.currentLevelID < levelManager.levelCount
            && lastLevel != null && lastLevel.ID == levelManager.currentLevelID && lastLevel.sectionList.Count == 0)
        {
            levelManager.currentLevelID++;
        }

        RemovePlayer();
        Score = 0;
        isRevived = false;
        mainCamera.transform.position = cameraStartPosition;
        levelManager.OpenLevel(levelManager.currentLevelID);
        wallManager.ResetWall(Vector3.zero);
        blockTypeManager.PrepareMat(wallMaterial);

        // The old hoops go at the end of this frame; the ball is dropped once only the new ones stand.
        yield return null;
        Transform firstHoop = GameObject.Find("Hoops").transform.Find("hoop0");
        SpawnPlayer(firstHoop != null ? firstHoop.position : Vector3.zero);
        play = true;
        canvasManager.InGameCanvas.Show();
    }

    public void GameOver(bool isDead)
    {
        if (!play) return;
        play = false;
        if (isDead)
        {
            activePlayerManager.KillPlayer();
        }
        canvasManager.InGameCanvas.Hide();
        StartCoroutine(ShowGameOver(!isRevived));
    }

    private IEnumerator ShowGameOver(bool isFirstTour)
    {
        yield return new WaitForSeconds(1f);
        canvasManager.GameOverCanvas.Show(isFirstTour);
    }

    /// <summary>
    /// The rewarded ad's extra life: a fresh ball drops into the hoop the dead one was thrown at.
    /// </summary>
    public void Revive()
    {
        canvasManager.GameOverCanvas.Hide();
        RemovePlayer();
        isRevived = true;
        Transform targetHoop = GameObject.Find("Hoops").transform.Find("hoop" + levelManager.lastHoopIndex);
        SpawnPlayer(targetHoop.position);
        play = true;
        canvasManager.InGameCanvas.Show();
    }

    public void Replay()
    {
        StartGame(0);
    }

    public void GameCancel()
    {
        play = false;
        RemovePlayer();
        levelManager.ClearLevel();
        mainCamera.transform.position = cameraStartPosition;
        canvasManager.InGameCanvas.Hide();
        canvasManager.ShowCanvasWhenReady("HomeCanvas", 0.2f);
    }

    public void PauseToggle()
    {
        Time.timeScale = Time.timeScale == 0 ? 1 : 0;
    }

    private void SpawnPlayer(Vector3 hoopPosition)
    {
        GameObject player = costumeManager.CreatePlayer(hoopPosition + new Vector3(0, ballDropHeight, 0), Quaternion.identity);
        activePlayerManager = player.GetComponent<PlayerManager>();
    }

    private void RemovePlayer()
    {
        if (activePlayerManager != null)
        {
            Destroy(activePlayerManager.gameObject);
        }
        activePlayerManager = null;
    }
}
