/*
 * Tracks the log and spends accumulated Rise by moving both the log and the wolf upward each
 * frame. Missed shots from CFireArray add 2 and escaped ice from CIceArray adds 32. When the log
 * rises above y=-20 the run ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CLog : MonoBehaviour
{
    public CWolf Wolf;

    private float posx;
    private float posy;
    private float rise;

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

    public float Rise
    {
        get { return rise; }
        set { rise = value; }
    }

    private void Awake()
    {
        PosX = 0.0f;
        // With PosY 484, SetPos places the log at world y -2.12.
        PosY = 484.0f;
        Rise = 0.0f;
    }

    public void SetPos()
    {
        // The -2.4 and +2.4 cancel, so world x is simply PosX/100.
        float x = posx / 100.0f - 2.4f + 2.4f;
        float y = posy / -100.0f + 4.0f - 1.28f;
        transform.position = new Vector2(x, y);
    }

    private void Update()
    {
        if(Rise > 0.0f)
        {
            float n = 2.0f;

            // The step grows with the backlog: 2 px when Rise is 8 or less, up to 10 px when it is
            // above 32. For example, Rise 20 steps 6 px and leaves 14.
            if(rise > 8.0f) n += 2.0f;
            if(rise > 16.0f) n += 2.0f;
            if(rise > 24.0f) n += 2.0f;
            if(rise > 32.0f) n += 2.0f;

            Wolf.PosY -= n;
            PosY -= n;
            // Rise can drop below zero by less than one step, which simply ends the movement.
            Rise -= n;

            if(PosY < -20.0f)
            {
                // Keeps the higher score in memory before loading the game-over scene.
                if(CGlobal.m_nScore > CGlobal.m_nHighScore)
                {
                    CGlobal.m_nHighScore = CGlobal.m_nScore;
                }

                SceneManager.LoadScene("Gameover");
            }
        }
    }
}
