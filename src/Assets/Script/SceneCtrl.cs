/*
 * Base for UI panels that fade in over 0.2 s when opened, switch off at once when closed, and
 * accept pointer raycasts only while fully opaque.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SpinJump {
    /// <summary>
    /// 控制场景子集UI界面
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public class SceneCtrl : MonoBehaviour, ICanvasRaycastFilter {
        [HideInInspector]
        public CanvasGroup cg;

        /// <summary>
        /// 是否忽略点击,当ui透明时返回false实现忽略点击功能
        /// </summary>
        /// <param name="sp"></param>
        /// <param name="eventCamera"></param>
        /// <returns></returns>
        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) {
            // Exact equality with 1 lets clicks pass through during the fade-in; they are caught
            // only once it finishes.
            return CG.alpha == 1;
        }

        /// <summary>
        /// Fetches the CanvasGroup lazily and adds one if none exists.
        /// </summary>
        public CanvasGroup CG {
            get {
                if (cg == null) {
                    cg = GetComponent<CanvasGroup>();
                }
                if (cg == null) {
                    cg = gameObject.AddComponent<CanvasGroup>();
                }

                return cg;
            }
        }

        /// <summary>
        /// 打开场景
        /// </summary>
        public virtual void OpenScene() {
            // Killing tweens before resetting alpha keeps an earlier fade from finishing on top of
            // the new one.
            CG.DOKill();
            CG.alpha = 0;
            gameObject.SetActive(true);
            CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        }

        /// <summary>
        /// 关闭场景
        /// </summary>
        public virtual void CloseScene() {
            gameObject.SetActive(false);
        }
    }
}
