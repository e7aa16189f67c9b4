using UnityEngine;
using UnityEngine.UI;

namespace SpinJump
{
    /// <summary>
    /// 分数文字: 显示当前分数, 或最高分
    /// </summary>
    public class ScoreLabel : MonoBehaviour
    {
        /// <summary>
        /// 是否显示最高分
        /// </summary>
        public bool Bo_record;

        void Update()
        {
            GetComponent<Text>().text = (Bo_record ? GameManager.Record : GameManager.Score).ToString();
        }
    }
}
