/*
 * Requests a frame-rate cap taken from the inspector value, 25 by default. All movement steps a
 * fixed amount per Update, so this rate sets how fast play runs.
 */
using UnityEngine;

public class CFrameRate : MonoBehaviour
{
    public int FrameRate = 25;

    private void Awake()
    {
        Application.targetFrameRate = FrameRate;
    }
}
