/*
 * Shows the aim preview as a fixed row of dot objects placed along a ballistic arc. Start creates
 * the dots under a scene object named "ProjectileContainer" and hides them. DrawPath moves each
 * dot and turns the container on or off, and Update hides it whenever the game is not playing or
 * the player is not Aiming.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProjectileTrajectoryController : MonoBehaviour
{
    public GameObject projectilePointPrefab;
    private int projectilePointCount = 8; // Pik noktası 
    private float timeInterval = 0.05f; // İki pik noktası arası süreç
    /// <summary>
    /// Used only by the preview formula. It is separate from the physics engine's gravity.
    /// </summary>
    private float gravity = 75f;  // Yerçekimi
    private float scale = 0.15f; // Pik noktasının büyüküğü

    private List<GameObject> projectilePointsList; // Tüm pik noktaları
    private GameObject projectileContainer; // Pik noktalarını barındıran obje

    void Start()
    {
        projectileContainer = GameObject.Find("ProjectileContainer");
        this.projectilePointsList = new List<GameObject>();
        // Pik noktalar oluşturuluyor.
        for (int i = 0; i < projectilePointCount; i++)
        {
            GameObject projectilePoint = Instantiate(projectilePointPrefab);
            projectilePoint.transform.parent = projectileContainer.transform;
            projectilePoint.transform.localScale *= scale; // Boyut küçültülüyor
            projectilePointsList.Add(projectilePoint); // Listeye ekleniyor.
        }
        HidePath();
    }

    void Update()
    {
        // Pik noktaları sadece aiming yapıldığı sürece gözükecek.v
        if (!GameManager.Current.play || GameManager.Current.activePlayerManager == null || GameManager.Current.activePlayerManager.playerStatus != PlayerStatus.Aiming)
        {
            HidePath();
        }
    }

    public void HidePath()
    {
        projectileContainer.SetActive(false);
    }

    public void DrawPath(Vector3 startPos, Vector3 velocity)
    {
        // Example: velocity (10, 40) at t = 0.1 gives x = 1 and y = 4 − 75 × 0.01 / 2 = 3.625. The
        // 8 dots cover t = 0 to 0.35.
        if (velocity.y > 15)
        {
            float t = 0f;
            for (int i = 0; i < projectilePointCount; i++)
            {
                float x = velocity.x * t;
                float y = velocity.y * t - gravity * t * t / 2;
                // Every dot is drawn at z = 2, whatever the z of the start position.
                Vector3 pos = new Vector3(startPos.x + x, startPos.y + y, 2);
                projectilePointsList[i].transform.position = pos;
                t += timeInterval;
            }
            projectileContainer.SetActive(true);
        }
        else
        {
            HidePath();
        }
    }
}
