using UnityEngine;

namespace SpinJump
{
    /// <summary>
    /// 弹跳的小球
    /// </summary>
    public class Sphere : MonoBehaviour
    {
        /// <summary>
        /// 是否存活
        /// </summary>
        public static bool Bo_alive = true;

        /// <summary>
        /// 连击数,每通过一层加的分数
        /// </summary>
        public static int Combo = 1;
    }
}
