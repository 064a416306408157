/*
 * Provides one digit or icon sprite, used by CScore and CLives. Setters read the stored fields.
 * Unlike the gameplay sprites, PosX/PosY are local world units relative to the parent, not pixels.
 */
using UnityEngine;

public class CNumber : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Sprite[] sprites;
    private bool flag;
    private int index;
    private float posx;
    private float posy;

    public bool Flag
    {
        get { return flag; }
        set { flag = value; SetFlag(); }
    }

    public int Index
    {
        get { return index; }
        set { index = value; SetIndex(); }
    }

    public float PosX
    {
        get { return posx; }
        set { posx = value; SetPosX(); }
    }

    public float PosY
    {
        get { return posy; }
        set { posy = value; SetPosY(); }
    }

    private void Awake()
    {
        Flag = false;
        Index = 0;
        PosX = 0.0f;
        PosY = 0.0f;
    }

    public void SetFlag()
    {
        spriteRenderer.enabled = flag;
    }

    public void SetIndex()
    {
        // CScore passes 0 to 9 and CLives passes 10 and 11, so sprites needs at least 12 entries.
        spriteRenderer.sprite = sprites[Index];
    }

    public void SetPosX()
    {
        // Both position setters write the full pair, so setting X and then Y leaves both applied.
        transform.localPosition = new Vector2(posx, posy);
    }

    public void SetPosY()
    {
        transform.localPosition = new Vector2(posx, posy);
    }
}
