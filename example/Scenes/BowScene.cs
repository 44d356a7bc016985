using BowAndArrow;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using static Example.Layout;

namespace Example
{
    /// <summary>
    /// Archery: the archer stands at the left (screen pixel 172, 180); a drag from it back and down
    /// aims and the release shoots. The first target stands at x 4, later ones appear at random.
    /// </summary>
    public static class BowScene
    {
        public static void Build()
        {
            MainCamera();
            GameObject controllers = Make("Controllers");
            controllers.AddComponent<ControlIntputs>();
            CreateTargets creator = controllers.AddComponent<CreateTargets>();
            Set(creator, "targetPrefab", Engine.Prefab(Target("Target")));
            GameObject moving = Make("MovingTarget");
            GameObject movingTarget = Target("Target", moving);
            ObjectMovement movement = movingTarget.AddComponent<ObjectMovement>();
            movement.moveTime = 1.5f;
            Set(movement, "endPosition", new Vector3(0, 2.5f, 0));
            Set(movement, "loop", true);
            Set(creator, "movingTargetPrefab", Engine.Prefab(moving));

            Target("Target").transform.localPosition = new Vector3(4, -1, 0);
            foreach (Vector3 edge in new[] { new Vector3(0, -5.5f, 0), new Vector3(9.9f, 0, 0), new Vector3(0, 7, 0) })
            {
                GameObject wall = Make("OffScreen", null, edge.x, edge.y);
                wall.tag = "OffScreen";
                Box(wall, edge.y == 0 ? 1 : 40, edge.y == 0 ? 20 : 1);
            }

            GameObject hud = Make("HUD", null, 0, 0, typeof(RectTransform));
            HUD hudScript = hud.AddComponent<HUD>();
            Set(hudScript, "scoreText", Label("Score", hud, "0"));
            Image[] arrows = new Image[10];
            for (int i = 0; i < arrows.Length; i++)
                arrows[i] = Picture("Arrow" + (i + 1), hud, "ArrowIcon");
            Set(hudScript, "arrows", arrows);
            GameUI(hud, 150, 400, 800);

            GameObject archer = Make("Player", null, -6.5f, -2.5f);
            Player player = archer.AddComponent<Player>();
            archer.AddComponent<BoxCollider>().size = new Vector3(1, 1.5f, 1);
            Sounds(archer, Voices("GreatHit"));
            GameObject indicator = Make("ForceIndicator", archer);
            GameObject arms = Make("Arms", archer, -0.78f, -0.15f);
            Make("Bow", arms).AddComponent<Animator>();
            GameObject muzzle = Make("Muzzle", arms, 0.8f, 0);
            Set(player, "forceIndicator", indicator);
            Set(player, "refInputs", controllers.GetComponent<ControlIntputs>());
            Set(player, "arms", arms);
            Set(player, "bodyAnimator", archer.AddComponent<Animator>());
            Set(player, "arrowPrefab", Engine.Prefab(Arrow()));
            Set(player, "muzzle", muzzle.transform);
            Set(player, "hud", hudScript);
            Set(player, "audioShot", Audio(archer, "Shot"));
            Set(player, "audioReadyShot", Audio(archer, "ReadyShot"));
            Set(player, "audioMissedShot", Audio(archer, "MissedShot"));
            Set(player, "audioHitCenterTarget", Audio(archer, "HitCenterTarget"));
        }

        /// <summary>
        /// A target board seen from the side: its face is the box tagged Target; the bullseye box
        /// stands half a unit in front of it, the small high-score box in its middle.
        /// </summary>
        private static GameObject Target(string name, GameObject parent = null)
        {
            GameObject target = Make(name, parent);
            target.tag = "Target";
            target.AddComponent<SpriteRenderer>();
            Box(target, 0.2f, 1.6f, 0.1f, 0);
            Target script = target.AddComponent<Target>();
            GameObject bullsEye = Make("BullsEye", target);
            bullsEye.tag = "BullsEye";
            Box(bullsEye, 0.7f, 0.4f, -0.15f, 0);
            GameObject hiScore = Make("HiScore", target);
            Box(hiScore, 0.7f, 0.1f, -0.15f, 0);
            hiScore.AddComponent<TargetHiScore>();
            script.scoreCanvas = Inactive(Make("ScoreCanvas", target, 0, 1.2f, typeof(RectTransform)));
            script.scoreText = Label("TargetScore", script.scoreCanvas);
            return target;
        }

        private static GameObject Arrow()
        {
            GameObject arrow = Make("Arrow");
            Arrow script = arrow.AddComponent<Arrow>();
            Rigidbody2D body = arrow.AddComponent<Rigidbody2D>();
            body.mass = 0.5f;
            body.gravityScale = 0.4f;
            arrow.AddComponent<SpriteRenderer>();
            Box(arrow, 0.8f, 0.1f);
            Box(Make("PointCollider", arrow, 0.35f, 0), 0.1f, 0.1f);
            Set(script, "refBody", body);
            Set(script, "audioOnTarget", Audio(arrow, "OnTarget"));
            return arrow;
        }
    }
}
