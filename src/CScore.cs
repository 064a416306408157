/*
 * Displays a score of up to eight digits using CNumber children spaced 0.24 apart. Digits are
 * packed from slot 0 with leading zeros dropped. When Centre is set, the whole display shifts left
 * by 0.12 for each digit beyond the first.
 */
using UnityEngine;

public class CScore : MonoBehaviour
{
    public const int NUMBER_DIGITS = 8;
    public CNumber Number;
    public CNumber[] Array;
    public bool Centre;

    private int score;

    public int Score
    {
        get { return score; }
        set { score = value; SetScore(); }
    }

    private void Awake()
    {
        Array = new CNumber[NUMBER_DIGITS];

        for(int n = 0; n < NUMBER_DIGITS; n++)
        {
            Array[n] = Instantiate(Number);
            Array[n].transform.parent = transform;
            Array[n].PosX = n * 0.24f;
            Array[n].PosY = 0.0f;
        }

        Score = 0;
    }

    private void SetScore()
    {
        int i = score;
        // n walks the place values from 10^7 down, taking one digit per pass. For example, for
        // 405, m is 0 for five passes and then 4, 0, 5, which fill slots 0 to 2.
        int n = 10000000;
        int m;
        bool f = false;
        int e = 0;

        if(Centre)
        {
            float p = 0;

            // The shift is half a digit width per extra digit, so 405 moves the display to
            // x=-0.24.
            if(score > 9) p -= 0.12f;
            if(score > 99) p -= 0.12f;
            if(score > 999) p -= 0.12f;
            if(score > 9999) p -= 0.12f;
            if(score > 99999) p -= 0.12f;
            if(score > 999999) p -= 0.12f;
            if(score > 9999999) p -= 0.12f;

            transform.position = new Vector2(p, transform.position.y);
        }

        for(int k = 0; k < NUMBER_DIGITS; k++)
        {
            m = i / n;
            i -= m * n;

            if(m != 0)
            {
                f = true;
            }

            // The last place always shows, so a score of 0 displays a single zero.
            if(f || k == NUMBER_DIGITS - 1)
            {
                Array[e].Index = m;
                Array[e].Flag = true;
                e++;
            }
            else
            {
                // Hides one trailing slot for each leading zero, since shown digits are packed left.
                Array[NUMBER_DIGITS - 1 - k].Flag = false;
            }

            n = n / 10;
        }
    }
}
