using Lift;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using static Example.Layout;

namespace Example
{
    /// <summary>
    /// Weightlifting: the whole screen takes taps (a tap shows the grab marker, the next grabs, then
    /// ten fast taps for each lift phase), and the tilt keeps the balance marker out of the red zones.
    /// </summary>
    public static class WeightLiftingScene
    {
        public static void Build()
        {
            MainCamera();
            GameObject ui = Make("Canvas", null, 0, 0, typeof(RectTransform));
            GameOverControl gameOver = GameUI(ui, 300, 800, 1500);
            ControlIntputs inputs = Make("Inputs").AddComponent<ControlIntputs>();

            GameObject grabBar = Make("GrabBar", ui, 0, 0, typeof(RectTransform));
            Image failZone = Picture("LiftFailZone", grabBar);
            GameObject marker = Picture("GrabMarker", grabBar, "Marker").gameObject;
            marker.transform.localPosition = new Vector3(0, 10, 0);
            ObjectMovement markerMovement = marker.AddComponent<ObjectMovement>();
            markerMovement.moveTime = 2;
            markerMovement.enabled = false;
            Set(markerMovement, "endPosition", new Vector3(0, 185.8f, 0));
            Set(markerMovement, "loop", true);

            GameObject barObject = Inactive(Make("BalanceBar", ui, 0, 0, typeof(RectTransform)));
            BalanceBar bar = barObject.AddComponent<BalanceBar>();
            bar.enabled = false;
            Image rightZone = Picture("RightLoseBalanceZone", barObject);
            Image leftZone = Picture("LeftLoseBalanceZone", barObject);
            GameObject balanceMarker = Picture("BalanceMarker", barObject, "Marker").gameObject;
            balanceMarker.transform.localPosition = new Vector3(0, 113, 0);

            GameObject lifter = Make("Player", null, 0, -1);
            Player player = lifter.AddComponent<Player>();
            player.sweatParticle = Make("Sweat", lifter).AddComponent<ParticleSystem>();
            Set(player, "animator", lifter.AddComponent<Animator>());
            Set(player, "barAnimator", Make("Barbell", lifter).AddComponent<Animator>());
            Set(player, "weights", new[] { Make("Weight1", lifter), Inactive(Make("Weight2", lifter)), Inactive(Make("Weight3", lifter)) });
            Set(player, "refVoice", Sounds(lifter, Join(new[] { "WeightAdd" }, Voices("Grunt", "Fail", "DidIt"))));

            GameObject controlObject = Make("ControlGame");
            controlObject.AddComponent<BoxCollider>().size = new Vector3(20, 12, 1);
            ControlGame control = controlObject.AddComponent<ControlGame>();
            Set(player, "refControlGame", control);
            Set(bar, "marker", balanceMarker);
            Set(bar, "refControlGame", control);
            Set(bar, "controlInputs", inputs);
            Set(control, "markerMoviment", markerMovement);
            Set(control, "refPlayer", player);
            Set(control, "refInputs", inputs);
            Set(control, "bar", bar);
            Set(control, "rightLoseBalanceZone", rightZone);
            Set(control, "leftLoseBalanceZone", leftZone);
            Set(control, "liftFailZone", failZone);
            Set(control, "scoreText", Label("Score", ui, "0"));
            Set(control, "balanceText", Label("Load", ui));
            Set(control, "refGameOver", gameOver);
            Set(control, "refGameOverText", Label("ResultText", ui));
        }
    }
}
