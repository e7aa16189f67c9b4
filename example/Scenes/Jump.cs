// The JumpGame scene of 跳一跳: the game control with its sounds, the step prefab, the player, the camera, the
// score and the restart button.
using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        static partial void RegisterJump()
        {
            Engine.RegisterScene("JumpGame", JumpGame);
        }

        static void JumpGame()
        {
            var cam = MainCamera(new Vector3(-6, 10, -6));
            // Pitched 45 degrees down and turned 45 degrees about Y, the camera looks along the
            // +X/+Z diagonal from (-6, 10, -6) down toward the ground near the origin.
            cam.transform.eulerAngles = new Vector3(45, 45, 0);
            var ctrl = Go("GameCtrl", null, typeof(Jump.AudioManager)).AddComponent<Jump.GameCtrl>();
            // Clips is filled after GameCtrl has been added, so the explode clip is the single
            // entry, at index 0.
            ctrl.GetComponent<Jump.AudioManager>().Clips = new[] { Clip("Explode") };
            ctrl.CameraTran = cam.transform;
            ctrl.Player = Go("Player", null, typeof(MeshRenderer)).transform;
            // The step comes from a prefab built by JumpStep; GameCtrl keeps that prefab's Step
            // component.
            ctrl.StepPrefab = Engine.Prefab("Step", JumpStep).GetComponent<Jump.Step>();
            var canvas = Go("Canvas");
            ctrl.Text_Score = Text("Text_Score", canvas.transform, "0");
            ctrl.GameOverPanel = Go("GameOver", canvas.transform);
            Button("Restart", ctrl.GameOverPanel.transform, ctrl.GameRestart);
            ctrl.GameOverPanel.SetActive(false);
        }

        static void JumpStep(GameObject go)
        {
            var step = go.AddComponent<Jump.Step>();
            var cube = Add<MeshRenderer>("Cube", go.transform);
            cube.sharedMaterial = Material("Step");
            cube.sharedMaterial.SetColor("_EmissionColor", Color.black);
            step.Cube = cube.transform;
            // The 2x1x2 cube is moved down by half its height, so its top face sits at the step's
            // origin: centre at y -0.5, top at y 0.
            step.Cube.localPosition = new Vector3(0, -0.5f, 0);
            step.Cube.localScale = new Vector3(2, 1, 2);
            step.Board = Go("Board", go.transform).transform;
            // The board and its text start hidden, and the explosion particles wait for an
            // explicit play.
            step.Board.gameObject.SetActive(false);
            step.Text_Board = Add<TextMesh>("Text_Board", step.Board);
            step.Explode = Add<ParticleSystem>("Explode", go.transform);
            step.Explode.playOnAwake = false;
        }
    }
}
