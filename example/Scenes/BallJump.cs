// 球球跳 Ball Jump: the scene BallJumpScene (GameControl with UIManager, AudioManager and AdsManager, the camera
// with the music's AudioSource, the ball, the canvas, the map, boost and tip prefabs) and the UI prefabs
// BallJump/UI/BgUI, MenuUI, PlayUI and SkinUI that UIManager loads.
using System;
using BallJump;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Layer 8 is given to every wall, and as the mask 1 &lt;&lt; 8 = 256 it is also the ball's
        /// rayLayer, so the two change together.
        /// </summary>
        const int WallLayer = 8;

        static partial void RegisterBallJump()
        {
            Engine.RegisterScene("BallJumpScene", BallJumpScene);
            // BgUI has no builder of its own: it is just a panel with its background image and a
            // BgUIPanel.
            Engine.RegisterPrefab("BallJump/UI/BgUI", () => Panel<BgUIPanel>("BgUI"));
            Engine.RegisterPrefab("BallJump/UI/MenuUI", BallJumpMenuUI);
            Engine.RegisterPrefab("BallJump/UI/PlayUI", BallJumpPlayUI);
            Engine.RegisterPrefab("BallJump/UI/SkinUI", BallJumpSkinUI);
        }

        // 地图皮肤 i 的颜色: [0] 背景色, [1] 地图色
        static Color[] BallJumpColors(int i)
        {
            // The hue angle is i twenty-fourths of a full turn. The three channels are cosines
            // 2.09 and 4.19 radians apart, a third and two thirds of a turn, so each stays between
            // 0.1 and 1 and index 24 repeats index 0. For i = 0 the map colour is about (1, 0.325,
            // 0.325), and the background, a quarter of it, is about (0.25, 0.08, 0.08).
            float h = i / 24f * 2 * Mathf.PI;
            var map = new Color(0.55f + 0.45f * Mathf.Cos(h), 0.55f + 0.45f * Mathf.Cos(h - 2.09f), 0.55f + 0.45f * Mathf.Cos(h - 4.19f));
            return new[] { new Color(map.r * 0.25f, map.g * 0.25f, map.b * 0.25f), map };
        }

        static void BallJumpScene()
        {
            // The scene opens with map skin 0: its dark colour fills the camera background and its
            // bright one tints the map material.
            Color[] colors = BallJumpColors(0);
            var cam = MainCamera(new Vector3(0, 9, -1.01f));
            cam.orthographicSize = 12.8f;
            cam.backgroundColor = colors[0];
            // The looping music source sits on the camera and is handed to AudioManager as
            // bgm_Audio; the other source sits on GameControl.
            var music = cam.gameObject.AddComponent<AudioSource>();
            music.loop = true;

            var canvas = Go("Canvas", null, typeof(Canvas));
            var mapMat = Material("Map");
            mapMat.color = colors[1];

            var ballGo = Go("Player", null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(TrailRenderer));
            ballGo.tag = "Player";
            ballGo.transform.position = new Vector3(0, 0.9f, -0.5f);
            ballGo.GetComponent<SpriteRenderer>().sprite = Sprite("Ball_0");
            ballGo.AddComponent<CircleCollider2D>().radius = 0.4f;
            var ball = ballGo.AddComponent<Ball>();
            ball.psLeft = Add<ParticleSystem>("PsLeft", ballGo.transform);
            ball.psRight = Add<ParticleSystem>("PsRight", ballGo.transform);
            ball.rayLayer = 1 << WallLayer;
            ball.cameraEffect = Color.white;

            // One object carries UIManager, GameControl, AudioManager and AdsManager. The fields
            // set below link them to the canvas, the music, the ball, the map material and the
            // Maps parent.
            var go = Go("GameControl", null, typeof(UIManager), typeof(GameControl), typeof(AudioManager), typeof(AdsManager));
            go.GetComponent<UIManager>().canvas = canvas.transform;
            var audio = go.GetComponent<AudioManager>();
            audio.bgm_Audio = music;
            audio.other_Audio = go.AddComponent<AudioSource>();
            var gc = go.GetComponent<GameControl>();
            gc.ball = ballGo;
            gc.mapMat = mapMat;
            gc.mapParent = Go("Maps").transform;

            // 地图块: 地板 (MapColliderCtrol) 和墙; 加速地图的第一个子物体是 "Add" 地板
            Func<string, MapCloneType, float[], Transform> map = (name, type, walls) => Engine.Prefab(name, m =>
            {
                // Each piece gets a MapInfo with its clone type and a floor 9 wide and 0.4 thick,
                // centred 0.3 up. Null walls mark the boost piece: its floor is named AddFloor and
                // it returns before getting MapColliderCtrol or walls. An empty array gives a full
                // floor with no walls.
                var info = m.AddComponent<MapInfo>();
                info.mapCloneType = type;
                var floor = Go(walls == null ? "AddFloor" : "Floor", m.transform);
                floor.transform.localPosition = new Vector3(0, 0.3f, 0);
                floor.AddComponent<BoxCollider2D>().size = new Vector2(9, 0.4f);
                if (walls == null) return;
                floor.AddComponent<MapColliderCtrol>().mapInfo = info;
                // Each wall is 0.2 wide and 1.2 tall, centred 1.1 up at the given x, so x = ±4.2
                // stands just inside the floor ends at ±4.5.
                foreach (float x in walls)
                {
                    var wall = Go("Wall", m.transform);
                    wall.layer = WallLayer;
                    wall.transform.localPosition = new Vector3(x, 1.1f, 0);
                    wall.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 1.2f);
                }
            }).transform;
            // Each of the seven pieces is built once. MapAdd shares the middle type but has no
            // walls, and MapAuto is MapBoth with a renamed floor.
            Transform both = map("MapBoth", MapCloneType.both, new[] { -4.2f, 4.2f }), none = map("MapNone", MapCloneType.none, new float[0]),
                left = map("MapLeft", MapCloneType.left, new[] { -4.2f }), right = map("MapRight", MapCloneType.right, new[] { 4.2f }),
                middle = map("MapMiddle", MapCloneType.middle, new[] { 0f }), add = map("MapAdd", MapCloneType.middle, null),
                auto = map("MapAuto", MapCloneType.both, new[] { -4.2f, 4.2f });
            auto.GetChild(0).name = "AutoFloor"; // 悬挂: 球站上去再离开, 它就掉落
            var kinds = new[] { both, none, left, right, middle };
            gc.maps = new Transform[40];
            // Slots 9, 18, 27 and 36 get the boost piece, and slots 5, 14, 23 and 32 get the
            // falling-floor piece. The rest cycle through kinds by i % 5. Slot 0 is kept off the
            // boost rule by i > 0 and gets both; slot 10 also gets both, since 10 % 9 = 1 and 10 %
            // 5 = 0.
            for (int i = 0; i < 40; i++) gc.maps[i] = i % 9 == 0 && i > 0 ? add : i % 9 == 5 ? auto : kinds[i % 5];
            // ConvertAll over a zero-filled array just repeats one piece: 9 lefts, 12 rights, 6
            // boths and 8 nones.
            gc.leftMaps = Array.ConvertAll(new int[9], _ => left);
            gc.rightMaps = Array.ConvertAll(new int[12], _ => right);
            gc.bothMaps = Array.ConvertAll(new int[6], _ => both);
            gc.noneMaps = Array.ConvertAll(new int[8], _ => none);

            // The tip text shares the map material instance with the map pieces, so a colour set
            // on it reaches both.
            gc.TipsText = Engine.Prefab("TipsText", t => { t.AddComponent<TextMesh>(); t.AddComponent<TipText>().mapMat = mapMat; });
            // EffectImg is only a template handed to AddSpeedEffect as effectImg; it is not stored
            // on GameControl.
            var trace = Engine.Prefab("EffectImg", e => e.AddComponent<SpriteRenderer>().sprite = Sprite("effect_img"));
            gc.addSpeedEffect = Engine.Prefab("AddSpeedEffect", e => e.AddComponent<AddSpeedEffect>().effectImg = trace);
            gc.addSpeedEffecChild = Engine.Prefab("AddSpeedEffectChild", e => e.AddComponent<SpriteRenderer>().sprite = Sprite("effect_circle"));
        }

        /// <summary>
        /// The background sprite name is the lower-cased panel name plus _bg, so MenuUI uses
        /// menuui_bg.
        /// </summary>
        static GameObject Panel<T>(string name) where T : Component
        {
            var go = Go(name, null, typeof(Image), typeof(T));
            go.GetComponent<Image>().sprite = Sprite(name.ToLower() + "_bg");
            return go;
        }

        /// <summary>
        /// Every such button sits at x 280. Without an explicit sprite, the name minus Btn is
        /// lower-cased, so SkinBtn uses btn_skin and NoAdsBtn uses btn_noads.
        /// </summary>
        static Button BallJumpButton(string name, Transform parent, float y, string sprite = null)
        {
            var b = Button(name, parent);
            b.transform.localPosition = new Vector3(280, y, 0);
            b.GetComponent<Image>().sprite = Sprite(sprite ?? "btn_" + name.Replace("Btn", "").ToLower());
            return b;
        }

        static GameObject BallJumpMenuUI()
        {
            var go = Panel<MenuUIPanel>("MenuUI");
            var menu = go.GetComponent<MenuUIPanel>();
            menu.audioCustomSprite = Sprite("btn_audio");
            menu.audioMuteSprite = Sprite("btn_audio_mute");
            menu.musicSprite = Sprite("btn_music");
            menu.musicMuteSprite = Sprite("btn_music_mute");
            // The unlock badge is a child of the skin button and starts disabled.
            var tip = Add<Image>("UnlockTip", BallJumpButton("SkinBtn", go.transform, 500).transform);
            tip.sprite = Sprite("skin_new");
            tip.enabled = false;
            BallJumpButton("NoAdsBtn", go.transform, 350);
            // The audio and music buttons start on the unmuted sprites, and these three buttons
            // share y -123.
            BallJumpButton("AudioBtn", go.transform, -123).GetComponent<Image>().sprite = menu.audioCustomSprite;
            BallJumpButton("MusicBtn", go.transform, -123).GetComponent<Image>().sprite = menu.musicSprite;
            BallJumpButton("SettingBtn", go.transform, -123);
            // The best score is a Text child of the HightestScore image, starting at 0.
            Text("Text", Add<Image>("HightestScore", go.transform).transform, "0");
            menu.animImages = new[] { Add<Image>("Arrow0", go.transform), Add<Image>("Arrow1", go.transform) };
            // Arrow sprites take the lower-cased object names, arrow0 and arrow1.
            foreach (var arrow in menu.animImages) arrow.sprite = Sprite(arrow.name.ToLower());
            return go;
        }

        static GameObject BallJumpPlayUI()
        {
            var go = Panel<PlayUIPanel>("PlayUI");
            // The score text starts disabled. The skin preview, with its four image layers, OK
            // button and text, starts hidden and is kept on PlayUIPanel as skinPreviewObj.
            Text("ScoreText", go.transform, "0").enabled = false;
            var preview = Go("SkinPreview", go.transform);
            Add<Image>("Bg", preview.transform);
            Add<Image>("MapColor", preview.transform);
            Add<Image>("Skin", preview.transform);
            Add<Image>("Light", preview.transform);
            Button("OK", preview.transform);
            Text("Text", preview.transform);
            preview.SetActive(false);
            go.GetComponent<PlayUIPanel>().skinPreviewObj = preview;
            return go;
        }

        static GameObject BallJumpSkinUI()
        {
            var go = Panel<SkinUIPanel>("SkinUI");
            var panel = go.GetComponent<SkinUIPanel>();
            panel.selectedSprite = Sprite("tab_selected");
            panel.transparentSprite = Sprite("tab_transparent");
            Button("BallTypeBtn", go.transform);
            Button("BackGroundBtn", go.transform);
            BallJumpButton("BackBtn", go.transform, 560);
            // Both lists are ScrollRects; the background list starts hidden, so the ball skins
            // show first.
            panel.ballSkinWindow = Go("BallSkinWindow", go.transform, typeof(ScrollRect));
            panel.backgroundWindow = Go("BackgroundWindow", go.transform, typeof(ScrollRect));
            panel.backgroundWindow.SetActive(false);
            // There are 20 ball toggles and 24 map toggles, the latter matching BallJumpColors'
            // 24-step cycle. Each toggle reports through the panel's setter.
            panel.skinParent = BallJumpToggles(panel.ballSkinWindow.transform, 20, "Ball", panel.SetBallSkin);
            panel.backgroundParent = BallJumpToggles(panel.backgroundWindow.transform, 24, "Map", panel.SetMapSkin);
            return go;
        }

        // 皮肤列表: 每个 Toggle 三个子物体 [0] 底色, [1] 解锁后显示的框, [2] 皮肤图 (地图: 地图色)
        static Transform BallJumpToggles(Transform window, int count, string name, Action<Toggle> onSelect)
        {
            // One ToggleGroup on Content links every toggle in the list, and every toggle starts
            // non-interactable.
            var content = Go("Content", window, typeof(ToggleGroup));
            for (int i = 0; i < count; i++)
            {
                var toggle = Add<Toggle>(name + i, content.transform);
                toggle.interactable = false;
                toggle.group = content.GetComponent<ToggleGroup>();
                // Map entries take skin i's colours, the dark one behind and the bright one on the
                // icon; ball entries stay white.
                Color[] colors = name == "Map" ? BallJumpColors(i) : new[] { Color.white, Color.white };
                Add<Image>("Bg", toggle.transform).color = colors[0];
                Add<Image>("Frame", toggle.transform).enabled = false;
                var icon = Add<Image>("Icon", toggle.transform);
                // Icon sprites are named like Ball_3 or Map_7.
                icon.sprite = Sprite(name + "_" + i);
                icon.color = colors[1];
                // The listener ignores the new value and passes the toggle, so onSelect runs both
                // when the toggle turns on and when it turns off. toggle is declared inside the
                // loop, so each listener holds its own.
                toggle.onValueChanged.AddListener(on => onSelect(toggle));
            }
            return content.transform;
        }
    }
}
