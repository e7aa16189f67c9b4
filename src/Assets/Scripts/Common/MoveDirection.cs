/// <summary>
/// 障碍移动方向
/// </summary>
public enum MoveDirection
{
    /// <summary>
    /// Members take the default values 0 through 12 in declared order.
    /// </summary>
    right,
    left,
    up,
    down,
    leftRight,
    upDown,
    leftUp,
    leftDown,
    rightUp,
    rightDown,
    leftDown_RightUp,
    leftUp_RightDown,
    rotate,
}
