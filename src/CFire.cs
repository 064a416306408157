/*
 * Represents one pooled shot. Setters mirror Flag, Index and position to the renderer and
 * transform. Hit records whether the shot has struck ice, and CFireArray reads it when the shot
 * leaves the top of the screen. Animate cycles the frame from 0 to 15 and then wraps.
 */
using UnityEngine;

public class CFire : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Sprite[] sprites;
    private bool flag;
    private bool hit;
    private int index;
    private float posx;
    private float posy;

    public bool Flag
    {
        get { return flag; }
        set { flag = value; SetFlag(value); }
    }

    public bool Hit
    {
        get { return hit; }
        set { hit = value; }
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

    public void SetFlag(bool value)
    {
        spriteRenderer.enabled = value;
    }

    public void SetIndex(int value)
    {
        spriteRenderer.sprite = sprites[value];
    }

    public void SetPos()
    {
        // Uses the same pixel-to-world mapping as the other sprites, but offset 0.08 right and
        // 0.16 down. For example, PosX=100 and PosY=200 give (-1.32, 1.84).
        float x = posx / 100.0f - 2.4f + 0.08f; // 8/100 = 32/4/100
        float y = posy / -100.0f + 4.0f - 0.16f; // 16/100 = 32/2/100
        transform.position = new Vector2(x, y);
    }

    public void Animate()
    {
        // Frames run 0 through 15, so sprites needs at least 16 entries.
        if(Index == 15)
        {
            Index = 0;
        }
	else
        {
            Index++;
        }
    }
}
