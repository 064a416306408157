/*
 * Runs per-frame play. It reads input (keys in the Windows editor, tilt and touch on mobile
 * players), moves and animates the wolf, spawns shots, and resolves wolf contact with ice and
 * fruit. Lives and score live in CGlobal so the game-over scene can read them; Awake resets them,
 * and Update mirrors them to the CLives and CScore displays. Ice and fruit share slot indices, so
 * removing ice k also clears fruit k. Falling objects, shots and the log move in their own pool
 * scripts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CGame : MonoBehaviour
{
    public CScore Score;
    public CLives Lives;
    public CLog Log;
    public CWolf Wolf;
    public CFruitArray FruitArray;
    public CFireArray FireArray;
    public CIceArray IceArray;
    public CExplodeArray ExplodeArray;
    public CSoundManager SoundManager;

    private bool bFirePressed;

    private int nDirectionPressed;

    private void Awake()
    {
        // Seeds Unity's random generator from the clock ticks, truncated to int, so ice spawns
        // differ between runs.
        Random.InitState((int)System.DateTime.Now.Ticks);

        // The game ends when lives fall to -1, so starting at 3 allows four hits.
        CGlobal.m_nLives = 3;
        CGlobal.m_nScore = 0;
    }

    private void Update()
    {
        // Input state is rebuilt every frame. A positive direction means left and a negative one
        // means right.
        nDirectionPressed = 0;
        bFirePressed = false;

        if(Application.platform == RuntimePlatform.WindowsEditor)
        {
            if(Input.GetKey("left"))
            {
                nDirectionPressed = 2;
            }

            if(Input.GetKey("right"))
            {
                // If both keys are held, this later assignment wins, so the wolf moves right.
                nDirectionPressed = -2;
            }

            if(Input.GetKeyDown("space"))
            {
                bFirePressed = true;
            }
        }

        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player)
        {
            // Tilt becomes a signed step: x acceleration times 9, truncated toward zero and
            // negated. For example, a tilt of 0.3 gives -2 (right), and any tilt under about 0.11
            // gives 0.
            nDirectionPressed = (int) (Input.acceleration.x * 9.0f) * -1;

            for(int i = 0; i < Input.touchCount; i++)
            {
                // Any touch that begins this frame fires, but several new touches still produce
                // only one shot.
                if(Input.GetTouch(i).phase.Equals(TouchPhase.Began))
                {
                    bFirePressed = true;
                }
            }
        }

        // logic - shooting and wolf animation
        if(Wolf.Fire != 0)
        {
            // Wolf.Fire counts down the shooting pose. While it is non-zero the wolf can neither
            // move nor fire, so at most one shot goes out every six frames.
            Wolf.Fire--;
        }
        else
        {
            // Index 0 is used when idle, 1 when shooting, and 2 and 3 alternate while moving.
            Wolf.Index = 0;

            if(nDirectionPressed > 0)
            {
                // Pressing a direction the wolf is not facing only turns it on that frame.
                // Movement starts on the next frame, once Dir matches.
                if(Wolf.Dir == false)
                {
                    // The step is 7 px per unit of direction, so 2 moves 14 px. The position is
                    // clamped at 0.
                    Wolf.PosX -= nDirectionPressed * 7;

                    if(Wolf.PosX < 0.0f)
                    {
                        Wolf.PosX = 0.0f;
                    }
                }

                // Bit 4 of the x position picks the walking frame, so it switches every 16 px of
                // travel. For example, PosX 16 to 31 shows frame 2 and 32 to 47 shows frame 3.
                if(((int) Wolf.PosX & 16) == 16)
                {
                    Wolf.Index = 2;
                }
                else
                {
                    Wolf.Index = 3;
                }

                Wolf.Dir = false;
            }

            if(nDirectionPressed < 0)
            {
                if(Wolf.Dir == true)
                {
                    Wolf.PosX -= nDirectionPressed * 7;

                    // 288 is the largest x the wolf may reach, mirroring the 0 clamp on the left.
                    if(Wolf.PosX > 288.0f)
                    {
                        Wolf.PosX = 288.0f;
                    }
                }

                if(((int) Wolf.PosX & 16) == 16)
                {
                    Wolf.Index = 2;
                }
                else
                {
                    Wolf.Index = 3;
                }

                Wolf.Dir = true;
            }

            if(bFirePressed)
            {
                int n;

                // Searches from the top index for a free shot. The loop ends with n at -1 when all
                // 25 are in flight, and then nothing fires.
                for(n = CFireArray.NUMBER_FIRE - 1; n >= 0; n--)
                {
                    if(!FireArray.Array[n].Flag)
                    {
                        break;
                    }
                }

                if(n != -1)
                {
                    FireArray.Array[n].Flag = true;

                    // The shot's start depends on facing: 172 px right of PosX when Dir is true, 8
                    // px otherwise.
                    if(Wolf.Dir)
                    {
                        FireArray.Array[n].PosX = Wolf.PosX + 172.0f;
                    }
                    else
                    {
                        FireArray.Array[n].PosX = Wolf.PosX + 8.0f;
                    }

                    FireArray.Array[n].PosY = Wolf.PosY + 16.0f;
                    FireArray.Array[n].Index = 0;
                    FireArray.Array[n].Hit = false;
                    Wolf.Index = 1;
                    Wolf.Fire = 5;
                    SoundManager.Play(SoundManager.SoundFire);
                }
            }
        }

        // Ax1..Ax2 by Ay1..Ay2 is the wolf's hit box in pixels. Idle and shooting frames (Index
        // below 2) use a 128 px span inset 16 px on each side, shifted 64 px right when Dir is
        // true. Walking frames use a 192 px span inset the same way. For example, PosX 144 when
        // idle with Dir true gives 224..320.
        float Ax1;
        float Ax2;

        if(Wolf.Index < 2)
        {
            if(Wolf.Dir)
            {
                Ax1 = Wolf.PosX + 64.0f + 16.0f;
                Ax2 = Wolf.PosX + 64.0f + 128.0f - 16.0f;
            }
            else
            {
                Ax1 = Wolf.PosX + 16.0f;
                Ax2 = Wolf.PosX + 128.0f - 16.0f;
            }
        }
        else
        {
            Ax1 = Wolf.PosX + 16.0f;
            Ax2 = Wolf.PosX + 192.0f - 16.0f;
        }

        // Vertically the box spans from 48 to 112 px below PosY.
        float Ay1 = Wolf.PosY + 48.0f;
        float Ay2 = Wolf.PosY + 128.0f - 16.0f;

        int k;

        for(k = CIceArray.NUMBER_ICE - 1; k >= 0; k--)
        {
            // While Wolf.Hit is non-zero the wolf is immune. Setting it below also stops further
            // ice checks this frame. Ice is tested with a 16 px inset on each side of its 48 by 96
            // box.
            if(Wolf.Hit == 0 && IceArray.Array[k].Flag)
            {
                if(IceArray.Array[k].PosX + 48.0f - 16.0f < Ax1)
                {
                    continue;
                }

                if(IceArray.Array[k].PosX + 16.0f > Ax2)
                {
                    continue;
                }

                if(IceArray.Array[k].PosY + 96.0f - 16.0f < Ay1)
                {
                    continue;
                }

                if(IceArray.Array[k].PosY + 16.0f > Ay2)
                {
                    continue;
                }

                SoundManager.Play(SoundManager.SoundDead);
                Wolf.Hit = 32;
                CGlobal.m_nLives--;

                // The display takes the new count. At -1, SetLives marks all three icons as lost.
                Lives.Lives = CGlobal.m_nLives;

                // Loading the game-over scene does not return early, so the rest of this Update
                // still runs.
                if(CGlobal.m_nLives == -1)
                {
                    SceneManager.LoadScene("Gameover");
                }

                // The ice that touched the wolf and the fruit sharing index k disappear together.
                IceArray.Array[k].Flag = false;
                FruitArray.Array[k].Flag = false;
            }
        }

        // Only freed fruit can be collected; linked fruit inside ice are skipped. A fruit is
        // tested as a 56 by 56 px box from its corner.
        for(k = CFruitArray.NUMBER_FRUIT - 1; k >= 0; k--)
        {
            if(FruitArray.Array[k].Flag && !FruitArray.Array[k].Linked)
            {
                if(FruitArray.Array[k].PosX + 56.0f < Ax1)
                {
                    continue;
                }

                if(FruitArray.Array[k].PosX > Ax2)
                {
                    continue;
                }

                if(FruitArray.Array[k].PosY + 56.0f < Ay1)
                {
                    continue;
                }

                if(FruitArray.Array[k].PosY > Ay2)
                {
                    continue;
                }

                FruitArray.Array[k].Flag = false;
                // Score is 10 times (index + 1): fruit 0 to 4 give 10 to 50, and index 5 gives 60.
                CGlobal.m_nScore += (FruitArray.Array[k].Index + 1) * 10;
                Score.Score = CGlobal.m_nScore;
                SoundManager.Play(SoundManager.SoundPickup);

                // Index 5 clears every active ice with an explosion. It frees each ice's fruit
                // with the same -24 launch and 192-frame timer a shot hit uses. Only the star
                // sound plays, with no explosion sound per ice.
                if(FruitArray.Array[k].Index == 5)
                {
                    SoundManager.Play(SoundManager.SoundStar);

                    for(int n = CIceArray.NUMBER_ICE - 1; n >= 0; n--)
                    {
                        if(IceArray.Array[n].Flag)
                        {
                            IceArray.Array[n].Flag = false;

                            for(int m = CExplodeArray.NUMBER_EXPLODE - 1; m >= 0; m--)
                            {
                                if(!ExplodeArray.Array[m].Flag)
                                {
                                    ExplodeArray.Array[m].Flag = true;
                                    ExplodeArray.Array[m].PosX = IceArray.Array[n].PosX - 40.0f;
                                    ExplodeArray.Array[m].PosY = IceArray.Array[n].PosY - 16.0f;
                                    ExplodeArray.Array[m].Index = 0;
                                    break;
                                }
                            }

                            FruitArray.Array[n].Bounce = false;
                            FruitArray.Array[n].Linked = false;
                            FruitArray.Array[n].Speed = -24.0f;
                            FruitArray.Array[n].Timer = 192;
                        }
                    }
                }
            }
        }
    }
}
