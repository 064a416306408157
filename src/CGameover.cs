/*
 * On entering the game-over scene, loads the saved best score from PlayerPrefs (0 if none) and
 * saves the last run's CGlobal score only if it is strictly higher. Both values are then shown on
 * the two CScore displays.
 */
using UnityEngine;

public class CGameover : MonoBehaviour
{
    public CScore YourScore;
    public CScore HighScore;

    private void Awake()
    {
        CGlobal.m_nHighScore = PlayerPrefs.GetInt("m_nHighScore", 0);

        if(CGlobal.m_nScore > CGlobal.m_nHighScore)
        {
            CGlobal.m_nHighScore = CGlobal.m_nScore;

            PlayerPrefs.SetInt("m_nHighScore", CGlobal.m_nHighScore);
            PlayerPrefs.Save();
        }

        YourScore.Score = CGlobal.m_nScore;
        HighScore.Score = CGlobal.m_nHighScore;
    }
}
