// The KnifeHitGameScene scene of 飞刀射击: the Title, Game, Finish, Setting and KnifeShop screens on one canvas,
// switched by SceneManager; the managers with their lists of placeholder sprites, sounds and prefabs.
using System.Linq;
using KnifeHit;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// KnifeNum sizes both the knife sprite keys and the shop's item row, and BossNum the boss
        /// keys: 8 gives Knife/0.png to Knife/7.png and shop items 0 to 7, and 5 gives Boss/0.png
        /// to Boss/4.png.
        /// </summary>
        const int KnifeNum = 8, BossNum = 5;

        static partial void RegisterKnifeHit()
        {
            Engine.RegisterScene("KnifeHitGameScene", KnifeHitGameScene);
        }

        static void KnifeHitGameScene()
        {
            MainCamera(new Vector3(0, 0, -10)).orthographicSize = 6.4f;
            var managers = Go("Managers", null, typeof(KnifeHit.GameManager));
            var sprites = managers.AddComponent<SpriteManager>();
            // Knife keys come first and boss keys follow, 13 keys in all, so the first boss sprite
            // sits at index 8.
            sprites.keys = Enumerable.Range(0, KnifeNum).Select(i => "Knife/" + i + ".png")
                .Concat(Enumerable.Range(0, BossNum).Select(i => "Boss/" + i + ".png")).ToArray();
            // Sprites are made from the keys in the same order, so keys[i] names sprites[i]; each
            // one is a new Sprite whose name is its key.
            sprites.sprites = sprites.keys.Select(Sprite).ToArray();
            var sounds = managers.AddComponent<SoundManager>();
            // AudioManager.PlaySound 的编号: 0 插中, 1 过关, 2 Boss 过关, 3 番茄, 4 撞刀
            sounds.keys = new[] { "Sound/Hit.wav", "Sound/LvSuccess.wav", "Sound/BossSuccess.wav", "Sound/Tomato.wav", "Sound/HitKnife.wav" };
            // Clips are built from the keys in order, so the numbering above holds for the sounds
            // array as well as the keys.
            sounds.sounds = sounds.keys.Select(Clip).ToArray();
            var prefabs = managers.AddComponent<PrefabManager>();
            prefabs.keys = new[] { "Circle.prefab", "Knife.prefab", "Tomato.prefab" };
            // Parallel to prefabs.keys: index 0 Circle, 1 Knife, 2 Tomato; the keys carry a
            // .prefab suffix that the prefab names do not.
            prefabs.prefabs = new[] { Engine.Prefab("Circle", KnifeHitCircle), Engine.Prefab("Knife", KnifeHitKnife), Engine.Prefab("Tomato", KnifeHitTomato) };
            // The SceneManager gets its screens only at the end, once every screen below has been
            // built.
            var scenes = managers.AddComponent<KnifeHit.SceneManager>();

            var canvas = Go("Canvas", null, typeof(Canvas)).transform;
            // Title is the only screen created active; the other four start hidden.
            var title = KnifeHitScreen<TitleScene>("Title", canvas, true);
            title.KnifeTran = KnifeHitImage("Knife", title.transform, "Knife/0.png").transform;
            Button("BtnStart", title.transform, title.ChangeToGame);
            Button("BtnSetting", title.transform, title.OpenSetting);
            Button("BtnKnifeShop", title.transform, title.OpenKnifeShop);

            var game = KnifeHitScreen<GameScene>("Game", canvas, false);
            game.gameObject.AddComponent<GameCtrl>();
            // This LvPoints object belongs to the game screen but is also handed to the finish
            // screen as its LvPoints.
            var points = Go("LvPoints", game.transform);
            // Five level point images named 0 to 4, all with the same sprite.
            game.LvPointsArray = Enumerable.Range(0, 5).Select(i => KnifeHitImage(i.ToString(), points.transform, "LvPoint.png")).ToArray();
            game.UIKnifeGroup = Go("UIKnifeGroup", game.transform).transform;
            KnifeHitImage("UIKnife", game.UIKnifeGroup, "UIKnife.png");

            var finish = KnifeHitScreen<FinishScene>("Finish", canvas, false);
            finish.LightTran1 = KnifeHitImage("Light1", finish.transform, "Light.png").transform;
            finish.LightTran2 = KnifeHitImage("Light2", finish.transform, "Light.png").transform;
            // The resurrect group holds the score, prompt, time circle and the continue and
            // decline buttons, so one CanvasGroup covers all of them.
            finish.ResurrectCG = Add<CanvasGroup>("Resurrect", finish.transform);
            var resurrect = finish.ResurrectCG.transform;
            finish.ScoreTran = Text("Score", resurrect).transform;
            finish.ContinueTran = Text("Continue", resurrect, "继续?").transform;
            finish.TimeCircle = KnifeHitImage("TimeCircle", resurrect, "TimeCircle.png");
            finish.BtnContinue = Button("BtnContinue", resurrect, finish.Resurrect).transform;
            finish.BtnNoResurrect = Button("BtnNoResurrect", resurrect, finish.NoResurrect).transform;
            finish.LvPoints = points;
            finish.FinishCG = Add<CanvasGroup>("FinishPanel", finish.transform);
            finish.TopTran = Go("Top", finish.FinishCG.transform).transform;
            finish.Bottom = Go("Bottom", finish.FinishCG.transform).transform;
            finish.BtnRestart = Button("BtnRestart", finish.Bottom, finish.Restart).transform;
            Button("BtnHome", finish.Bottom, finish.Home);

            var setting = KnifeHitScreen<SettingScene>("Setting", canvas, false);
            setting.SpOff = Sprite("Off.png");
            // The Image comes from the Button helper, which adds one to every button object.
            setting.ScreenShakeImg = Button("BtnScreenShake", setting.transform, setting.ScreenShakeSwitch).GetComponent<Image>();
            // On is element 0 and Off element 1 in both toggle arrays.
            setting.ScreenShakeObj = new[] { Text("On", setting.ScreenShakeImg.transform, "震动: 开").gameObject, Text("Off", setting.ScreenShakeImg.transform, "震动: 关").gameObject };
            setting.SoundImg = Button("BtnSound", setting.transform, setting.SoundSwitch).GetComponent<Image>();
            setting.SoundObj = new[] { Text("On", setting.SoundImg.transform, "声音: 开").gameObject, Text("Off", setting.SoundImg.transform, "声音: 关").gameObject };
            Button("BtnClose", setting.transform, setting.Close);

            var shop = KnifeHitScreen<KnifeShopScene>("KnifeShop", canvas, false);
            shop.KnifeLight = KnifeHitImage("KnifeLight", shop.transform, "Light.png").transform;
            shop.ShowKnifeImg = KnifeHitImage("ShowKnife", shop.transform, "Knife/0.png");
            shop.SRKnifeCollection = Add<ScrollRect>("SRKnifeCollection", shop.transform);
            // Content is made under the ScrollRect and set as its content; SRUpdate receives the
            // scroll position as a Vector2 on every change.
            shop.SRKnifeCollection.content = Go("Content", shop.SRKnifeCollection.transform).transform;
            shop.SRKnifeCollection.onValueChanged.AddListener(shop.SRUpdate);
            for (int i = 0; i < KnifeNum; i++)
            {
                var item = Add<UIKnife>(i.ToString(), shop.SRKnifeCollection.content);
                // Items are spaced two units apart along x: item 0 at 0, item 7 at 14.
                item.transform.localPosition = new Vector3(i * 2, 0, 0);
                // A null sprite leaves each shop knife image empty here.
                item.KnifeImg = KnifeHitImage("KnifeImg", item.transform, null);
            }
            shop.Pref_Points = KnifeHitImage("Points", shop.transform, "Point.png");
            shop.Btn_BuyKnife = Button("BtnBuyKnife", shop.transform, shop.BuyKnife).gameObject;
            Text("Price", shop.Btn_BuyKnife.transform, "300");
            shop.TomatoTip = Text("TomatoTip", shop.transform, "番茄不足").gameObject;
            // The tomato tip starts hidden.
            shop.TomatoTip.SetActive(false);
            Button("BtnClose", shop.transform, shop.Close);

            // Screen order here is title, game, finish, setting, shop; each is a
            // SpinJump.SceneCtrl.
            scenes.Scenes = new SpinJump.SceneCtrl[] { title, game, finish, setting, shop };
        }

        static T KnifeHitScreen<T>(string name, Transform canvas, bool active) where T : SpinJump.SceneCtrl
        {
            // The object is still active when T is added, so T's Awake runs here even for screens
            // that are then hidden; the CanvasGroup is added first and is already present by then.
            var screen = Go(name, canvas, typeof(CanvasGroup)).AddComponent<T>();
            screen.gameObject.SetActive(active);
            return screen;
        }

        static Image KnifeHitImage(string name, Transform parent, string sprite)
        {
            var image = Add<Image>(name, parent);
            // Without a sprite name the Image keeps no sprite, as the shop's knife images do.
            if (sprite != null) image.sprite = Sprite(sprite);
            return image;
        }

        // 圆盘: 在 GameCtrl 下方的高处, 材质带受击闪白的 _Range
        static void KnifeHitCircle(GameObject go)
        {
            go.transform.localPosition = new Vector3(0, 2, 0);
            var circle = go.AddComponent<Circle>();
            circle.CircleImg = go.AddComponent<SpriteRenderer>();
            circle.CircleImg.sprite = Sprite("Circle.png");
            // The material is new and named Circle, with no shader given.
            circle.CircleImg.sharedMaterial = Material("Circle");
        }

        // 飞刀: 等在屏幕下方
        static void KnifeHitKnife(GameObject go)
        {
            go.transform.localPosition = new Vector3(0, -3.4f, 0);
            // No sprite is set on the knife's renderer here.
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<Knife>();
        }

        // 番茄: 爆开的汁和两半果肉平时藏着
        static void KnifeHitTomato(GameObject go)
        {
            go.AddComponent<SpriteRenderer>().sprite = Sprite("Tomato.png");
            var tomato = go.AddComponent<Tomato>();
            tomato.SRExplode = Add<SpriteRenderer>("Explode", go.transform);
            tomato.SRExplode.sprite = Sprite("TomatoExplode.png");
            // Hiding the explosion also hides both pieces, which are its children.
            tomato.SRExplode.gameObject.SetActive(false);
            tomato.RbPieces1 = Add<Rigidbody2D>("Pieces1", tomato.SRExplode.transform);
            tomato.RbPieces2 = Add<Rigidbody2D>("Pieces2", tomato.SRExplode.transform);
            // Both pieces fall at five times normal gravity.
            tomato.RbPieces1.gravityScale = tomato.RbPieces2.gravityScale = 5;
        }
    }
}
