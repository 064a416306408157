/*
 * Moves the pool of 25 fruit each frame. A linked fruit falls at its Speed alongside its ice and
 * is dropped past y=800. A freed fruit counts down Timer, follows a gravity arc, and lands on the
 * log's top, 160 px below Log.PosY.
 */
using UnityEngine;

public class CFruitArray : MonoBehaviour
{
    public const int NUMBER_FRUIT = 25;
    public CFruit Fruit;
    public CFruit[] Array;
    public CLog Log;
    public CSoundManager SoundManager;

    private void Awake()
    {
        Array = new CFruit[NUMBER_FRUIT];

        for(int n = 0; n < NUMBER_FRUIT; n++)
        {
            Array[n] = Instantiate(Fruit);
        }
    }

    private void Update()
    {
        for(int n = 0; n < NUMBER_FRUIT; n++)
        {
            if(Array[n].Flag)
            {
                if(!Array[n].Linked)
                {
                    // Timer starts at 192 when a fruit is freed, so the fruit vanishes after 192
                    // frames whether or not it lands.
                    Array[n].Timer--;

                    if(Array[n].Timer == 0)
                    {
                        Array[n].Flag = false;
                    }
                    else
                    {
                        // Speed gains 2 px per frame. Starting from -24, the fruit rises
                        // 24+22+...+2, peaking after 12 frames at 156 px above its start.
                        Array[n].PosY += Array[n].Speed;
                        Array[n].Speed += 2.0f;
			// Landing clamps the fruit to the log's surface. Only the first landing bounces back
			// with speed -12; afterwards Bounce stays true and the fruit rests on the clamp.
			if(Array[n].PosY > Log.PosY + 160.0f)
			{
			    Array[n].PosY = Log.PosY + 160.0f;

                            if(!Array[n].Bounce)
                            {
                                Array[n].Speed = -12.0f;
                                Array[n].Bounce = true;
                                SoundManager.Play(SoundManager.SoundBounce);
                            }
			}
                    }
                }
                else
                {
                    Array[n].PosY += Array[n].Speed;

                    if(Array[n].PosY > 800.0f)
                    {
                        Array[n].Flag = false;
                    }
                }
            }
        }
    }
}
