/// <summary>
/// 启动器
/// </summary>
public static class Luncher
{
    //是否可以切换游戏
    public static bool CanGameSwitch;
}
