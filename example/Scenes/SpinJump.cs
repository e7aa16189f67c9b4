// 旋转跳跃 Spin Jump: the choose scene (shop, gift codes, rate panel), the game scene (cylinder, boards, sphere)
// and the shop's skin prefab.
using System.Collections.Generic;
using SpinJump;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static partial void RegisterSpinJump()
        {
            Engine.RegisterScene("SpinJumpChooseScene", SpinJumpChooseScene);
            Engine.RegisterScene("SpinJumGameScene", SpinJumGameScene);
            // The skin entry is built on demand: SkinItem's image is the root's own Image, and a
            // click on the root Button goes to ClickSkin.
            Engine.RegisterPrefab("SpinJumpSkins/skin", () =>
            {
                var go = Go("skin", null, typeof(Image));
                var item = go.AddComponent<SkinItem>();
                item.SkinImage = go.GetComponent<Image>();
                item.PriceText = Text("Price", go.transform);
                item.LockGO = Go("Lock", go.transform, typeof(Image));
                go.AddComponent<Button>().onClick.AddListener(item.ClickSkin);
                return go;
            });
        }

        static CanvasGroup Panel(string name, Transform parent)
        {
            var cg = Add<CanvasGroup>(name, parent);
            // Panels start inactive, so each stays hidden until some code activates it.
            cg.gameObject.SetActive(false);
            return cg;
        }

        static void SpinJumpChooseScene()
        {
            MainCamera(new Vector3(0, 0, -10));
            var canvas = Go("Canvas").transform;
            // ChooseScene lives on the canvas itself, and the buttons below call its methods
            // directly.
            var scene = canvas.gameObject.AddComponent<ChooseScene>();
            Button("PlayBtn", canvas, scene.Game1);
            Button("ShopBtn", canvas, scene.ShowShop);
            Button("RateBtn", canvas, scene.ShowRatePanel);
            scene.HealthCG = Panel("Health", canvas);
            scene.ShopCG = Panel("Shop", canvas);
            // skinParentTrans is the List object inside the shop panel.
            scene.skinParentTrans = Go("List", scene.ShopCG.transform).transform;
            scene.watchAdsGO = Button("WatchAds", scene.ShopCG.transform, scene.WatchAds).gameObject;
            Button("Close", scene.ShopCG.transform, scene.CloseShop);
            scene.RateCG = Panel("Rate", canvas);
            // Closing the rate panel only deactivates it; no ChooseScene method is called.
            Button("Close", scene.RateCG.transform, () => scene.RateCG.gameObject.SetActive(false));
            scene.noAdCG = Panel("NoAd", canvas);

            var gift = Go("Gift", canvas).AddComponent<GiftPackage>();
            gift.gameObject.SetActive(false);
            // The gift panel starts hidden and GiftBtn only shows it; its Ok and Cancel buttons
            // call CheckPassword and CancelClick.
            Button("GiftBtn", canvas, () => gift.gameObject.SetActive(true));
            gift.promptText = Text("Prompt", gift.transform);
            gift.inputField = Add<InputField>("Input", gift.transform);
            Button("Ok", gift.transform, gift.CheckPassword);
            Button("Cancel", gift.transform, gift.CancelClick);
            gift.infoPanel = Go("Info", gift.transform);
            // The info panel also starts hidden; its Ok calls IncentOk.
            gift.infoPanel.SetActive(false);
            gift.infoText = Text("Text", gift.infoPanel.transform);
            Button("Ok", gift.infoPanel.transform, gift.IncentOk);
        }

        static void SpinJumGameScene()
        {
            // Rigidbody comes before Sphere in the list, so it already exists when Sphere's Awake
            // looks it up.
            var sphere = Go("Sphere", null, typeof(MeshRenderer), typeof(Rigidbody), typeof(SphereCollider), typeof(Sphere));
            sphere.transform.position = new Vector3(0, 4, -1.5f);
            sphere.transform.localScale = Vector3.one * 0.5f;
            var cam = MainCamera(new Vector3(0, 6, -8));
            cam.orthographic = false;
            cam.gameObject.AddComponent<CameraFollow>().sphere = sphere.GetComponent<Rigidbody>();
            // The second camera has no MainCamera tag; GameScene gets it as UICamera.
            var ui = Add<Camera>("UICamera");
            ui.transform.position = new Vector3(0, 0, -10);

            var cylinder = Go("Cylinder").transform;
            // The pole is stretched to 100 units tall under the Cylinder object that GameCtrl
            // receives.
            Go("Pole", cylinder, typeof(MeshRenderer)).transform.localScale = new Vector3(1, 100, 1);
            var ctrl = Go("GameCtrl", null, typeof(GameCtrl), typeof(AudioManager));
            // Clip 0 is break and clip 1 is jump; Sphere plays index 1 on every ordinary bounce.
            ctrl.GetComponent<AudioManager>().Clips = new[] { Clip("break"), Clip("jump") };
            var game = ctrl.GetComponent<GameCtrl>();
            game.Cylinder = cylinder;
            game.NormalBoardM = Material("Board");
            // The board prefab and GameCtrl share the same normal material object.
            game.BoardPrefab = SpinJumpBoard(game.NormalBoardM, Material("Danger"));

            var canvas = Go("Canvas", null, typeof(CanvasGroup)).transform;
            var scene = canvas.gameObject.AddComponent<SpinJump.GameScene>();
            scene.UICamera = ui;
            scene.RecordText = Text("Record", canvas).gameObject;
            // Both labels refresh every frame: the record one from GameManager.Record, the score
            // one from GameManager.Score.
            scene.RecordText.AddComponent<ScoreLabel>().Bo_record = true;
            scene.ScoreText = Text("Score", canvas).gameObject;
            scene.ScoreText.AddComponent<ScoreLabel>();
            scene.ScoreText.SetActive(false);
            // BlackMask is itself a restart button and starts hidden; the revive group and restart
            // button inside it start at zero scale, so neither shows even once the mask is active.
            scene.BlackMask = Button("BlackMask", canvas, scene.Restart).gameObject;
            scene.BlackMask.SetActive(false);
            scene.ReviveTran = Go("Revive", scene.BlackMask.transform).transform;
            scene.ReviveTran.localScale = Vector3.zero;
            Button("Watch", scene.ReviveTran, scene.Revive);
            Button("Close", scene.ReviveTran, scene.CloseWatch);
            scene.RestartTran = Button("Restart", scene.BlackMask.transform, scene.Restart).transform;
            scene.RestartTran.localScale = Vector3.zero;
            Button("Home", scene.BlackMask.transform, scene.ChangeScene);
            scene.ratePanel = Go("RatePanel", canvas);
            scene.ratePanel.SetActive(false);
            scene.rateOkBtn = Button("Ok", scene.ratePanel.transform, scene.RateClick);
            scene.rateCloseBtn = Button("Close", scene.ratePanel.transform, scene.CloseRateClick);
            scene.noAdCG = Panel("NoAd", canvas);
        }

        // 一层: 十二格去掉两格作缺口, 第 0、6 格危险; 每块的名字前两位是 Board.AngleOffset 的类型,
        // 块放在它飞出的方向上 (本地 y 角 + 偏移量)
        static GameObject SpinJumpBoard(Material normal, Material danger)
        {
            // Offsets by type name, in degrees subtracted from each piece's Y angle below.
            var offsets = new Dictionary<string, float> { { "10", -160 }, { "18", -150 }, { "30", -45 }, { "40", 100 }, { "50", 55 } };
            var types = new[] { "10", "18", "30", "40", "50" };
            return Engine.Prefab("Board", go =>
            {
                go.AddComponent<Board>();
                go.transform.localScale = new Vector3(1, 0.2f, 1);
                // k walks the twelve 30-degree slots; j counts placed pieces, so it reaches 10,
                // and types repeat after five, with the second round named like "10 (1)".
                for (int k = 0, j = 0; k < 12; k++)
                {
                    if (k == 2 || k == 3) continue;
                    string type = types[j % 5];
                    // For k = 4, j is 2: name "30", angle 120, position (-0.75, 0, -1.30), Y angle
                    // 120 + 45 = 165. For k = 11, j is 9: name "50 (1)", angle 330, Y angle 330 -
                    // 55 = 275.
                    var piece = Go(j < 5 ? type : type + " (" + j / 5 + ")", go.transform, typeof(MeshRenderer), typeof(MeshCollider));
                    j++;
                    float angle = 30 * k;
                    // (cos, 0, -sin) of the angle is the +X axis of a Y rotation by that angle, so
                    // the piece sits 1.5 units from the centre in that direction; the offset then
                    // turns the piece away from it.
                    piece.transform.localPosition = new Vector3(1.5f * Mathf.Cos(angle * Mathf.Deg2Rad), 0, -1.5f * Mathf.Sin(angle * Mathf.Deg2Rad));
                    piece.transform.localEulerAngles = new Vector3(0, angle - offsets[type], 0);
                    piece.transform.localScale = new Vector3(0.8f, 1, 0.8f);
                    bool isDanger = k == 0 || k == 6;
                    // The Danger tag is what Sphere checks to end the game on landing.
                    if (isDanger) piece.tag = "Danger";
                    piece.GetComponent<MeshRenderer>().sharedMaterial = isDanger ? danger : normal;
                }
            });
        }
    }
}
