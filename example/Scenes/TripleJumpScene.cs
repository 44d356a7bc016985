using TripleJump;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using static Example.Layout;

namespace Example
{
    /// <summary>
    /// Triple jump: taps anywhere run, the run speed locks at LockSpeed (x -20), and a swipe up
    /// between the green line (x -6) and the foul line (x 0) takes off; a swipe up during each of
    /// the next two hops gives it its power.
    /// </summary>
    public static class TripleJumpScene
    {
        public static void Build()
        {
            GameObject ui = Make("Canvas", null, 0, 0, typeof(RectTransform));
            ControlCont count = Countdown(ui);
            GameOverControl gameOver = GameUI(ui, 13, 15, 16);
            ControlIntputs inputs = Make("Inputs").AddComponent<ControlIntputs>();

            GameObject hudObject = Make("HUD", ui, 0, 0, typeof(RectTransform));
            HUD hud = hudObject.AddComponent<HUD>();
            GameObject board = Make("ScoreBoard", hudObject, 0, 0, typeof(RectTransform));
            Set(hud, "scoreGO", board);
            Set(hud, "jumpScore", new[] { Label("Try1", board), Label("Try2", board), Label("Try3", board) });
            Set(hud, "jumpSliders", new[] { Slider("JumpSlider1", hudObject), Slider("JumpSlider2", hudObject), Slider("JumpSlider3", hudObject) });
            Set(hud, "runSlider", Slider("RunSlider", hudObject));

            ControlGame control = Make("ControlGame").AddComponent<ControlGame>();
            Set(control, "refCount", count);
            Set(control, "refHUD", hud);
            Set(control, "refGameOver", gameOver);

            GameObject runner = Make("Player", null, -50, 0);
            Player player = runner.AddComponent<Player>();
            runner.AddComponent<Rigidbody2D>().isKinematic = true;
            Box(runner, 1, 2);
            Set(player, "refHUD", hud);
            Set(player, "refAnimator", runner.AddComponent<Animator>());
            Set(player, "refControlGame", control);
            Set(player, "controlInput", inputs);
            Set(player, "holderAnimator", Make("Holder", runner).AddComponent<Animator>());
            Set(player, "jumpFeedback", Label("JumpFeedback", ui, "Jump!").gameObject);
            Set(player, "dashFeedback", Make("Dash", runner).AddComponent<ParticleSystem>());
            Set(player, "runLockFeedback", Label("RunLockFeedback", ui, "Speed locked").gameObject);
            Set(player, "foulFeedback", Label("FoulFeedback", ui, "Foul!").gameObject);
            Set(player, "dustParticle", Make("Dust", runner).AddComponent<ParticleSystem>());
            Set(player, "voices", Sounds(Make("Voices", runner), Voices("fail", "sucess", "failJump")));

            foreach (string marker in new[] { "LockSpeed", "PrepareJump", "GreenLine", "FailedJump" })
            {
                float x = marker == "LockSpeed" ? -20 : marker == "PrepareJump" ? -8 : marker == "GreenLine" ? -6 : 0;
                Box(Make(marker, null, x, 0), 0.2f, 20);
            }

            Camera camera = MainCamera(-45, 1.5f);
            CameraHardFollow follow = camera.gameObject.AddComponent<CameraHardFollow>();
            follow.cameraOffset = new Vector3(5, 1.5f, -10);
            Set(follow, "target", runner.transform);
        }

        private static Slider Slider(string name, GameObject parent)
        {
            return Make(name, parent, 0, 0, typeof(RectTransform)).AddComponent<Slider>();
        }
    }
}
