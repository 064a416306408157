/*
 * Represents one pooled falling ice block. Setters mirror Flag, Index and position to the renderer
 * and transform, and Speed is its fall in pixels per frame. Awake draws Speed once per object, so
 * a pool slot keeps the same speed whenever it is reused. The linked fruit copies that speed so
 * the two fall together.
 */
using UnityEngine;

public class CIce : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Sprite[] sprites;
    private bool flag;
    private int index;
    private float posx;
    private float posy;
    private float speed;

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

    public float Speed
    {
        get { return speed; }
        set { speed = value; }
    }

    private void Awake()
    {
        Flag = false;
        Index = 0;
        PosX = 0.0f;
        PosY = 0.0f;
        // Random.Range with int bounds excludes the upper bound, so Speed is 4 to 9 px per frame.
        Speed = Random.Range(0, 6) + 4;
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
        // The offsets are half of the 48 by 96 box used in collision tests, so PosX=0 and PosY=0
        // land at (-2.16, 3.52).
        float x = posx / 100.0f - 2.4f + 0.24f;
        float y = posy / -100.0f + 4.0f - 0.48f;
        transform.position = new Vector2(x, y);
    }
}
