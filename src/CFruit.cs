/*
 * Represents one pooled fruit that either rides with a falling ice block (Linked) or, once freed,
 * falls on its own for a limited Timer. Setters mirror Flag, Index and position to the renderer
 * and transform. Bounce, Linked, Speed and Timer are plain data that CFruitArray, CIceArray and
 * CGame read and write. Update here only handles blinking; all motion happens in CFruitArray.
 */
using UnityEngine;

public class CFruit : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Sprite[] sprites;
    private bool bounce;
    private bool flag;
    private int index;
    private bool linked;
    private float posx;
    private float posy;
    private float speed;
    private int timer;

    public bool Bounce
    {
        get { return bounce; }
        set { bounce = value; }
    }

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

    public bool Linked
    {
        get { return linked; }
        set { linked = value; }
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

    public float Speed
    {
        get { return speed; }
        set { speed = value; }
    }

    public int Timer
    {
        get { return timer; }
        set { timer = value; }
    }

    private void Awake()
    {
        Bounce = false;
        Flag = false;
        Index = 0;
        Linked = false;
        PosX = 0.0f;
        PosY = 0.0f;
        Speed = 0.0f;
        Timer = 0;
    }

    private void Update()
    {
        // Only active fruit are touched here, so a fruit hidden by setting Flag to false stays
        // hidden.
        if(Flag)
        {
            // While fewer than 64 frames remain, the sprite is hidden on odd Timer values, so it
            // flashes every frame; for example, it is hidden at 63 and shown at 62. Linked fruit
            // keep Timer at 192 and never blink.
            if(timer < 64 && (timer & 1) == 1)
            {
                spriteRenderer.enabled = false;
            }
            else
            {
                spriteRenderer.enabled = true;
            }
        }
    }

    public void SetFlag(bool value)
    {
        spriteRenderer.enabled = value;
    }

    public void SetIndex(int value)
    {
        // CIceArray uses indices 0 to 5, and CGame scores fruit by this index.
        spriteRenderer.sprite = sprites[value];
    }

    public void SetPos()
    {
        // The offset is 0.28 units right and down, so PosX=0 and PosY=0 map to (-2.12, 3.72).
        float x = posx / 100.0f - 2.4f + 0.28f;
        float y = posy / -100.0f + 4.0f - 0.28f;
        transform.position = new Vector2(x, y);
    }
}
