/*
 * Lists the direction kinds a map piece can have; none is the zero value.
 */
namespace BallJump
{
    /// <summary>
    /// 地图块的方向类型
    /// </summary>
    public enum MapCloneType
    {
        none,
        left,
        right,
        middle,
        both,
    }
}
