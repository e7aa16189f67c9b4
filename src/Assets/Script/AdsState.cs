namespace SpinJump
{
    /// <summary>
    /// 广告状态
    /// </summary>
    public enum AdsState
    {
        None,
        All,
        Ads,
    }
}
