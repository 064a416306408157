/*
 * Spawns and moves ice blocks, each paired with the fruit at the same pool index. DoStart launches
 * a block and its fruit whenever the delay counter reaches zero, and DoMove drops active blocks.
 * Each block that passes the bottom adds 32 to Log.Rise. The spawn gap shrinks over time because
 * nIceWait counts down from 7500 toward 1.
 */
using UnityEngine;

public class CIceArray : MonoBehaviour
{
    public const int NUMBER_ICE = 25;
    public CIce Ice;
    public CIce[] Array;

    public CLog Log;
    public CFruitArray FruitArray;
    public CSoundManager SoundManager;

    private int nIceDelay;
    private int nIceWait;

    private void Awake()
    {
        Array = new CIce[NUMBER_ICE];

        for(int n = 0; n < NUMBER_ICE; n++)
        {
            Array[n] = Instantiate(Ice);
        }

        nIceWait = 7500;
        nIceDelay = 0;
    }

    private void Update()
    {
        DoStart();
        DoMove();
    }

    private void DoStart()
    {
        // nIceWait stops at 1, so the later Random.Range(0, nIceWait) always has an upper bound of
        // at least 1.
        if(nIceWait > 1)
        {
            nIceWait--;
        }

        if(nIceDelay == 0)
        {
            int n;

            for(n = NUMBER_ICE - 1; n >= 0; n--)
            {
                // A slot is free only if both the ice and its fruit are inactive, since a freed
                // fruit may still be flying after its ice is gone. If none is free, n is -1 and
                // nIceDelay stays 0, so the search repeats next frame.
                if(!Array[n].Flag && !FruitArray.Array[n].Flag)
                {
                    break;
                }
            }

            if(n != -1)
            {
                Array[n].Flag = true;
                Array[n].Index = 0;
                // x ranges from 0 to 431 px. The start y of -64 is above the top edge.
                Array[n].PosX = Random.Range(0, 432);
                Array[n].PosY = -64.0f;

                FruitArray.Array[n].Flag = true;
                // The fruit sits 4 px left of and 28 px below the ice corner, and copies its Speed
                // so the two fall together.
                FruitArray.Array[n].PosX = Array[n].PosX - 4.0f;
                FruitArray.Array[n].PosY = Array[n].PosY + 28.0f;
                FruitArray.Array[n].Linked = true;
                FruitArray.Array[n].Speed = Array[n].Speed;
                FruitArray.Array[n].Timer = 192;

                // One spawn in 32 carries fruit index 5; all others get an index from 0 to 4.
                if(Random.Range(0, 32) == 0)
                {
                    FruitArray.Array[n].Index = 5;
                }
                else
                {
                    FruitArray.Array[n].Index = Random.Range(0, 5);
                }

                // The delay is random(0, nIceWait)/50 + 1 frames: up to 150 at the start and 1
                // once nIceWait reaches 1. For example, with nIceWait 7500 a draw of 4999 gives
                // 100.
                nIceDelay = Random.Range(0, nIceWait) / 50 + 1;
            }
        }
        else
        {
            nIceDelay--;
        }
    }

    private void DoMove()
    {
        for(int n = NUMBER_ICE - 1; n >= 0; n--)
        {
            if(Array[n].Flag)
            {
                Array[n].PosY += Array[n].Speed;

                // Past y=800 the block leaves the bottom, adds 32 to Log.Rise and plays the log
                // sound.
                if(Array[n].PosY > 800.0f)
                {
                    Array[n].Flag = false;
                    Log.Rise += 32.0f;
                    SoundManager.Play(SoundManager.SoundLog);
                }

                // Ice frames cycle 0 to 15, so its sprites needs at least 16 entries.
                if(Array[n].Index == 15)
                {
                    Array[n].Index = 0;
                }
                else
                {
                    Array[n].Index++;
                }
            }
        }
    }
}
