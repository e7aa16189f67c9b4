/*
 * Small helpers. AlphaTo fades a GameObject with a DOTween float tween whose target is that
 * GameObject, so DoTweenKill(go) stops it. SetAlpha writes to the first of five colour-carrying
 * components it finds, and SetX and SetLocalX change one coordinate.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 工具函数
/// </summary>
public static class Util
{
    /// <summary>
    /// Static readonly copies of the Unity direction constants.
    /// </summary>
    public static readonly Vector3 Vector3Back = Vector3.back;
    public static readonly Vector3 Vector3Right = Vector3.right;
    public static readonly Vector3 Vector3Up = Vector3.up;

    /// <summary>
    /// 透明度渐变(精灵、文字或渲染器),完成后回调
    /// </summary>
    public static void AlphaTo(GameObject go, float from, float to, float time, System.Action callback = null)
    {
        // The start alpha is applied right away, so no frame shows the old alpha before the
        // tween's first update.
        float alpha = from;
        SetAlpha(go, alpha);
        // SetUpdate(true) makes the fade ignore Time.timeScale, so it still runs while the game is
        // paused with a timeScale of 0.
        DOTween.To(() => alpha, x => { alpha = x; SetAlpha(go, alpha); }, to, time)
            .SetTarget(go)
            .SetUpdate(true)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                //物体已销毁则不再回调
                if (go != null && callback != null)
                {
                    // Runs only when the tween completes; a tween stopped by DoTweenKill never
                    // calls back.
                    callback();
                }
            });
    }

    /// <summary>
    /// 设置透明度
    /// </summary>
    static void SetAlpha(GameObject go, float alpha)
    {
        // Unity's == null is also true for a destroyed object, so a fade on a destroyed object
        // does nothing.
        if (go == null)
        {
            return;
        }

        // Checks in order: tk2d sprite, SpriteRenderer, TextMesh, UI Text, then any Renderer, and
        // the first match wins. A SpriteRenderer is therefore faded through its colour, not its
        // material.
        tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
        if (sprite != null)
        {
            Color color = sprite.color;
            color.a = alpha;
            sprite.color = color;
            return;
        }

        SpriteRenderer spriteRenderer = go.GetComponent<SpriteRenderer>();
        if (spriteRenderer != null)
        {
            Color color = spriteRenderer.color;
            color.a = alpha;
            spriteRenderer.color = color;
            return;
        }

        TextMesh textMesh = go.GetComponent<TextMesh>();
        if (textMesh != null)
        {
            Color color = textMesh.color;
            color.a = alpha;
            textMesh.color = color;
            return;
        }

        Text text = go.GetComponent<Text>();
        if (text != null)
        {
            Color color = text.color;
            color.a = alpha;
            text.color = color;
            return;
        }

        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer != null)
        {
            // Reading renderer.material gives this renderer its own material instance, so other
            // objects that share the material are not faded.
            Color color = renderer.material.color;
            color.a = alpha;
            renderer.material.color = color;
        }
    }

    /// <summary>
    /// 设置position.x
    /// </summary>
    public static void SetX(this Transform transform, float x)
    {
        // Vector3 is a struct, so it is copied, changed and assigned back.
        Vector3 position = transform.position;
        position.x = x;
        transform.position = position;
    }

    /// <summary>
    /// 设置localPosition.x
    /// </summary>
    public static void SetLocalX(this Transform transform, float x)
    {
        Vector3 position = transform.localPosition;
        position.x = x;
        transform.localPosition = position;
    }

    /// <summary>
    /// 停止物体上的DOTween动画
    /// </summary>
    public static void DoTweenKill(GameObject go)
    {
        DOTween.Kill(go);
    }
}
