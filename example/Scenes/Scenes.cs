// The scene and prefab builders the host registers, and the small helpers they share. A builder creates what
// the scripts expect to find, as a Unity scene file would; it holds no game logic.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        public static void RegisterAll()
        {
            // ComposeGameMenu is registered directly; the other games register through partial
            // methods, and a call to one whose body exists nowhere does nothing.
            Engine.RegisterScene("ComposeGameMenu", ComposeGameMenu);
            RegisterEightNote();
            RegisterBallJump();
            RegisterSpinJump();
            RegisterKnifeHit();
            RegisterJump();
        }

        // 每个游戏的 builder 在它自己的文件里
        static partial void RegisterEightNote();
        static partial void RegisterBallJump();
        static partial void RegisterSpinJump();
        static partial void RegisterKnifeHit();
        static partial void RegisterJump();

        // 一个物体, 挂在 parent 下, 带上这些组件
        public static GameObject Go(string name, Transform parent = null, params Type[] components)
        {
            var go = new GameObject(name);
            // With worldPositionStays false the new object keeps its default local transform, so
            // it sits at the parent's origin.
            if (parent != null) go.transform.SetParent(parent, false);
            // Components are added in the order given; with none given the loop does nothing.
            foreach (var t in components) go.AddComponent(t);
            return go;
        }

        /// <summary>
        /// Each call creates a separate object with the given name and returns the component on it.
        /// </summary>
        public static T Add<T>(string name, Transform parent = null) where T : Component => Go(name, parent).AddComponent<T>();

        public static Button Button(string name, Transform parent, UnityAction onClick = null)
        {
            // Every button object gets an Image first; callers such as the setting screen fetch it
            // with GetComponent<Image>.
            var go = Go(name, parent, typeof(Image));
            var button = go.AddComponent<Button>();
            if (onClick != null) button.onClick.AddListener(onClick);
            return button;
        }

        public static Text Text(string name, Transform parent, string text = "")
        {
            var label = Add<Text>(name, parent);
            label.text = text;
            return label;
        }

        public static Camera MainCamera(Vector3 position)
        {
            var cam = Add<Camera>("Main Camera");
            // The MainCamera tag is what Camera.main looks for.
            cam.tag = "MainCamera";
            cam.transform.position = position;
            cam.gameObject.AddComponent<AudioListener>();
            return cam;
        }

        // 缺少的美术资源: 空白占位, 名字是资源的名字
        public static Sprite Sprite(string name) => new Sprite { name = name };
        public static AudioClip Clip(string name) => new AudioClip { name = name };
        public static Material Material(string name) => new Material((Shader)null) { name = name };
    }
}
