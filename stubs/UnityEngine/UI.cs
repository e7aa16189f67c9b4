// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): components keep their state and draw nothing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public interface ICanvasRaycastFilter { bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera); }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }
}

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }
    [Serializable]
    public class UnityEvent<T>
    {
        List<UnityAction<T>> listeners = new List<UnityAction<T>>();
        public void AddListener(UnityAction<T> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T> call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke(T arg) { foreach (var l in listeners.ToArray()) l(arg); }
    }
    public delegate void UnityAction();
    public delegate void UnityAction<T>(T arg);
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Material material;
    }
    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite, overrideSprite;
        public Type type;
        public float fillAmount = 1;
        public bool preserveAspect;
        /// <summary>
        /// Empty in this stub; Unity resizes the image's RectTransform to the sprite's pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }
    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        // 和 Unity 一样, 上层 CanvasGroup 的 interactable 也算
        public bool IsInteractable()
        {
            if (!interactable) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g != null && !g.interactable) return false;
            }
            return true;
        }
    }
    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        [SerializeField] bool m_IsOn;
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                // Only toggles under the group's own object are switched off, and allowSwitchOff
                // is never read, so a toggle can always be turned off; Unity uses the toggles
                // registered with the group wherever they sit, and keeps one on when
                // allowSwitchOff is false.
                if (value && group != null)
                    foreach (var other in group.transform.GetComponentsInChildren<Toggle>(true))
                        if (other != this && other.group == group) other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }
    public class ToggleGroup : Behaviour { public bool allowSwitchOff; }
    public class InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public int characterLimit;
        public Text textComponent;
        [SerializeField] string m_Text = "";
        public string text
        {
            get { return m_Text; }
            // characterLimit is ignored here and onValueChanged fires even when the text is
            // unchanged; Unity cuts the text to a positive characterLimit and returns early for an
            // unchanged value.
            set { m_Text = value ?? ""; if (textComponent != null) textComponent.text = m_Text; onValueChanged.Invoke(m_Text); }
        }
    }
    public class ScrollRect : MonoBehaviour
    {
        // 手指拖着内容走: 每个子物体一屏宽; 手指停下或松开, 速度归零 (不模拟惯性)
        void Update()
        {
            if (!horizontal || content == null || content.childCount < 2 || Input.touchCount == 0) return;
            var t = Input.GetTouch(0);
            velocity = t.phase == TouchPhase.Moved ? t.deltaPosition / Time.unscaledDeltaTime : Vector2.zero;
            if (t.deltaPosition.x != 0) horizontalNormalizedPosition -= t.deltaPosition.x / (Screen.width * (content.childCount - 1));
        }
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        public Transform content;
        public Vector2 velocity;
        public bool horizontal = true, vertical = true, inertia = true;
        [SerializeField] Vector2 m_Normalized;
        public float horizontalNormalizedPosition { get { return m_Normalized.x; } set { m_Normalized.x = Mathf.Clamp01(value); onValueChanged.Invoke(m_Normalized); } }
    }
    public class Canvas : Behaviour { public int sortingOrder; }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static EventSystem shared = new EventSystem();
        public static EventSystem current { get { return shared; } set { shared = value ?? shared; } }
        // host 的点击不落在 UI 上
        public bool IsPointerOverGameObject() => false;
        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}
