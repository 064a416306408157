/*
 * Represents the player character. Setters push Dir to a horizontal flip, Index to the sprite
 * frame and position to the transform. Fire and Hit are frame counters set by CGame; CGame counts
 * Fire down and this Update counts Hit down. After a hit, the sprite blinks for 32 frames.
 */
using UnityEngine;

public class CWolf : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Sprite[] sprites;
    private bool dir;
    private int fire;
    private int hit;
    private int index;
    private float posx;
    private float posy;
    private int speed;
    private int step;

    public bool Dir
    {
        get { return dir; }
        set { dir = value; SetDir(value); }
    }

    public int Fire
    {
        get { return fire; }
        set { fire = value; }
    }

    public int Hit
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

    public int Speed
    {
        get { return speed; }
        set { speed = value; }
    }	

    public int Step
    {
        get { return step; }
        set { step = value; }
    }

    private void Awake()
    {
        // Starts at x 144, the middle of the 0 to 288 range CGame allows, facing the Dir-true way.
        Dir = true;
        Fire = 0;
        Hit = 0;
        Index = 0;
        Step = 0;
        PosX = 144.0f;
        PosY = 570.0f;
    }

    private void Update()
    {
        if(Hit != 0)
        {
            Hit--;
        }

        // Hit counts down from 32, and odd values hide the sprite; at 0 it stays visible.
        spriteRenderer.enabled = ((Hit & 1) == 0);
    }

    public void SetDir(bool value)
    {
        Vector2 t = transform.localScale;
        // Dir true mirrors the sprite with an x scale of -1.
        t.x = value ? -1.0f : 1.0f;
        transform.localScale = t;
    }

    public void SetIndex(int value)
    {
        spriteRenderer.sprite = sprites[value];
    }

    public void SetPos()
    {
        // The offset is 0.96 right, so the starting PosX 144 and PosY 570 give (0.00, -2.38).
        float x = posx / 100.0f - 2.4f + 0.96f;
        float y = posy / -100.0f + 4.0f - 0.68f; // 68/100 = (128+8)/2/100
        transform.position = new Vector2(x, y);
    }
}
