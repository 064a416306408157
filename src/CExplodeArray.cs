/*
 * Keeps a fixed pool of 100 explosions cloned from the Explode template in Awake. Each frame it
 * steps every visible one forward one frame and hides it after frame 15, which frees the slot for
 * the next search for an unflagged entry.
 */
using UnityEngine;

public class CExplodeArray : MonoBehaviour
{
    public const int NUMBER_EXPLODE = 100;
    public CExplode Explode;
    public CExplode[] Array;

    private void Awake()
    {
        Array = new CExplode[NUMBER_EXPLODE];

        for(int n = 0; n < NUMBER_EXPLODE; n++)
        {
            Array[n] = Instantiate(Explode);
        }
    }

    private void Update()
    {
        for(int n = NUMBER_EXPLODE - 1; n >= 0; n--)
        {
            if(Array[n].Flag)
            {
                if(Array[n].Index == 15)
                {
                    Array[n].Flag = false;
                }
                else
                {
                    Array[n].Index++;
                }
            }
        }
    }
}
