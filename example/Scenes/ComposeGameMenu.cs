// The ComposeGameMenu scene: the compose menu with a button for each game, and the FPS counter.
using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        static void ComposeGameMenu()
        {
            MainCamera(new Vector3(0, 0, -10));
            var canvas = Go("Canvas");
            // global:: selects the top-level ComposeGameMenu type, because inside Scenes that name
            // refers to this method.
            var menu = canvas.AddComponent<global::ComposeGameMenu>();
            menu.MaskPanel = Go("MaskPanel", canvas.transform);
            // Each button is wired to the ComposeGameMenu method of the same name.
            Button("EnterEightNoteGameBtn", canvas.transform, menu.EnterEightNoteGameBtn);
            Button("EnterSixCornerGameBtn", canvas.transform, menu.EnterSixCornerGameBtn);
            Button("EnterBallVsCubeGameBtn", canvas.transform, menu.EnterBallVsCubeGameBtn);
            Button("EnterSpinJumpGameBtn", canvas.transform, menu.EnterSpinJumpGameBtn);
            Button("EnterKnifeGameBtn", canvas.transform, menu.EnterKnifeGameBtn);
            Button("EnterJumpGameBtn", canvas.transform, menu.EnterJumpGameBtn);
            Button("QuitGame", canvas.transform, menu.QuitGame);
            // The FPS counter is a separate root object, not placed under the canvas.
            Go("FPS", null, typeof(GUIText), typeof(FPS));
        }
    }
}
