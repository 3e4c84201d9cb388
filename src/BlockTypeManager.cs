/*
 * Applies the player's chosen block skin to materials. The choice is stored as an int through
 * dataManager, and PrepareMat turns it into a shader, a texture and a tiling on the material it is
 * given.
 */
using UnityEngine;

public class BlockTypeManager : MonoBehaviour 
{
    public Texture ArabesqueTex;
    public Texture ArgyleTex;
    public Texture BlackRhreadTex;
    public Texture ClimpekTex;
    public Texture CutcubeTex;
    public Texture DiagonalTex;
    public Texture DimentionTex;
    public Texture ElastopastTex;
    public Texture FloralTex;
    public Texture WoolTex;

    /// <summary>
    /// Stored under "BlockType"; when unset it reads as the enum value 1.
    /// </summary>
    public BlockType CurrentBlockType
    {
        set
        {
            GameManager.Current.dataManager.SetInt("BlockType", (int)value, false);
        }
        get
        {
            return (BlockType)GameManager.Current.dataManager.GetInt("BlockType", 1);
        }
    }

    /// <summary>
    /// Changes the passed material in place, so every renderer that shares that material gets the
    /// skin.
    /// </summary>
    public void PrepareMat(Material currentMat)
    {
        // The Normal skin keeps the material's existing shader and texture.
        if(CurrentBlockType == BlockType.Normal) return;

        // Every other skin switches to one shader looked up by name, which Unity finds only when
        // the shader is included in the build.
        currentMat.shader = Shader.Find("LanvaRio/Unlit/CustomBa2+opaque");

        // Each case sets a texture and its tiling: Argyle's (2, 3) repeats the texture twice
        // across and three times up the surface. A type with no case gets the shader but keeps its
        // old texture.
        switch (CurrentBlockType)
        {
            case BlockType.Arabesque:
                currentMat.mainTexture = ArabesqueTex;
                currentMat.SetTextureScale("_MainTex", new Vector2(1, 1));
                break;
            case BlockType.Argyle:
                currentMat.mainTexture = ArgyleTex;
                currentMat.SetTextureScale("_MainTex", new Vector2(2, 3));
                break;
            case BlockType.BlackRhread:
                currentMat.mainTexture = BlackRhreadTex;
                currentMat.SetTextureScale("_MainTex", new Vector2(4, 4));
                break;
            case BlockType.Climpek:
                currentMat.mainTexture = ClimpekTex;
                currentMat.SetTextureScale("_MainTex", new Vector2(2, 2));
                break;
            case BlockType.Cutcube:
                currentMat.mainTexture = CutcubeTex;
                currentMat.SetTextureScale("_MainTex", new Vector2(8, 4));
                break;
            case BlockType.Diagonal:
                currentMat.mainTexture = DiagonalTex;
                currentMat.SetTextureScale("_MainTex", new Vector2(1, 1));
                break;
            case BlockType.Dimention:
                currentMat.mainTexture = DimentionTex;
                currentMat.SetTextureScale("_MainTex", new Vector2(3, 2));
                break;
            case BlockType.Elastopast:
                currentMat.mainTexture = ElastopastTex;
                currentMat.SetTextureScale("_MainTex", new Vector2(7, 5));
                break;
            case BlockType.Floral:
                currentMat.mainTexture = FloralTex;
                currentMat.SetTextureScale("_MainTex", new Vector2(2, 2));
                break;
            case BlockType.Wool:
                currentMat.mainTexture = WoolTex;
                currentMat.SetTextureScale("_MainTex", new Vector2(1.5f, 1));
                break;
        }
    }
}
