/*
 * Does the same as CFlake1 with twice the motion: sideways jitter of up to 0.04 each way and a
 * fall of up to 0.04 per frame. It wraps from below -4.0 back to the top and across the -2.4 and
 * 2.4 sides.
 */
using UnityEngine;

public class CFlake2 : MonoBehaviour
{
    private void Start()
    {
        transform.position = new Vector2(Random.value * 4.8f - 2.4f, Random.value * 8.0f - 4.0f);
    }

    private void Update()
    {
        Vector2 t = transform.position;
        t.x += Random.value * 0.08f - 0.04f;
        t.y -= Random.value * 0.04f;

        if (t.y < -4.0f) t.y += 8.0f;
        if (t.x > 2.4f) t.x -= 4.8f;
        if (t.x < -2.4f) t.x += 4.8f;

        transform.position = t;
    }
}
