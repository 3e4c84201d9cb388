/*
 * Holds one level's stacked sections in play order and advances through them as each is finished.
 * SectionFinished scores a point and retires the front section. It then either moves to the next
 * section or ends the run as a win; for level 0 it also appends a random section chosen by the
 * current score.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level
{
    public int ID;
    public List<Section> sectionList;
    public Section activeSection;
    public float levelHeight;
    public int levelScore;

    Section sectionToDestroy;

    public Level(int ID)
    {
        this.ID = ID;
        this.levelHeight = 0.0f;
        this.sectionList = new List<Section>();
        this.activeSection = null;
        this.sectionToDestroy = null;
    }

    public void SectionFinished()
    {
        GameManager.Current.Score++;

        // The previously finished section is destroyed only now, one step late, so its FadeLine
        // coroutine started below has time to run.
        if (sectionToDestroy != null)
        {
            Object.Destroy(sectionToDestroy.gameObject);
        }
        sectionToDestroy = sectionList[0];
        sectionList.Remove(sectionToDestroy);
        sectionToDestroy.StartCoroutine(sectionToDestroy.FadeLine());
        // This emptiness check runs before the level-0 append below, so a level-0 list that
        // empties here still ends the game.
        if (sectionList.Count > 0)
        {
            activeSection = sectionList[0];
        }
        else
        {
            GameManager.Current.GameOver(false);
            GameManager.Current.activePlayerManager.WinLaunch();
            GameManager.Current.levelManager.CompleteLevel(ID);
        }

        // Level 0 gets a fresh random section after every finish, picked from the difficulty list
        // that matches the updated score.
        if (ID == 0)
        {
            GameManager.Current.levelManager.AddSectionToLevel(GameManager.Current.levelManager.CurrentSectionListByScore, Random.Range(0, GameManager.Current.levelManager.CurrentSectionListByScore.Length));
        }
    }


}
