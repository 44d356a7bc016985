using Fencing;
using UnityEngine;
using Utils;
using static Example.Layout;

namespace Example
{
    /// <summary>
    /// Fencing: the difficulty buttons (click Controls DefineDifficulty 1..3), the fencers' walk to
    /// their marks during the countdown, then swipes: right lunges, left dodges, up parries. On the
    /// marks the fencers stand a lunge apart.
    /// </summary>
    public static class FencingScene
    {
        public static void Build()
        {
            MainCamera();
            GameObject ui = Make("Canvas", null, 0, 0, typeof(RectTransform));
            GameObject difficulty = DifficultyPanel(ui);
            GameObject hud = Make("HUD", ui, 0, 0, typeof(RectTransform));
            ControlCont count = Countdown(ui);
            GameOverControl gameOver = GameUI(ui, 10, 25, 40);
            ControlIntputs inputs = Make("Inputs").AddComponent<ControlIntputs>();

            GameObject player = Make("Player", null, -10, -1);
            Player playerScript = player.AddComponent<Player>();
            player.AddComponent<Rigidbody2D>().isKinematic = true;
            Box(player, 1, 2);
            GameObject enemy = Make("Stivie", null, 10, -1);
            Enemy enemyScript = enemy.AddComponent<Enemy>();
            Box(enemy, 1, 2);
            Box(Make("attackCollider", enemy, -0.9f, 0.3f), 0.6f, 0.2f);
            Fighter(playerScript, -1);
            Fighter(enemyScript, 1);
            Set(playerScript, "refInput", inputs);
            Set(playerScript, "enemy", enemyScript);
            Set(playerScript, "voices", Sounds(Make("Voices", player), Voices("OsmarWin", "StivieWin", "StivieGuardBreak", "DamageOsmar", "OsmarGuardBreak")));
            Set(enemyScript, "refPlayer", playerScript);

            ControlGame control = Make("Controls").AddComponent<ControlGame>();
            Set(playerScript, "refControlGame", control);
            Set(control, "refCount", count);
            Set(control, "refPlayer", playerScript);
            Set(control, "refEnemy", enemyScript);
            Set(control, "scorePlayerText", Label("PlayerScore", hud, "00"));
            Set(control, "scoreEnemyText", Label("EnemyScore", hud, "00"));
            Set(control, "Timer", Label("Timer", hud, "03:00"));
            Set(control, "refGameOver", gameOver);
            Set(control, "difficultyPanel", difficulty);
            Set(control, "refGameOverText", Label("ResultText", ui));
            Set(control, "refHUDHolder", hud);
        }

        /// <summary>The fencer walks from off screen to its mark in two seconds once Init enables it.</summary>
        private static void Fighter(Fighter fighter, float markX)
        {
            GameObject go = fighter.gameObject;
            Set(fighter, "refAnimator", go.AddComponent<Animator>());
            Set(fighter, "defenseParticle", Make("DefenseParticle", go).AddComponent<ParticleSystem>());
            Set(fighter, "guardBreakParticle", Make("GuardBreakParticle", go).AddComponent<ParticleSystem>());
            Set(fighter, "damageParticle", Make("DamageParticle", go).AddComponent<ParticleSystem>());
            Sounds(go, "Whoosh", "Hit", "Clash1", "Clash2");
            ObjectMovement walk = go.AddComponent<ObjectMovement>();
            walk.moveTime = 2;
            walk.enabled = false;
            Set(walk, "endPosition", new Vector3(markX, -1, 0));
        }
    }
}
