/*
 * Extension methods for Transform, Rigidbody, Text, Image and Material that change one component
 * of a vector or colour. Each reads the current value, builds a new Vector3 or Color with one
 * component replaced or offset, and assigns the whole value back. This is needed because these
 * properties return struct copies, and setting a field on a copy would not reach the object. The
 * other components keep the values they have at the moment of the call.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
namespace SpinJump
{
    /// <summary>
    /// 设置对象XYZ的值函数
    /// </summary>
    public static class DateSetting
    {

        /// <summary>
        /// 传入localPosition.y的移动距离
        /// </summary>
        public static void AddLocalPositionY(this Transform transform, float y)
        {
            // Adds rather than sets, in the parent's space: with localPosition (2, 3, 0),
            // AddLocalPositionY(1.5f) gives (2, 4.5, 0).
            Vector3 position = new Vector3(transform.localPosition.x,
                transform.localPosition.y + y, transform.localPosition.z);
            transform.localPosition = position;
        }

        /// <summary>
        /// 设置localPosition.x
        /// </summary>
        public static void SetLocalPositionX(this Transform transform, float x)
        {
            // Local setters work in the parent's space, so the same value lands at a different
            // world position under a moved, rotated or scaled parent.
            Vector3 position = new Vector3(x,
                transform.localPosition.y, transform.localPosition.z);
            transform.localPosition = position;
        }

        /// <summary>
        /// 设置localPosition.Y
        /// </summary>
        public static void SetLocalPositionY(this Transform transform, float y)
        {
            Vector3 position = new Vector3(transform.localPosition.x,
                y, transform.localPosition.z);
            transform.localPosition = position;
        }

        /// <summary>
        /// 设置localPosition.Z
        /// </summary>
        public static void SetLocalPositionZ(this Transform transform, float z)
        {
            Vector3 position = new Vector3(transform.localPosition.x,
                transform.localPosition.y, z);
            transform.localPosition = position;
        }

        /// <summary>
        /// 设置postion.X
        /// </summary>
        public static void SetPositionX(this Transform transform, float x)
        {
            // World-space setter: Unity converts the new world position back to a local one
            // through the parent, so under a rotated parent all three local axes may change.
            Vector3 position = new Vector3(x,
                transform.position.y, transform.position.z);
            transform.position = position;
        }

        /// <summary>
        /// 设置postion.Y
        /// </summary>
        public static void SetPositionY(this Transform transform, float y)
        {
            Vector3 position = new Vector3(transform.position.x,
                y, transform.position.z);
            transform.position = position;
        }

        /// <summary>
        /// 设置postion.Z
        /// </summary>
        public static void SetPositionZ(this Transform transform, float z)
        {
            Vector3 position = new Vector3(transform.position.x,
                transform.position.y, z);
            transform.position = position;
        }

        /// <summary>
        /// 设置localEulerAngles.X
        /// </summary>
        public static void SetLocalEulerAnglesX(this Transform transform, float x)
        {
            // localEulerAngles is derived from the stored rotation when read, so the untouched
            // axes can come back as equivalent angles in 0–360 rather than the values last
            // written. For example, a y of -90 reads back as 270.
            Vector3 position = new Vector3(x,
                transform.localEulerAngles.y, transform.localEulerAngles.z);
            transform.localEulerAngles = position;
        }

        /// <summary>
        /// 设置localEulerAngles.Y
        /// </summary>
        public static void SetLocalEulerAnglesY(this Transform transform, float y)
        {
            Vector3 position = new Vector3(transform.localEulerAngles.x,
                y, transform.localEulerAngles.z);
            transform.localEulerAngles = position;
        }

        /// <summary>
        /// 设置localEulerAngles.Z
        /// </summary>
        public static void SetLocalEulerAnglesZ(this Transform transform, float z)
        {
            Vector3 position = new Vector3(transform.localEulerAngles.x,
                transform.localEulerAngles.y, z);
            transform.localEulerAngles = position;
        }

        /// <summary>
        /// 设置EulerAngles.X
        /// </summary>
        public static void SetEulerAnglesX(this Transform transform, float x)
        {
            // Same read-modify-write on world rotation. The unchanged axes are re-derived from the
            // current rotation and may come back as different but equivalent angles.
            Vector3 position = new Vector3(x,
                transform.eulerAngles.y, transform.eulerAngles.z);
            transform.eulerAngles = position;
        }

        /// <summary>
        /// 设置EulerAngles.Y
        /// </summary>
        public static void SetEulerAnglesY(this Transform transform, float y)
        {
            Vector3 position = new Vector3(transform.eulerAngles.x,
                y, transform.eulerAngles.z);
            transform.eulerAngles = position;
        }

        /// <summary>
        /// 设置EulerAngles.Z
        /// </summary>
        public static void SetEulerAnglesZ(this Transform transform, float z)
        {
            Vector3 position = new Vector3(transform.eulerAngles.x,
                transform.eulerAngles.y, z);
            transform.eulerAngles = position;
        }

        /// <summary>
        /// 设置localscale.X
        /// </summary>
        public static void SetLocalScaleX(this Transform transform, float x)
        {
            // Only localScale is touched; a value of 0 flattens the object on that axis.
            Vector3 position = new Vector3(x,
                transform.localScale.y, transform.localScale.z);
            transform.localScale = position;
        }

        /// <summary>
        /// 设置localscale.Y
        /// </summary>
        public static void SetLocalScaleY(this Transform transform, float y)
        {
            Vector3 position = new Vector3(transform.localScale.x,
                y, transform.localScale.z);
            transform.localScale = position;
        }

        /// <summary>
        /// 设置localscale.Z
        /// </summary>
        public static void SetLocalScaleZ(this Transform transform, float z)
        {
            Vector3 position = new Vector3(transform.localScale.x,
                transform.localScale.y, z);
            transform.localScale = position;
        }

        /// <summary>
        /// 设置velocity.X
        /// </summary>
        public static void SetVelocityX(this Rigidbody rigidbody, float x)
        {
            // Overwrites one velocity axis and discards whatever physics had built up on it. For
            // example, SetVelocityY(0) stops vertical motion but keeps horizontal speed.
            Vector3 position = new Vector3(x,
                rigidbody.velocity.y, rigidbody.velocity.z);
            rigidbody.velocity = position;
        }

        /// <summary>
        /// 设置velocity.Y
        /// </summary>
        public static void SetVelocityY(this Rigidbody rigidbody, float y)
        {
            Vector3 position = new Vector3(rigidbody.velocity.x,
                y, rigidbody.velocity.z);
            rigidbody.velocity = position;
        }

        /// <summary>
        /// 设置velocity.Z
        /// </summary>
        public static void SetVelocityZ(this Rigidbody rigidbody, float z)
        {
            Vector3 position = new Vector3(rigidbody.velocity.x,
                rigidbody.velocity.y, z);
            rigidbody.velocity = position;
        }

        /// <summary>
        /// 让刚体在X增加固定量
        /// </summary>
        public static void AddVelocityX(this Rigidbody rigidbody, float x)
        {
            // Adds straight to the current velocity, ignoring mass and force modes: with velocity
            // (1, 2, 3), AddVelocityX(4) gives (5, 2, 3).
            Vector3 position = new Vector3(rigidbody.velocity.x + x,
                rigidbody.velocity.y, rigidbody.velocity.z);
            rigidbody.velocity = position;
        }

        /// <summary>
        /// 让刚体在Y增加固定量
        /// </summary>
        public static void AddVelocityY(this Rigidbody rigidbody, float y)
        {
            Vector3 position = new Vector3(rigidbody.velocity.x,
                rigidbody.velocity.y + y, rigidbody.velocity.z);
            rigidbody.velocity = position;
        }

        /// <summary>
        /// 让刚体在Z增加固定量
        /// </summary>
        public static void AddVelocityZ(this Rigidbody rigidbody, float z)
        {
            Vector3 position = new Vector3(rigidbody.velocity.x,
                rigidbody.velocity.y, rigidbody.velocity.z + z);
            rigidbody.velocity = position;
        }


        /// <summary>
        /// 设置文本透明度
        /// </summary>
        public static void SetTextA(this Text text, float a)
        {
            // Only alpha changes; r, g and b are copied from the current colour, so 0 hides the
            // text without losing its tint.
            Color tempColor = new Color(text.color.r, text.color.g,
                text.color.b, a);
            text.color = tempColor;
        }

        /// <summary>
        /// 设置图片透明度
        /// </summary>
        public static void SetImageA(this Image image, float a)
        {
            // Same alpha-only change for an Image; as with any Color, alpha is expected in 0 to 1.
            Color tempColor = new Color(image.color.r, image.color.g,
                                   image.color.b, a);
            image.color = tempColor;
        }

        /// <summary>
        /// 设置材质透明度
        /// </summary>
        public static void SetColorA(this Material matrial, float a)
        {
            // Material.color reads and writes the material's main colour property; alpha has a
            // visible effect only if the shader uses it for transparency.
            Color tempColor = new Color(matrial.color.r, matrial.color.g,
                                   matrial.color.b, a);
            matrial.color = tempColor;
        }
    }
}
