/*
 * Sends level completion times to leaderboards and opens the leaderboard UI through Unity's Social
 * API, each only once the local user is signed in. Authenticate runs the action at once if the
 * user is already signed in, otherwise after a successful sign-in; when sign-in fails the action
 * is dropped and only the result is logged.
 */
using UnityEngine;

/// <summary>
/// 排行榜
/// </summary>
public class GameCenterMgr : MonoSingleton<GameCenterMgr>
{
    //各关卡排行榜ID
    public const string LevelLeaderboardID = "YOUR_LEVEL_{0}_LEADERBOARD_ID";

    /// <summary>
    /// 上传关卡通关用时
    /// </summary>
    public void UploadLevelRanks(int level, float time)
    {
        //排行榜以百分之一秒计
        long score = (long)(time * 100);
        // 12.345 s is cast to 1234, dropping the remaining fraction; level 3 fills the {0} slot
        // with 3.
        string leaderboardID = string.Format(LevelLeaderboardID, level);
        Authenticate(() =>
        {
            Social.ReportScore(score, leaderboardID, success =>
            {
                Debug.Log("ReportScore " + leaderboardID + " : " + success);
            });
        });
    }

    /// <summary>
    /// 显示排行榜
    /// </summary>
    public void ShowLeaderboardUI()
    {
        Authenticate(() =>
        {
            Social.ShowLeaderboardUI();
        });
    }

    /// <summary>
    /// 登录后执行
    /// </summary>
    void Authenticate(System.Action action)
    {
        if (Social.localUser.authenticated)
        {
            action();
            return;
        }
        Social.localUser.Authenticate(success =>
        {
            Debug.Log("Authenticate : " + success);
            if (success)
            {
                action();
            }
        });
    }
}
