/*
 * Builds two columns of bricks at x -10.4 and 10.4 and recycles them as the camera rises, so the
 * wall appears endless. Each side's list is kept in ascending height. WallUpdate, polled every 0.1
 * s during play, moves the lowest brick on each side to the top once the camera passes the top
 * edge of the center brick. ResetWall lays the existing bricks out again around a new point
 * without spawning any.
 */
using UnityEngine;
using System.Collections.Generic;


public class WallManager : MonoBehaviour
{
    public GameObject brickPrefab;
    private float brickHeight = 2.5f;
    private float brickXMargin = 10.4f;
    private int brickCountPerSide = 17;
    /// <summary>
    /// (17 - 1) / 2 = 8, so indices 0..7 lie below the center brick and 9..16 above it.
    /// </summary>
    private int centerBrickIndex;
    private List<GameObject> brickListLeftAsc;
    private List<GameObject> brickListRightAsc;

    private GameObject theGreatWall;

    void Start()
    {
        // Must be found before CreateWall, because SpawnBrick parents every brick under it.
        theGreatWall = GameObject.Find("TheGreatWall");
        centerBrickIndex = (brickCountPerSide - 1) / 2;
        CreateWall(Vector3.zero);
        InvokeRepeating("WallUpdate", 0, 0.1f);
    }

    void WallUpdate()
    {
        if (GameManager.Current.play && GameManager.Current.activePlayerManager != null)
        {
            
            // After CreateWall(zero), the center sits at y 0, so the camera triggers above 1.25.
            // The bottom brick at -20 then moves up 42.5 to 22.5, one step above the old top at
            // 20. The list stays ascending and the next center is at 2.5. Only one brick moves per
            // tick, so a fast camera is caught up over several ticks.
            if (GameManager.Current.mainCamera.transform.position.y > (brickListLeftAsc[centerBrickIndex].transform.position.y + brickHeight / 2))
            {
                GameObject brick = brickListLeftAsc[0];
                brickListLeftAsc.Remove(brick);
                brick.transform.position = brick.transform.position + new Vector3(0, brickCountPerSide * brickHeight, 0);
                brickListLeftAsc.Add(brick);
                brick = brickListRightAsc[0];
                brickListRightAsc.Remove(brick);
                brick.transform.position = brick.transform.position + new Vector3(0, brickCountPerSide * brickHeight, 0);
                brickListRightAsc.Add(brick);
            }
        }
    }

    public void CreateWall(Vector3 relativePoint)
    {
        // Height of the lowest brick, with the center brick at relativePoint.y.
        float y = relativePoint.y - centerBrickIndex * brickHeight;
        brickListLeftAsc = new List<GameObject>();
        brickListRightAsc = new List<GameObject>();
        for (int brickIndex = 0; brickIndex < brickCountPerSide; brickIndex ++)
        {
            brickListLeftAsc.Add(SpawnBrick(new Vector3(-brickXMargin, y + brickIndex * brickHeight, 0)));
            brickListRightAsc.Add(SpawnBrick(new Vector3(brickXMargin, y + brickIndex * brickHeight, 0)));
        }
    }

    /// <summary>
    /// Restores the CreateWall layout around relativePoint. A list with any bricks must hold at
    /// least brickCountPerSide of them, or the indexing throws.
    /// </summary>
    public void ResetWall(Vector3 relativePoint)
    {
        float y = relativePoint.y - centerBrickIndex * brickHeight;
        if (brickListLeftAsc != null && brickListLeftAsc.Count > 0)
        {
            for (int brickIndex = 0; brickIndex < brickCountPerSide; brickIndex++)
            {
                brickListLeftAsc[brickIndex].transform.position = new Vector3(-brickXMargin, y + brickIndex * brickHeight, 0);
            }
        }
        if (brickListRightAsc != null && brickListRightAsc.Count > 0)
        {
            for (int brickIndex = 0; brickIndex < brickCountPerSide; brickIndex++)
            {
                brickListRightAsc[brickIndex].transform.position = new Vector3(brickXMargin, y + brickIndex * brickHeight, 0);
            }
        }
    }

    public GameObject SpawnBrick(Vector3 pos)
    {
        Quaternion rot = Quaternion.identity;
        // The integer Random.Range excludes its upper bound, so this picks 0..3. 0 keeps the
        // identity rotation, and 1 to 3 turn the brick by 90, 180 or 270 degrees about z.
        switch (Random.Range(0, 4))
        {
            case 1:
                rot = Quaternion.Euler(0, 0, 90);
                break;
            case 2:
                rot = Quaternion.Euler(0, 0, 180);
                break;
            case 3:
                rot = Quaternion.Euler(0, 0, 270);
                break;
        }
        GameObject brick = (GameObject)Instantiate(brickPrefab, pos, rot);
        brick.transform.parent = theGreatWall.transform;
        return brick;
    }
}
