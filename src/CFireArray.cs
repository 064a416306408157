/*
 * Owns a pool of 25 shots. Each frame it moves active shots upward, retires those that have left
 * the top, and resolves shot-ice collisions. A hit on ice slot m frees fruit slot m, so the fruit
 * pool must have at least as many entries as the ice pool and the two share indices. A shot that
 * leaves the screen without hitting anything adds 2 to Log.Rise. Each hit also starts an explosion
 * and plays a sound.
 */
using UnityEngine;

public class CFireArray : MonoBehaviour
{
    public const int NUMBER_FIRE = 25;
    public CFire Fire;
    public CFire[] Array;

    public CFruitArray FruitArray;
    public CIceArray IceArray;
    public CExplodeArray ExplodeArray;
    public CLog Log;
    public CSoundManager SoundManager;

    private void Awake()
    {
        Array = new CFire[NUMBER_FIRE];

        for(int n = 0; n < NUMBER_FIRE; n++)
        {
            Array[n] = Instantiate(Fire);
        }
    }

    private void Update()
    {
        for(int n = NUMBER_FIRE - 1; n >= 0; n--)
        {
            if(Array[n].Flag)
            {
                // PosY grows downward, so subtracting 12 px per frame moves the shot up. Once it
                // is above -32 it is retired.
                Array[n].PosY -= 12.0f;

                if(Array[n].PosY < -32.0f)
                {
                    Array[n].Flag = false;

                    // Only a shot that never struck ice adds 2 px to Log.Rise. CLog spends that
                    // amount lifting the log and the wolf.
                    if(!Array[n].Hit)
                    {
                        Log.Rise += 2.0f;
                    }
                }

                Array[n].Animate();
            }
        }

        // Live shots and live ice are gathered first so the pairwise test below loops only over
        // active objects. A shot retired earlier in this frame is already excluded.
        int[] LiveFire = new int[NUMBER_FIRE];
        int nLiveFire = 0;

        for(int n = NUMBER_FIRE - 1; n >= 0; n--)
        {
            if(Array[n].Flag)
            {
                LiveFire[nLiveFire++] = n;
            }
        }

        int[] LiveIce = new int[CIceArray.NUMBER_ICE];
        int nLiveIce = 0;

        for(int n = CIceArray.NUMBER_ICE - 1; n >= 0; n--)
        {
            if(IceArray.Array[n].Flag)
            {
                LiveIce[nLiveIce++] = n;
            }
        }

        for(int n = nLiveFire - 1; n >= 0; n--)
        {
            for(int m = nLiveIce - 1; m >= 0; m--)
            {
                // This is a box overlap test that treats ice as 48 by 96 px and the shot as 16 by
                // 32 px, both measured from their PosX/PosY corner. Any separating edge skips the
                // pair. For example, ice at (100, 200) and a shot at (140, 280) pass all four
                // checks and count as a hit.
                if(IceArray.Array[LiveIce[m]].PosX + 48.0f < Array[LiveFire[n]].PosX)
                {
                    continue;
                }

                if(IceArray.Array[LiveIce[m]].PosX > Array[LiveFire[n]].PosX + 16.0f)
                {
                    continue;
                }

                if(IceArray.Array[LiveIce[m]].PosY + 96.0f < Array[LiveFire[n]].PosY)
                {
                    continue;
                }

                if(IceArray.Array[LiveIce[m]].PosY > Array[LiveFire[n]].PosY + 32.0f)
                {
                    continue;
                }

                // On a hit, the fruit with the same index is cut loose. It is unlinked, given an
                // upward speed of -24 and 192 frames of life, and CFruitArray then runs its arc.
                IceArray.Array[LiveIce[m]].Flag = false;
                Array[LiveFire[n]].Hit = true;
                FruitArray.Array[LiveIce[m]].Flag = true;
                FruitArray.Array[LiveIce[m]].Bounce = false;
                FruitArray.Array[LiveIce[m]].Linked = false;
                FruitArray.Array[LiveIce[m]].Speed = -24.0f;
                FruitArray.Array[LiveIce[m]].Timer = 192;

                // Takes the highest-index free explosion slot. If all 100 are busy, no explosion
                // or sound plays, but the hit still counts.
                for(int i = CExplodeArray.NUMBER_EXPLODE - 1; i >= 0; i--)
                {
                    if(!ExplodeArray.Array[i].Flag)
                    {
                        ExplodeArray.Array[i].Flag = true;
                        ExplodeArray.Array[i].PosX = IceArray.Array[LiveIce[m]].PosX - 40.0f;
                        ExplodeArray.Array[i].PosY = IceArray.Array[LiveIce[m]].PosY - 16.0f;
                        ExplodeArray.Array[i].Index = 0;
                        SoundManager.Play(SoundManager.SoundExplode);
                        break;
                    }
                }

                // A shot removes at most one ice per frame; this break stops further ice tests for
                // it. The shot itself stays live and can hit other ice on later frames.
                break;
            }
        }
    }
}
