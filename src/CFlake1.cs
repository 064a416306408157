/*
 * Drifts a decorative snowflake. Start places it at a random point in the 4.8 by 8 world-unit
 * area. Each frame it jitters up to 0.02 sideways and falls up to 0.02, wrapping to the opposite
 * edge when it leaves the area.
 */
using UnityEngine;

public class CFlake1 : MonoBehaviour
{
    private void Start()
    {
        transform.position = new Vector2(Random.value * 4.8f - 2.4f, Random.value * 8.0f - 4.0f);
    }

    private void Update()
    {
        Vector2 t = transform.position;
        t.x += Random.value * 0.04f - 0.02f;
        t.y -= Random.value * 0.02f;

        if (t.y < -4.0f) t.y += 8.0f;
        if (t.x > 2.4f) t.x -= 4.8f;
        if (t.x < -2.4f) t.x += 4.8f;

        transform.position = t;
    }
}
