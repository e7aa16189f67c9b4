// 八分音符酱: the title scene (UIScene) with its level choice, start bonus panel and shop, and the SoundMgr prefab.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static partial void RegisterEightNote()
        {
            Engine.RegisterScene("UIScene", EightNoteUIScene);
            Engine.RegisterScene("GameScene", EightNoteGameScene);
            Engine.RegisterPrefab("SoundMgr", () => Engine.Prefab("SoundMgr", SoundMgr));
            // The GameScene map prefabs are registered in this same call.
            EightNoteMaps();
        }

        // tk2d 的精灵和按钮
        static T Tk<T>(string name, Transform parent, string sprite = null) where T : tk2dBaseSprite
        {
            var s = Add<T>(name, parent);
            // Without a sprite name, this helper leaves the sprite unset.
            if (sprite != null) s.SetSprite(sprite);
            return s;
        }

        static tk2dUIItem TkButton(string name, Transform parent, string sprite = null)
        {
            // Returns the tk2dUIItem, which sits on the same object as its tk2dSprite.
            return Tk<tk2dSprite>(name, parent, sprite).gameObject.AddComponent<tk2dUIItem>();
        }

        /// <summary>
        /// Deactivates the object and returns it, so the call can wrap a creation call.
        /// </summary>
        static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }

        static void EightNoteUIScene()
        {
            MainCamera(new Vector3(0, 0, -10));
            // PhysicKey and TjSdk are root objects with no fields set.
            Go("PhysicKey", null, typeof(PhysicKey));
            Go("TjSdk", null, typeof(TjSdk));
            var mgr = Add<UISceneMgr>("UISceneMgr");
            var root = mgr.transform;
            mgr.Mask = Tk<tk2dSprite>("Mask", root, "mask").gameObject;
            mgr.hintBG = Hidden(Tk<tk2dSprite>("HintBG", root, "hintBG").gameObject);
            mgr.hintSprite = Tk<tk2dSprite>("HintSprite", mgr.hintBG.transform, "hint").gameObject;
            mgr.hintTextSprite = Tk<tk2dSprite>("HintText", mgr.hintBG.transform, "hintText").gameObject;
            // The icon is a blank 512 by 512 texture named icon.
            mgr.ico = new Texture2D(512, 512) { name = "icon" };

            var panel = Add<StartPanel>("StartPanel", root);
            var p = panel.transform;
            mgr.startPanel = panel.gameObject;
            mgr.nameSprite = Tk<tk2dSprite>("GameName", p, "gameName_CN");
            mgr.levelBtns = new tk2dUIItem[3];
            mgr.levelLockSprites = new tk2dSlicedSprite[3];
            for (int i = 0; i < 3; i++)
            {
                // Index i is level i + 1: levelBtns[0] is Level_1 with sprite level_1. Each button
                // has a Lock child with its own MeshRenderer.
                mgr.levelBtns[i] = TkButton("Level_" + (i + 1), p, "level_" + (i + 1));
                mgr.levelLockSprites[i] = Tk<tk2dSlicedSprite>("Lock", mgr.levelBtns[i].transform, "lock");
                mgr.levelLockSprites[i].gameObject.AddComponent<MeshRenderer>();
            }
            mgr.endlessBtn = TkButton("EndlessBtn", p, "endless");
            mgr.quitBtn = TkButton("QuitBtn", p, "quit");
            mgr.shareBtn = TkButton("ShareBtn", p, "share");
            mgr.rankBtn = TkButton("RankBtn", p, "rank");
            mgr.shopBtn = TkButton("ShopBtn", p, "shop");
            // The start mask starts hidden, and the same object serves as both mgr.startMask and
            // panel.mask.
            mgr.startMask = Hidden(Tk<tk2dSprite>("StartMask", p, "mask").gameObject);
            panel.mask = mgr.startMask.transform;

            // 选择开局奖励: 护盾或生命, 看广告得到
            var sel = Hidden(Go("selecEnterPanel", p)).transform;
            // The bonus panel starts hidden. Its buttons call StartPanel's handlers, with the skip
            // button bound to TiaoGuoBtnClick.
            panel.selecEnterPanel = sel.gameObject;
            panel.Sprites = new[] { Sprite("selectBtn_0"), Sprite("selectBtn_1") };
            panel.shield1 = Sprite("shield_1"); panel.shield2 = Sprite("shield_2");
            panel.health1 = Sprite("health_1"); panel.health2 = Sprite("health_2");
            panel.shieldBtn = Button("ShieldBtn", sel, panel.ShieldBtnClick);
            panel.healthBtn = Button("HealthBtn", sel, panel.HealthBtnClick);
            panel.shieldInfo = Text("ShieldInfo", sel, "护盾: 撞到怪物不会死亡").gameObject;
            panel.healthInfo = Text("HealthInfo", sel, "生命: 多一次复活机会").gameObject;
            panel.shieldImage = Add<Image>("ShieldImage", sel);
            panel.healthImage = Add<Image>("HealthImage", sel);
            panel.shieldText = Text("ShieldText", sel);
            panel.healthText = Text("HealthText", sel);
            Button("EnterBtn", sel, panel.EnterBtnClick);
            Button("SkipBtn", sel, panel.TiaoGuoBtnClick);
            Button("CancelBtn", sel, panel.CancelClick);

            // 商店: 四个商品, 每个有 Unit 和 NumText
            var shop = Add<ShopMgr>("ShopMgr");
            shop.shopPanel = Hidden(Go("ShopPanel", shop.transform)).transform;
            var sp = shop.shopPanel;
            // Prices line up with items by index, so Item_3 shows 6 next to its rmb unit sprite.
            int[] prices = { 1, 2, 3, 6 };
            shop.shopItems = new tk2dUIItem[4];
            for (int i = 0; i < 4; i++)
            {
                shop.shopItems[i] = TkButton("Item_" + i, sp, "shopItem_" + i);
                Tk<tk2dSprite>("Unit", shop.shopItems[i].transform, "rmb");
                Add<TextMesh>("NumText", shop.shopItems[i].transform).text = prices[i].ToString();
            }
            shop.backBtn = TkButton("BackBtn", sp, "back");
            // The shop mask and the purchase result panel start hidden inside the already hidden
            // shop panel.
            shop.mask = Hidden(Tk<tk2dSprite>("Mask", sp, "mask").gameObject);
            shop.buyResultPanel = Hidden(Go("BuyResultPanel", sp)).transform;
            shop.buyResultSprite = Tk<tk2dSprite>("BuyResult", shop.buyResultPanel, "BuyPay");
            // The result confirm button is a sliced sprite with its own tk2dUIItem, unlike
            // TkButton's plain sprite.
            shop.buyResultConfirmBtn = Tk<tk2dSlicedSprite>("ConfirmBtn", shop.buyResultPanel, "btn2").gameObject.AddComponent<tk2dUIItem>();
        }

        static void SoundMgr(GameObject go)
        {
            var mgr = go.AddComponent<GameSoundMgr>();
            mgr.audioSrc = go.AddComponent<AudioSource>();
            // The effect source does not play on awake; the music goes to a looping source on a
            // BGMusic child.
            mgr.audioSrc.playOnAwake = false;
            mgr.bgMusic = Add<AudioSource>("BGMusic", go.transform);
            mgr.bgMusic.loop = true;
            // Clips are looked up by name through Clip: bgm, btn, die, end and jump.
            mgr.music = Clip("bgm");
            mgr.btnClip = Clip("btn");
            mgr.dieClip = Clip("die");
            mgr.endClip = Clip("end");
            mgr.jumpClip = Clip("jump");
        }
    }
}
