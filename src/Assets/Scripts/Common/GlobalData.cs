/// <summary>
/// 全局数据
/// </summary>
public static class GlobalData
{
    //当前游戏模式
    public static GameModel gameMode = GameModel.LEVEL;
    //当前关卡
    public static int curLevel;

    //已解锁的关卡
    public static int unLockNum;
    /// <summary>
    /// Each mirrors the PlayerPrefs key of the same number: 1 is unlocked, 0 is locked.
    /// </summary>
    public static int unLockNum1;
    public static int unLockNum2;
    public static int unLockNum3;

    //复活次数
    public static int reviveTimes;
    //生命数
    public static int health;
    //护盾数
    public static int shield;
    //看广告复活的次数
    public static int watchADSTimes;
    public static int watchAdM4399;

    //是否已经进过游戏(1:是)
    public static int isBafenFirst;
}
