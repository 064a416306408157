/*
 * Displays lives as three CNumber icons parented to this object, laid out right to left from local
 * x=0.48. Setting Lives redraws every icon.
 */
using UnityEngine;

public class CLives : MonoBehaviour
{
    public const int NUMBER_LIVES = 3;
    public CNumber Number;
    public CNumber[] Array;

    private int lives;

    public int Lives
    {
        get { return lives; }
        set { lives = value; SetLives(); }
    }

    private void Awake()
    {
        Array = new CNumber[NUMBER_LIVES];

        for(int n = 0; n < NUMBER_LIVES; n++)
        {
            Array[n] = Instantiate(Number);
            Array[n].transform.parent = transform;
            Array[n].PosX = 0.48f - n * 0.24f;
            Array[n].PosY = 0.0f;
        }

        Lives = 3;
    }

    private void SetLives()
    {
        for(int n = 0; n < NUMBER_LIVES; n++)
        {
            Array[n].Flag = true;

            // The first `lives` slots show frame 10 and the rest show frame 11. For example, with
            // lives 1, slot 0 (the rightmost) shows 10 and slots 1 and 2 show 11; at 0 or -1, all
            // three show 11.
            if(lives > n)
            {
                Array[n].Index = 10;
            }
            else
            {
                Array[n].Index = 11;
            }
        }
    }
}
