/*
 * Drives one pooled explosion sprite. Each property setter stores its value and immediately pushes
 * it to the SpriteRenderer or transform: writing Flag shows or hides the sprite, Index picks a
 * frame from sprites, and PosX/PosY move it. Awake starts it hidden at frame 0 at the origin, and
 * CExplodeArray advances the frames.
 */
using UnityEngine;

public class CExplode : MonoBehaviour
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
        set { flag = value; SetFlag(value); }
    }

    public int Index
    {
        get { return index; }
        set { index = value; SetIndex(value); }
    }

    public float PosX
    {
        get { return posx; }
        set { posx = value; SetPos(); }
    }

    public float PosY
    {
        get { return posy; }
        set { posy = value; SetPos(); }
    }

    private void Awake()
    {
        Flag = false;
        Index = 0;
        PosX = 0.0f;
        PosY = 0.0f;
    }

    public void SetFlag(bool value)
    {
        spriteRenderer.enabled = value;
    }

    public void SetIndex(int value)
    {
        // Index must be a valid position in sprites; CExplodeArray drives it from 0 up to 15.
        spriteRenderer.sprite = sprites[value];
    }

    public void SetPos()
    {
        // Pixel coordinates, with y growing downward and 100 px per world unit, are mapped so the
        // screen's left edge is -2.4 and its top is 4.0. For example, PosX=0 and PosY=0 give
        // (-1.76, 3.36).
        float x = posx / 100.0f - 2.4f + 0.64f; // 64/100 = (32+32)/100
        float y = posy / -100.0f + 4.0f - 0.64f; // 64/100 = (32+32)/100
        transform.position = new Vector2(x, y);
    }
}
