/*
 * Holds a static table from key to sprite, filled in Awake from parallel inspector arrays. Load
 * returns the sprite for a key, such as the "Boss/{id}.png" keys that Circle uses, or null if the
 * key is absent.
 */
using UnityEngine;
using System.Collections;

namespace KnifeHit
{
    public class SpriteManager : MonoBehaviour
    {
        public static SpriteManager Instance;
        static Hashtable Sprites = new Hashtable();

        public const string FileName = "SpriteList";
        public const string Filter = "jpg|png";
        public Sprite[] sprites;
        public string[] keys;

        void Awake()
        {
            Instance = this;
            Init();
        }

        public void Init()
        {
            for (int i = 0; i < sprites.Length; i++)
            {
                // keys[i] names sprites[i]. keys must be at least as long as sprites, and a
                // repeated key keeps the later sprite.
                Sprites[keys[i]] = sprites[i];
            }
        }

        public static Sprite[] GetAll()
        {
            Sprite[] all = new Sprite[Sprites.Count];
            int index = 0;
            foreach (Sprite sprite in Sprites.Values)
            {
                all[index++] = (sprite);
            }

            return all;
        }

        public static Sprite Load(string key)
        {
            return ((Sprite)Sprites[(key)]);
        }
    }
}
