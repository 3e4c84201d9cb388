/*
 * Spawns the player from a prefab, dresses it according to the costume ID stored through
 * DataManager, and records which costume IDs have been bought. Dressing has two layers: every
 * accessory object on the player's Costume component is switched off, then the shared body and eye
 * materials get a texture and the chosen costume's accessories are switched back on. ShockPlayer
 * reuses the same stripping step and gives both materials the electroshock texture.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class CostumeManager : MonoBehaviour
{
    public GameObject playerPrefab;

    /// <summary>
    /// Assigning mainTexture changes the material object itself, so every renderer that uses it
    /// shows the change, not only the newest player.
    /// </summary>
    public Material charMat;
    public Material eyesMat;
    public Texture basketballTex;
    public Texture footballTex;
    public Texture smileyTex;
    public Texture ninjaTurtleTex;
    public Texture golfballTex;
    public Texture ball8Tex;
    public Texture militaryTex;
    public Texture rainbowTex;
    public Texture ninjaTex;
    public Texture discoballTex;
    public Texture beachballTex;
    public Texture earthTex;
    public Texture cowTex;
    public Texture ladybugTex;
    public Texture pandaTex;
    public Texture birdTex;
    public Texture giraffeTex;
    public Texture pigTex;
    public Texture duckTex;
    public Texture sealionTex;
    public Texture eyesOpenTex;
    public Texture electroshockTex;

    public CostumeType PlayerCostumeType
    {
        get
        {
            // With no stored value the costume ID reads as 1.
            return (CostumeType)GameManager.Current.dataManager.GetInt("playerCostume", 1);
        }
        set
        {
            GameManager.Current.dataManager.SetInt("playerCostume", (int)value);
        }
    }

    public void BuyCostume(int charID)
    {
        // Stored as a string flag under keys such as charCostumeStatus7, and not written to disk
        // until PlayerPrefs is saved.
        GameManager.Current.dataManager.SetBool("charCostumeStatus" + charID, true);
    }

    public bool IsCostumeAvailable(int charID)
    {
        //Hec bir ayari yapilmamis oyuncu icin 1. slot default kabul ediliyor ve ilk acilista satin alinmis oluyor.
        if (charID == 1)
        {
            return true;
        }

        // Any ID never bought reads false, the GetBool default.
        return GameManager.Current.dataManager.GetBool("charCostumeStatus" + charID);
    }

    public int GetCostumePrice(int charID)
    {
        // Both branches return 500, so every ID costs 500.
        if (charID <= 12) return 500;

        return 500; //kostum fiyatlari.
    }

    public GameObject CreatePlayer(Vector3 spawnPosition, Quaternion rotation)
    {
        var playerGo = AddPlayer(spawnPosition, rotation);

        // The prefab must carry a Costume component; otherwise this is null and DressPlayer fails
        // on its first accessory.
        var costume = playerGo.GetComponent<Costume>();

        DressPlayer(costume);

        return playerGo;
    }

    public void ShockPlayer(PlayerManager playerManager)
    {
        // Within this class only DressPlayer sets the eyes back to the open texture, so the
        // shocked look stays until a player is created and dressed again.
        var costume = playerManager.gameObject.GetComponent<Costume>();

        GetNaked(costume);

        charMat.mainTexture = electroshockTex;
        eyesMat.mainTexture = electroshockTex;

        GameManager.Current.soundManager.Play_Sound("electroShock", 0.2f);
    }

    private void DressPlayer(Costume costume)
    {
        // Stripping first means a change from one animal costume to another never leaves the old
        // parts active. The eye texture is reset before the switch, so only the ElectroShock case
        // can override it.
        GetNaked(costume);

        eyesMat.mainTexture = eyesOpenTex;

        switch (PlayerCostumeType)
        {
            // The first twelve cases only swap the body texture and turn on no accessory objects.
            case CostumeType.Basketball:
                {
                    charMat.mainTexture = basketballTex;
                    break;
                }
            case CostumeType.Football:
                {
                    charMat.mainTexture = footballTex;
                    break;
                }
            case CostumeType.Smiley:
                {
                    charMat.mainTexture = smileyTex;
                    break;
                }
            case CostumeType.NinjaTurtle:
                {
                    charMat.mainTexture = ninjaTurtleTex;
                    break;
                }
            case CostumeType.Golfball:
                {
                    charMat.mainTexture = golfballTex;
                    break;
                }
            case CostumeType.Ball8:
                {
                    charMat.mainTexture = ball8Tex;
                    break;
                }
            case CostumeType.Military:
                {
                    charMat.mainTexture = militaryTex;
                    break;
                }
            case CostumeType.Rainbow:
                {
                    charMat.mainTexture = rainbowTex;
                    break;
                }
            case CostumeType.Ninja:
                {
                    charMat.mainTexture = ninjaTex;
                    break;
                }
            case CostumeType.Discoball:
                {
                    charMat.mainTexture = discoballTex;
                    break;
                }
            case CostumeType.Beachball:
                {
                    charMat.mainTexture = beachballTex;
                    break;
                }
            case CostumeType.Earth:
                {
                    charMat.mainTexture = earthTex;
                    break;
                }
            // Animal costumes pair their texture with the matching accessory objects on the
            // Costume component.
            case CostumeType.Cow:
                {
                    charMat.mainTexture = cowTex;
                    costume.cowBurun.SetActive(true);
                    costume.cowEars.SetActive(true);
                    costume.cowHorn.SetActive(true);
                    break;
                }
            case CostumeType.Ladybug:
                {
                    charMat.mainTexture = ladybugTex;
                    costume.ladybugHorn.SetActive(true);
                    break;
                }
            case CostumeType.Panda:
                {
                    charMat.mainTexture = pandaTex;
                    costume.pandaBurun.SetActive(true);
                    costume.pandaEar.SetActive(true);
                    break;
                }
            case CostumeType.Bird:
                {
                    charMat.mainTexture = birdTex;
                    costume.birdHair.SetActive(true);
                    costume.birdMouth.SetActive(true);
                    break;
                }
            case CostumeType.Giraffe:
                {
                    charMat.mainTexture = giraffeTex;
                    costume.giraffeBurun.SetActive(true);
                    costume.giraffeEar.SetActive(true);
                    costume.giraffeHorn.SetActive(true);
                    break;
                }
            case CostumeType.Pig:
                {
                    charMat.mainTexture = pigTex;
                    costume.pigBurun.SetActive(true);
                    costume.pigEars.SetActive(true);
                    break;
                }
            case CostumeType.Duck:
                {
                    charMat.mainTexture = duckTex;
                    costume.duckMouth.SetActive(true);
                    break;
                }
            case CostumeType.Sealion:
                {
                    charMat.mainTexture = sealionTex;
                    costume.sealionMouth.SetActive(true);
                    break;
                }
            case CostumeType.ElectroShock:
                {
                    charMat.mainTexture = electroshockTex;
                    eyesMat.mainTexture = electroshockTex;
                    break;
                }
            // An unknown costume type leaves charMat with whatever texture it last had, with the
            // accessories off and the eyes open.
            default:
                {
                    break;
                }
        }
    }

    private void GetNaked(Costume costume)
    {
        // Covers all fifteen accessory fields of Costume; an accessory added there needs a line
        // here, or it stays visible across costume changes.
        costume.birdHair.SetActive(false);
        costume.birdMouth.SetActive(false);
        costume.cowBurun.SetActive(false);
        costume.cowEars.SetActive(false);
        costume.cowHorn.SetActive(false);
        costume.duckMouth.SetActive(false);
        costume.giraffeBurun.SetActive(false);
        costume.giraffeEar.SetActive(false);
        costume.giraffeHorn.SetActive(false);
        costume.ladybugHorn.SetActive(false);
        costume.pandaBurun.SetActive(false);
        costume.pandaEar.SetActive(false);
        costume.pigBurun.SetActive(false);
        costume.pigEars.SetActive(false);
        costume.sealionMouth.SetActive(false);
    }

    private GameObject AddPlayer(Vector3 spawnPosition, Quaternion rotation)
    {
        // Object.Instantiate returns Object, hence the cast to GameObject.
        var go = (GameObject)Object.Instantiate(playerPrefab, spawnPosition, rotation);
        return go;
    }
}
