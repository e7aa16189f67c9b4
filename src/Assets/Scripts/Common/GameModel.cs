/// <summary>
/// 游戏模式: 关卡(冒险、计时)与无尽
/// </summary>
public enum GameModel
{
    LEVEL,
    ENDLESS,
    ADVENTURE = LEVEL,
    TIME = LEVEL,
}
