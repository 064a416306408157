/// <summary>
/// Holds static state shared across scenes. CGame resets lives and score each game, CLog raises the
/// high score in memory, and CGameover loads and saves it.
/// </summary>
public static class CGlobal
{
    public static int m_nHighScore;
    public static int m_nGameMode;
    public static int m_nLives;
    public static int m_nScore;
}
