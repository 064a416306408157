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

    /// <summary>
    /// Moves shots, finds collisions between live shots and live ice, and spawns fruit and
    /// explosions on a hit.
    /// </summary>
    private void Update()
    {
        for(int n = NUMBER_FIRE - 1; n >= 0; n--)
        {
            if(Array[n].Flag)
            {
                Array[n].PosY -= 12.0f;

                // Past -32 the 32 px shot is fully off the top, so the slot is freed.
                if(Array[n].PosY < -32.0f)
                {
                    Array[n].Flag = false;

                    // A miss raises the platform by 2 px, so wasted shots cost height.
                    if(!Array[n].Hit)
                    {
                        Log.Rise += 2.0f;
                    }
                }

                Array[n].Animate();
            }
        }

        // Collects live indices first so the pair loop below skips empty slots.
        int[] Fire = new int[NUMBER_FIRE];
        int s1 = 0;

        for(int n = NUMBER_FIRE - 1; n >= 0; n--)
        {
            if(Array[n].Flag)
            {
                Fire[s1++] = n;
            }
        }

        int[] Ice = new int[NUMBER_FIRE];
        int s2 = 0;

        // Uses NUMBER_FIRE as the ice count; this only works while it equals CIceArray.NUMBER_ICE,
        // both 25.
        for(int n = NUMBER_FIRE - 1; n >= 0; n--)
        {
            if(IceArray.Array[n].Flag)
            {
                Ice[s2++] = n;
            }
        }

        for(int n = s1 - 1; n >= 0; n--)
        {
            for(int m = s2 - 1; m >= 0; m--)
            {
                // Rejects the pair unless the 48 by 96 ice box overlaps the 16 by 32 shot box on
                // both axes.
                if(IceArray.Array[Ice[m]].PosX + 48.0f < Array[Fire[n]].PosX)
                {
                    continue;
                }

                if(IceArray.Array[Ice[m]].PosX > Array[Fire[n]].PosX + 16.0f)
                {
                    continue;
                }

                if(IceArray.Array[Ice[m]].PosY + 96.0f < Array[Fire[n]].PosY)
                {
                    continue;
                }

                if(IceArray.Array[Ice[m]].PosY > Array[Fire[n]].PosY + 32.0f)
                {
                    continue;
                }

                IceArray.Array[Ice[m]].Flag = false;
                Array[Fire[n]].Hit = true;
                // Fruit shares the ice index. Unlinking it starts a short upward hop, -24 px per
                // frame, that gravity turns around, with 192 frames to collect it.
                FruitArray.Array[Ice[m]].Flag = true;
                FruitArray.Array[Ice[m]].Bounce = false;
                FruitArray.Array[Ice[m]].Linked = false;
                FruitArray.Array[Ice[m]].Speed = -24.0f;
                FruitArray.Array[Ice[m]].Timer = 192;

                // If all 100 explosions are busy, the hit still counts but no explosion or sound
                // plays.
                for(int i = CExplodeArray.NUMBER_EXPLODE - 1; i >= 0; i--)
                {
                    if(!ExplodeArray.Array[i].Flag)
                    {
                        ExplodeArray.Array[i].Flag = true;
                        ExplodeArray.Array[i].PosX = IceArray.Array[Ice[m]].PosX - 40.0f;
                        ExplodeArray.Array[i].PosY = IceArray.Array[Ice[m]].PosY - 16.0f;
                        ExplodeArray.Array[i].Index = 0;
                        SoundManager.Play(SoundManager.SoundExplode);
                        break;
                    }
                }

                // One shot destroys at most one block per frame.
                break;
            }
        }
    }
}
