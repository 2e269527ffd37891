using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Google Play Games achievements of the game.
/// </summary>
public class GoogleSdk : MonoBehaviour
{
    public static GoogleSdk instance;
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Reports the start-game achievement as complete.
    /// </summary>
    public void StartGameUnlockAnAchieve()
    {
        PlayGamesPlatform.Instance.ReportProgress(GPGSIds.achievement, 100.0, (bool success) =>
        {
            Debug.Log("StartGameUnlockAnAchieve:" + success);
        });
    }
}
