namespace BallJump
{
    /// <summary>
    /// 地图走向
    /// </summary>
    public enum MapType
    {
        /// <summary>
        /// An unset field of this type reads as Custom, value 0.
        /// </summary>
        Custom,
        Left,
        Right,
    }
}
