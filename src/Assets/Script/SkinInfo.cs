namespace SpinJump
{
    /// <summary>
    /// 皮肤信息
    /// </summary>
    public class SkinInfo
    {
        /// <summary>
        /// 皮肤编号
        /// </summary>
        public int Index { get; private set; }

        /// <summary>
        /// 皮肤价格
        /// </summary>
        public int Price { get; private set; }

        /// <summary>
        /// 是否未解锁
        /// </summary>
        public bool IsLock { get; set; }

        public SkinInfo(int index, int price, bool isLock)
        {
            Index = index;
            Price = price;
            IsLock = isLock;
        }
    }
}
