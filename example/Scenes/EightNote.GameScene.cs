// 八分音符酱: the play scene (GameScene) and its maps, GameMap/Level/Level_1..3 and GameMap/Endless/Chunk_0..6.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Registers three level builders and seven chunk builders under their resource paths; a
        /// map is only built when its builder is called.
        /// </summary>
        static void EightNoteMaps()
        {
            for (int n = 1; n <= 3; n++)
            {
                // The loop variable is copied because a for loop shares one variable across
                // iterations. Without the copy, every builder would see the value after the loop,
                // 4 or 7.
                int level = n;
                Engine.RegisterPrefab("GameMap/Level/Level_" + n, () => Engine.Prefab("Level_" + level, go => Level(go.transform, level)));
            }
            for (int n = 0; n < 7; n++)
            {
                int chunk = n;
                Engine.RegisterPrefab("GameMap/Endless/Chunk_" + n, () => Engine.Prefab("Chunk_" + chunk, go => Chunk(go.transform, chunk)));
            }
        }

        /// <summary>
        /// Places the component's object at (x, y) in its parent with z 0, and returns the same
        /// component for chaining.
        /// </summary>
        static T At<T>(T c, float x, float y) where T : Component
        {
            c.transform.localPosition = new Vector3(x, y, 0);
            return c;
        }

        /// <summary>
        /// Depth is always 1. With the defaults the box is solid and untagged.
        /// </summary>
        static BoxCollider Box(string name, Transform parent, float x, float y, float w, float h, string tag = "Untagged", bool trigger = false)
        {
            var box = At(Add<BoxCollider>(name, parent), x, y);
            box.size = new Vector3(w, h, 1);
            box.isTrigger = trigger;
            box.tag = tag;
            return box;
        }

        // 地面: 顶面在 y = 0
        static BoxCollider Floor(Transform parent, float x0, float x1) => Box("Floor", parent, (x0 + x1) / 2, -0.5f, x1 - x0, 1, "floor");

        /// <summary>
        /// Each point is half a unit above the floor tops at y = 0, grouped under one RevivePoints
        /// object.
        /// </summary>
        static void RevivePoints(Transform parent, params float[] xs)
        {
            var points = Go("RevivePoints", parent).transform;
            foreach (float x in xs) At(Go("Point", points).transform, x, 0.5f);
        }

        /// <summary>
        /// A monster is a 0.5 square trigger tagged monster, named after its type, with a sprite
        /// child. Every one moves within 2 units at speed 0.7.
        /// </summary>
        static T Monster<T>(Transform parent, float x, float y, MoveDirection direction) where T : MonsterMoveBase
        {
            var box = Box(typeof(T).Name, parent, x, y, 0.5f, 0.5f, "monster", true);
            Tk<tk2dSprite>("Sprite", box.transform, "monster_0");
            var monster = box.gameObject.AddComponent<T>();
            monster.moveDirction = direction;
            monster.moveDictanceLimit = 2;
            monster.moveSpeed = 0.7f;
            return monster;
        }

        // 关卡: 地面和缺口, 死亡区, 怪物, 移动的和会掉落的地面, 复活点, 终点
        static void Level(Transform t, int level)
        {
            // Floors span -3..6, 7..14, 18..22 and 26..34, leaving gaps at 6..7, 14..18 and
            // 22..26; the drop and moving floors below partly fill the last two. Floor(t, -3, 6)
            // is a box centred at 1.5, 9 wide.
            Floor(t, -3, 6);
            Floor(t, 7, 14);
            Floor(t, 18, 22);
            Floor(t, 26, 34);
            // The death zone is 40 wide and centred at x 15, covering -5 to 35 between y -4 and
            // -2, under every gap.
            Box("Die", t, 15, -3, 40, 2, "die", true);
            // Each level puts its own monster at x 11 on the 7..14 floor; level 3 uses a falling
            // one plus a spawner.
            if (level == 1) Monster<Monster_0>(t, 11, 0.3f, MoveDirection.leftRight);
            if (level == 2) Monster<Monster_1>(t, 11, 0.3f, MoveDirection.leftRight);
            if (level == 3)
            {
                // 落下的怪物: 碰撞体变实, 由 Trigger 子物体伤人
                var falling = Monster<Monster_1_1>(t, 11, 1.5f, MoveDirection.right);
                // The falling monster's box shrinks to 0.3 and it gains a gravity-free Rigidbody.
                // Its Trigger child, 0.4 by 0.65, carries the monster tag.
                falling.GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 1);
                falling.gameObject.AddComponent<Rigidbody>().useGravity = false;
                Box("Trigger", falling.transform, 0, 0, 0.4f, 0.65f, "monster", true);
                var fat = Box("MonsterFat", t, 27, 1, 1, 3, "Untagged", true).gameObject.AddComponent<MonsterFat_1>();
                fat.birthPos = At(Go("BirthPos", fat.transform).transform, 2, -0.7f);
                // The template monster is built with no parent rather than under t, at the origin.
                fat.monsterPre = Monster<Monster_0>(null, 0, 0, MoveDirection.left);
            }

            // The drop floor covers 15..17 in the 14..18 gap. It gets a gravity-free Rigidbody and
            // a second, trigger box centred 0.2 up and 2 by 1.4, alongside FloorDrop.
            var drop = Floor(t, 15, 17).gameObject;
            drop.name = "DropFloor";
            drop.AddComponent<Rigidbody>().useGravity = false;
            var sensor = drop.AddComponent<BoxCollider>();
            sensor.isTrigger = true;
            sensor.center = new Vector3(0, 0.2f, 0);
            sensor.size = new Vector3(2, 1.4f, 1);
            drop.AddComponent<FloorDrop>();

            // The moving floor is centred at x 24 and spans -1..1 locally, so it rests over 23..25
            // in the 22..26 gap. It moves left and right within 2 units at speed 1, and its
            // Trigger child is tagged movefloor.
            var move = At(Add<FloorMove>("MoveFloor", t), 24, 0);
            move.moveDirction = MoveDirection.leftRight;
            move.moveSpeed = 1;
            move.moveDictanceLimit = 2;
            Floor(move.transform, -1, 1);
            Box("Trigger", move.transform, 0, 0.2f, 2, 0.4f, "movefloor", true);

            // Revive points sit half a unit past the start of the second, third and fourth floors.
            RevivePoints(t, 7.5f, 18.5f, 26.5f);
            // The finish zone at x 32 stands on the last floor.
            Box("Finish", t, 32, 1, 1, 4, "Finish", true);
        }

        // 无尽模式的一段: 长 8, 中间一个缺口
        static void Chunk(Transform t, int index)
        {
            // Even chunks have their gap at 5..6 and odd chunks at 6..7. Chunk 3 gives floors 0..6
            // and 7..8 and revive points at 0.5 and 7.5.
            float gap = 5 + index % 2;
            Floor(t, 0, gap);
            Floor(t, gap + 1, 8);
            Box("Die", t, 4, -3, 8, 2, "die", true);
            RevivePoints(t, 0.5f, gap + 1.5f);
            // End marks the chunk's far edge at x 8.
            At(Go("End", t).transform, 8, 0);
        }

        static void EightNoteGameScene()
        {
            // The camera is renamed Camera and gets CameraMove_zh, whose character is set to the
            // hero below, plus a tk2dCamera and a mask sprite child.
            var cam = MainCamera(new Vector3(0, 1, -10));
            cam.name = "Camera";
            cam.orthographicSize = 3;
            var follow = cam.gameObject.AddComponent<CameraMove_zh>();
            follow.mainCamera = cam.gameObject.AddComponent<tk2dCamera>();
            follow.Mask = Tk<tk2dSprite>("Mask", cam.transform, "mask").gameObject;

            // 主角: 音符
            var ctrl = At(Add<CharacterController>("Hero"), 0, 0.3f);
            // With a radius of 0.25 and a height of 0.6, placed 0.3 up, the controller's bottom
            // rests on the floor top at y = 0.
            ctrl.radius = 0.25f;
            ctrl.height = 0.6f;
            ctrl.tag = "Player";
            var h = ctrl.transform;
            var hero = ctrl.gameObject.AddComponent<HeroCtrl>();
            follow.character = h;
            hero.body = Tk<tk2dSprite>("Body", h);
            hero.eyes = new[] { Tk<tk2dSprite>("Eye_0", h), Tk<tk2dSprite>("Eye_1", h) };
            hero.feet = new[] { Tk<tk2dSprite>("Foot_0", h), Tk<tk2dSprite>("Foot_1", h) };
            // Each hero sprite object also gets a MeshRenderer.
            foreach (var s in new[] { hero.body, hero.eyes[0], hero.eyes[1], hero.feet[0], hero.feet[1] }) s.gameObject.AddComponent<MeshRenderer>();
            hero.shieldTop = Hidden(Go("ShieldTop", h));
            hero.shieldTop.AddComponent<SpriteRenderer>().sprite = Sprite("shield");
            hero.shieldCenter = Hidden(Go("ShieldCenter", h));
            hero.shieldCenter.AddComponent<SpriteRenderer>().sprite = Sprite("shieldCenter");
            // Writes into hero.timerSprites in place, so that array must already hold at least
            // eight slots; the sprites are timer_0 to timer_7.
            for (int i = 0; i < 8; i++) hero.timerSprites[i] = Sprite("timer_" + i);
            // The hero's trigger is a kinematic body with a HeroTrigger of type ball.
            var ball = Box("Trigger", h, 0, 0, 0.5f, 0.6f, "Untagged", true);
            ball.gameObject.AddComponent<Rigidbody>().isKinematic = true;
            ball.gameObject.AddComponent<HeroTrigger>().triggerType = HeroTriggerType.ball;

            // MapLoader and ReviveMgr are root objects with no fields set here.
            Go("MapLoader", null, typeof(MapLoader));
            Go("ReviveMgr", null, typeof(ReviveMgr));

            // 跟着摄像机的界面
            var ui = Go("UI", null, typeof(tk2dCameraAnchor), typeof(AnchorController)).transform;
            hero.bar = Add<tk2dUIScrollbar>("Sensitivity", ui);
            var time = Add<TimeCtrl>("Time", ui);
            time.timeText = Add<TextMesh>("TimeText", time.transform);
            var uiCtrl = Add<GameUICtrl>("GameUICtrl", ui);
            uiCtrl.backBtn = TkButton("BackBtn", uiCtrl.transform);
            uiCtrl.backSprite = uiCtrl.backBtn.GetComponent<tk2dSprite>();
            uiCtrl.timeSprite = Tk<tk2dSprite>("TimeLabel", uiCtrl.transform);
            var canvas = Add<GamePanel>("Canvas", ui);
            canvas.shieldText = Text("ShieldText", canvas.transform);

            var panels = Add<GamePanelMgr>("GamePanelMgr", ui);
            var p = panels.transform;
            // Hidden returns the GameObject, so the tk2dUIItem is fetched back from it.
            panels.GoHomeBtn = Hidden(TkButton("GoHomeBtn", p).gameObject).GetComponent<tk2dUIItem>();
            panels.GoMenuHomeBtn = Button("GoMenuHomeBtn", p).gameObject;

            panels.revivePanel = Hidden(Go("RevivePanel", p)).transform;
            var r = panels.revivePanel;
            panels.reviveTimesText = Add<TextMesh>("ReviveTimesText", r);
            panels.reviveConfirmBtn = TkButton("ConfirmBtn", r, "btn2");
            panels.reviveCloseBtn = TkButton("CloseBtn", r, "close");
            // The watch-ad button is a sliced sprite with its own tk2dUIItem, since TkButton
            // always makes a plain tk2dSprite.
            panels.reviveWatchAdBtn = Tk<tk2dSlicedSprite>("WatchAdBtn", r, "btn2").gameObject.AddComponent<tk2dUIItem>();
            panels.noAdText = Add<TextMesh>("NoAdText", r);
            panels.noAdText.text = "暂无广告";
            // An alpha of 0 keeps the no-ad text present but invisible.
            panels.noAdText.color = new Color(0, 0, 0, 0);

            // 通关时显示 overPanel 和 finishobj; 这个渠道死亡结束时显示 mask 和 gameCanvas
            panels.overPanel = Hidden(Go("OverPanel", p)).transform;
            panels.endTitleText = Tk<tk2dSprite>("EndTitle", panels.overPanel);
            panels.finishobj = Go("FinishObj", panels.overPanel).transform;
            panels.finishTimeText = Add<TextMesh>("FinishTimeText", panels.finishobj);
            // The mask, the game canvas, and the revive, over and hint panels all start hidden.
            panels.mask = Hidden(Tk<tk2dSprite>("Mask", p, "mask").gameObject).transform;
            panels.gameCanvas = Hidden(Go("GameCanvas", p)).transform;
            panels.overobj = Go("OverObj", panels.gameCanvas).transform;
            panels.overProgerssText = Add<TextMesh>("ProgressText", panels.overobj);
            panels.overRestartBtn = TkButton("RestartBtn", panels.overobj, "restart");
            panels.overShareBtn = TkButton("ShareBtn", panels.overobj, "share");
            panels.overBackAdBtn = TkButton("BackBtn", panels.overobj, "back");

            panels.hintPanel = Hidden(Go("HintPanel", p)).transform;
            panels.hintConfirmBtn = TkButton("ConfirmBtn", panels.hintPanel, "btn2");
        }
    }
}
