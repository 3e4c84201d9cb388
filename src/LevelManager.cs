/*
 * Builds levels out of hoops and section prefabs under the scene's "Hoops" object, and tracks
 * level unlock and completion in persistent data. OpenLevel clears the scene, creates a Level and
 * fills it: level 0 gets two fixed hoops, and numbered levels get hand-picked prefab indices from
 * four difficulty lists. Sections are stacked upward, with activeLevel.levelHeight tracking the
 * top. Hoop placement alternates sides using lastHoopY and isLastHoopAtRightSide. CompleteLevel
 * records a first completion, unlocks the next level and reports the new count to the levels
 * leaderboard.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public Level activeLevel;
    public int levelCount = 50;
    public int currentLevelID;
    public int levelToUnlockID;

    /// <summary>
    /// Prefab lists by rising difficulty; the indices used in OpenLevel must stay within each
    /// array's length.
    /// </summary>
    public GameObject[] Dif1SectionPrefabsList;
    public GameObject[] Dif2SectionPrefabsList;
    public GameObject[] Dif3SectionPrefabsList;
    public GameObject[] Dif4SectionPrefabsList;

    /// <summary>
    /// Parent of every spawned hoop and section, found by name in Start; ClearLevel destroys its
    /// children.
    /// </summary>
    GameObject hoopObjects;
    float minHoopHeightDif = 2f;
    /// <summary>
    /// Upper bound of the random vertical gap for auto-placed hoops, widening with score: below 5
    /// it is 5, below 10 it is 7.5, otherwise 10. The lower bound is minHoopHeightDif.
    /// </summary>
    float MaxHoopHeightDif
    {
        get
        {
            if (GameManager.Current.Score < 5)
            {
                return 5f;
            }
            else if (GameManager.Current.Score < 10)
            {
                return 7.5f;
            }
            else
            {
                return 10f;
            }
        }
    }

    /// <summary>
    /// Persisted count of distinct levels completed; CompleteLevel increments it through this
    /// setter.
    /// </summary>
    public int CompletedLevelCount
    {
        get
        {
            return GameManager.Current.dataManager.GetInt("CompletedLevelCount", 0);
        }
        set
        {
            GameManager.Current.dataManager.SetInt("CompletedLevelCount", value, false);
        }
    }

    /// <summary>
    /// Range of horizontal distance from the centre for auto-placed hoops; AddHoopToLevel applies
    /// the side's sign.
    /// </summary>
    float minSideX = 1.44f;
    float maxSideX = 7.64f;
    float lastHoopY;
    /// <summary>
    /// Starts true, so a first auto-placed hoop goes to the left.
    /// </summary>
    bool isLastHoopAtRightSide = true;
    /// <summary>
    /// Starts at -1, so the first hoop spawned is named hoop0 and is the one excluded from gems.
    /// </summary>
    [HideInInspector]
    public int lastHoopIndex = -1;

    public GameObject hoopPrefab;

    // Use this for initialization
    void Start()
    {
        activeLevel = null;
        hoopObjects = GameObject.Find("Hoops");
        // Level 1 is unlocked on start so it is playable from the first run; UnlockLevel skips the
        // write if it is already set.
        UnlockLevel(1);
    }

    /// <summary>
    /// Chooses the prefab list for level-0 sections by current score: below 2 the easiest list, 2
    /// to 12 the second, 13 and up the third. The fourth list is used only by OpenLevel's numbered
    /// levels.
    /// </summary>
    public GameObject[] CurrentSectionListByScore
    {
        get
        {
            if (GameManager.Current.Score < 2)
            {
                return Dif1SectionPrefabsList;
            }
            else if (GameManager.Current.Score < 13)
            {
                return Dif2SectionPrefabsList;
            }
            else
            {
                return Dif3SectionPrefabsList;
            }
        }
    }

    public void OpenLevel(int level)
    {
        // ClearLevel resets the hoop placement state, and the new Level starts its stack at height
        // 0.
        ClearLevel();
        currentLevelID = level;
        activeLevel = new Level(currentLevelID);
        // Numbers without a case, such as those above 50, create an empty Level with no sections
        // or hoops.
        switch (level)
        {
            // Level 0 starts with two fixed hoops, left then right. The two side flips leave
            // isLastHoopAtRightSide true again for the next auto-placed hoop.
            case 0:
                AddHoopToLevel(new Vector3(-2.5f, -1, 0));

                AddHoopToLevel(new Vector3(2.5f, 1, 0));
                break;
            #region Level 1-10
            case 1:
                // Arguments after the flag are prefab indices, one section each, in order. True
                // marks the final call, so its last section gets the level's end line. Example:
                // level 3 adds Dif1 sections 2, 4 and 2, giving a levelScore of 3.
                AddSectionsToLevel(Dif1SectionPrefabsList, true, 1);
                break;
            case 2:
                AddSectionsToLevel(Dif1SectionPrefabsList, true, 1, 0, 1);
                break;
            case 3:
                AddSectionsToLevel(Dif1SectionPrefabsList, true, 2, 4, 2);
                break;
            case 4:
                // Mixed levels spread their sections over several calls, and only the final call
                // passes true, so only the very last section is treated as last. Here the three
                // calls give a levelScore of 3.
                AddSectionsToLevel(Dif1SectionPrefabsList, false, 3);
                AddSectionsToLevel(Dif2SectionPrefabsList, false, 1);
                AddSectionsToLevel(Dif1SectionPrefabsList, true, 3);
                break;
            case 5:
                AddSectionsToLevel(Dif2SectionPrefabsList, true, 2, 6, 4);
                break;
            case 6:
                AddSectionsToLevel(Dif2SectionPrefabsList, true, 0, 3, 5);
                break;
            case 7:
                AddSectionsToLevel(Dif2SectionPrefabsList, true, 7, 10, 13);
                break;
            case 8:
                AddSectionsToLevel(Dif2SectionPrefabsList, true, 9, 1, 8);
                break;
            case 9:
                AddSectionsToLevel(Dif2SectionPrefabsList, true, 11, 7, 12);
                break;
            case 10:
                AddSectionsToLevel(Dif3SectionPrefabsList, false, 0, 4);
                AddSectionsToLevel(Dif2SectionPrefabsList, true, 5);
                break;
            #endregion
            #region Level 11-20
            case 11:
                AddSectionsToLevel(Dif3SectionPrefabsList, false, 1, 2);
                AddSectionsToLevel(Dif2SectionPrefabsList, true, 12);
                break;
            case 12:
                AddSectionsToLevel(Dif3SectionPrefabsList, false, 9, 8);
                AddSectionsToLevel(Dif2SectionPrefabsList, true, 2);
                break;
            case 13:
                AddSectionsToLevel(Dif3SectionPrefabsList, true, 7, 6, 7);
                break;
            case 14:
                AddSectionsToLevel(Dif3SectionPrefabsList, true, 16, 15, 1);
                break;
            case 15:
                AddSectionsToLevel(Dif3SectionPrefabsList, true, 14, 3, 13);
                break;
            case 16:
                AddSectionsToLevel(Dif3SectionPrefabsList, true, 5, 20, 5);
                break;
            case 17:
                AddSectionsToLevel(Dif3SectionPrefabsList, true, 10, 11, 12);
                break;
            case 18:
                AddSectionsToLevel(Dif3SectionPrefabsList, true, 17, 19, 8);
                break;
            case 19:
                AddSectionsToLevel(Dif3SectionPrefabsList, true, 4, 18, 21);
                break;
            case 20:
                AddSectionsToLevel(Dif3SectionPrefabsList, true, 11, 2, 11);
                break;
            #endregion
            #region Level 21-25
            case 21:
                AddSectionsToLevel(Dif3SectionPrefabsList, true, 0, 3, 6);
                break;
            case 22:
                AddSectionsToLevel(Dif3SectionPrefabsList, true, 9, 10, 12);
                break;
            case 23:
                AddSectionsToLevel(Dif3SectionPrefabsList, true, 13, 14, 15);
                break;
            case 24:
                AddSectionsToLevel(Dif3SectionPrefabsList, true, 16, 17, 18);
                break;
            case 25:
               AddSectionsToLevel(Dif3SectionPrefabsList, true, 19, 20, 21);
                break;
            #endregion
            #region Level 26-30
            case 26:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 1, 2);
                break;
            case 27:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 8, 9);
                break;
            case 28:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 7, 6);
                break;
            case 29:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 16, 15);
                break;
            case 30:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 14, 4);
                break;
            #endregion
            #region Level 31-40
            case 31:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 20, 5);
                break;
            case 32:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 12, 11);
                break;
            case 33:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 17, 8);
                break;
            case 34:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 1, 4, 1);
                break;
            case 35:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 11, 2, 11);
                break;
            case 36:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 6, 16, 6);
                break;
            case 37:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 9, 12, 9);
                break;
            case 38:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 14, 15, 14);
                break;
            case 39:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 17, 16, 17);
                break;
            case 40:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 20, 1, 20);
                break;
            #endregion
            #region Level 41-50
            case 41:
                // Levels 41 to 50 repeat one prefab four times; each call instantiates a new copy,
                // so repeating an index is fine.
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 11, 11, 11, 11);
                break;
            case 42:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 7, 7, 7, 7);
                break;
            case 43:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 14, 14, 14, 14);
                break;
            case 44:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 16, 16, 16, 16);
                break;
            case 45:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 17, 17, 17, 17);
                break;
            case 46:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 6, 6, 6, 6);
                break;
            case 47:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 12, 12, 12, 12);
                break;
            case 48:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 5, 5, 5, 5);
                break;
            case 49:
               AddSectionsToLevel(Dif4SectionPrefabsList, true, 20, 20, 20, 20);
                break;
            case 50:
                AddSectionsToLevel(Dif4SectionPrefabsList, true, 1, 1, 1, 1);
                break;
                #endregion
        }
    }

    /// <summary>
    /// Destroys every child of the Hoops object, which holds both hoops and sections. Unity defers
    /// the actual destruction to the end of the frame, so the children still exist until then.
    /// Placement state is reset so the next hoop is measured from height 0.
    /// </summary>
    public void ClearLevel()
    {
        foreach (Transform child in hoopObjects.transform)
        {
            Destroy(child.gameObject);
        }
        isLastHoopAtRightSide = true;
        lastHoopY = 0;
        activeLevel = null;
        lastHoopIndex = -1;
    }

    #region Add
    public void AddHoopToLevel(Vector3 position)
    {
        // Vector3.zero means auto-placement, so a hoop cannot be put at the exact origin on
        // purpose. The hoop goes on the side opposite the last one, 1.44 to 7.64 units from the
        // centre, and 2 to MaxHoopHeightDif above the last hoop. Example: a last hoop on the right
        // at y 4 with score 3 gives x in -7.64..-1.44 and y in 6..9.
        if (position == Vector3.zero)
        {
             float mod = isLastHoopAtRightSide ? -1 : 1;
                position = new Vector3(mod * UnityEngine.Random.Range(minSideX, maxSideX), lastHoopY + UnityEngine.Random.Range(minHoopHeightDif, MaxHoopHeightDif), 0);

        }

        GameObject hoop = (GameObject)Instantiate(hoopPrefab, position, Quaternion.identity);
        lastHoopIndex++;
        hoop.name = "hoop" + lastHoopIndex;
        hoop.transform.parent = hoopObjects.transform;
        hoop.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        lastHoopY = position.y;
        // The side flips after every hoop, including hoops given an explicit position.
        isLastHoopAtRightSide = isLastHoopAtRightSide ? false : true;

        //Gem
        if (lastHoopIndex != 0 && UnityEngine.Random.Range(1, 101) <= 20)
        {
            // Integer Random.Range excludes its upper bound, so the roll is 1 to 100 and 20 of
            // those values spawn a gem: a 20% chance on every hoop except the first.
            GameManager.Current.gemManager.SpawnGem(hoop, hoop.transform.position);
        }
    }

    /// <summary>
    /// Adds one section per index, in order, and raises levelScore by the number of indices up
    /// front. activeLevel must already exist, as OpenLevel ensures. Only the last index of a call
    /// flagged isLastSections is passed on as the last section.
    /// </summary>
    public void AddSectionsToLevel(GameObject[] prefabList, bool isLastSections, params int[] sectionPrefabIndexs)
    {
        activeLevel.levelScore += sectionPrefabIndexs.Length;

        for (int i = 0; i < sectionPrefabIndexs.Length; i++)
        {
            AddSectionToLevel(prefabList, sectionPrefabIndexs[i], (isLastSections && i == sectionPrefabIndexs.Length - 1) ? true : false);
        }
    }

    /// <summary>
    /// Also called by Level.SectionFinished for level 0, with isLast left false.
    /// </summary>
    public void AddSectionToLevel(GameObject[] prefabList, int sectionIndex, bool isLast = false)
    {
        GameObject newSectionObj = (GameObject)Instantiate(prefabList[sectionIndex], Vector3.zero, Quaternion.identity);
        newSectionObj.transform.parent = hoopObjects.transform;
        Section section = newSectionObj.GetComponent<Section>();
        // Init runs before sectionHeight is read for the positioning below.
        section.Init();
        // The section's centre is placed half its height above the current top of the stack.
        // Example: levelHeight 0 and height 10 give y 5 and a new top of 10; a next section of
        // height 8 goes to y 14, and the top becomes 18.
        newSectionObj.transform.position = new Vector3(0, activeLevel.levelHeight + (section.sectionHeight / 2), 0);
        // The second flag is true only for the final section of a numbered level, never in level
        // 0.
        section.DrawEndLine(true, (currentLevelID > 0 && isLast) ? true : false);

        //Gem
        if (activeLevel.ID == 0 || !isLast)
        {
            // Gems go at each section's top edge: on every section in level 0, and on every
            // section but the last in numbered levels.
            GameManager.Current.gemManager.SpawnGem(newSectionObj, new Vector3(0, activeLevel.levelHeight + section.sectionHeight, 0));
        }

        activeLevel.levelHeight = activeLevel.levelHeight + section.sectionHeight;
        // The first section added becomes the active one; later ones queue behind it in
        // sectionList.
        if (activeLevel.sectionList.Count == 0)
        {
            activeLevel.activeSection = section;
        }
        activeLevel.sectionList.Add(section);
    }
    #endregion

    #region Status
    /// <summary>
    /// A stored true means the level has been unlocked, since UnlockLevel writes true; missing keys
    /// read as false.
    /// </summary>
    public bool GetLevelLockStatus(int level)
    {
        return GameManager.Current.dataManager.GetBool("LevelLock" + level, false);
    }

    public bool GetLevelCompleteStatus(int level)
    {
        return GameManager.Current.dataManager.GetBool("LevelCompleted" + level, false);
    }

    public void UnlockLevel(int level)
    {
        if (!GetLevelLockStatus(level))
        {
            GameManager.Current.dataManager.SetBool("LevelLock" + level, true, false);
        }
    }

    /// <summary>
    /// The body runs only on a level's first completion, so replays neither unlock again nor raise
    /// the count. The count is incremented before reporting, so the leaderboard receives the new
    /// total.
    /// </summary>
    public void CompleteLevel(int level)
    {
        if (!GetLevelCompleteStatus(level))
        {
            UnlockLevel(level + 1);
            GameManager.Current.dataManager.SetBool("LevelCompleted" + level, true, false);
           
            CompletedLevelCount++;
            GameManager.Current.statsManager.ReportScore(CompletedLevelCount, LeaderBoardType.Levels);
            GameManager.Current.soundManager.Play_Sound("highScore",0.25f);

        }
    }

    #endregion


}
