/*
 * Spawns gem prefabs and keeps the persistent gem tally. GemCount reads and writes the "GemCount"
 * key through the game manager's data manager, so GameManager.Current must be set.
 * SpawnGemWithProb aligns a new gem with a ground tile and shifts it along the tile's own z axis
 * before parenting it.
 */
using UnityEngine;

public class GemManager : MonoBehaviour {

	void Awake () {

    }

    public GameObject gemPrefab;

    public int GemCount
    {
        get { int gemCount = GameManager.Current.dataManager.GetInt("GemCount", 0); return gemCount; } 
        set { GameManager.Current.dataManager.SetInt("GemCount", value, false); }
    }

    public void SpawnGem(GameObject parent, Vector3 position)
    {
        GameObject gem = (GameObject)Instantiate(gemPrefab, position, Quaternion.identity);
        gem.transform.localScale = new Vector3(6, 7, 6);
        gem.transform.parent = parent.transform;
    }

    public bool SpawnGemWithProb(GameObject groundTile, float additionalZ, int propPercantage = 10)
    {
        bool spawned = false;
        // Integer Random.Range excludes its upper bound, so the roll is 1 to 100. The default of
        // 10 gives a 10% chance, 0 never spawns and 100 always does.
        if (Random.Range(1, 101) <= propPercantage)
        {
            spawned = true;
            GameObject gem = (GameObject)Instantiate(gemPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            gem.transform.localScale = new Vector3(4, 5, 4);
            gem.transform.position = groundTile.transform.position;
            gem.transform.rotation = groundTile.transform.rotation;
            gem.transform.Translate(new Vector3(0,0,additionalZ), Space.Self);
            gem.transform.parent = groundTile.transform;
        }
        
        return spawned;
    }

    public void Gem_Collected()
    {
        GemCount = GemCount + 1;
        GameManager.Current.soundManager.Play_Sound("itemCollected",.25f);
    }

}
