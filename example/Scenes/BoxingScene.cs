using Boxe;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using static Example.Layout;

namespace Example
{
    /// <summary>
    /// Boxing: the difficulty buttons (click Controlers Init 1..3), the countdown, then the four
    /// on-screen buttons, wired to the boxer's IsPressingButton (UpLeft, UpRight, DownLeft, DownRight).
    /// </summary>
    public static class BoxingScene
    {
        public static void Build()
        {
            MainCamera();
            GameObject ui = Make("Canvas", null, 0, 0, typeof(RectTransform));
            GameObject difficulty = DifficultyPanel(ui);
            ControlCont count = Countdown(ui);
            GameOverControl gameOver = GameUI(ui, 20, 45, 70);

            GameObject player = Make("Player", null, -1.5f, -1);
            Player playerScript = player.AddComponent<Player>();
            GameObject enemy = Make("Provolone", null, 1.5f, -1);
            Enemy enemyScript = enemy.AddComponent<Enemy>();
            SoundEvent voices = Sounds(Make("Voices"), Voices("OsmarDamage", "OsmarDead", "ProvoloneDead"));
            Fighter(playerScript, Picture("PlayerLife", ui), voices);
            Fighter(enemyScript, Picture("EnemyLife", ui), voices);
            Sounds(player, "Hit", "Dodge", "HitDefense");
            Sounds(enemy, "Hit");
            Set(playerScript, "enemy", enemyScript);
            Set(playerScript, "defenseParticle", Make("DefenseParticle", player).AddComponent<ParticleSystem>());
            Set(enemyScript, "refPlayer", playerScript);
            Set(enemyScript, "refRenderer", enemy.AddComponent<SpriteRenderer>());
            Set(enemyScript, "guardBreakParticle", Make("GuardBreakParticle", enemy).AddComponent<ParticleSystem>());

            ControlGame control = Make("Controlers").AddComponent<ControlGame>();
            Set(control, "refControlCount", count);
            Set(control, "difficultyPanel", difficulty);
            Set(control, "refGameOver", gameOver);
            Set(control, "refPlayerScript", playerScript);
            Set(control, "refEnemyScript", enemyScript);
        }

        private static void Fighter(Fighters fighter, Image lifeBar, SoundEvent voices)
        {
            Set(fighter, "refAnimator", fighter.gameObject.AddComponent<Animator>());
            Set(fighter, "lifeBar", lifeBar);
            Set(fighter, "leftDamageParticle", Make("LeftDamage", fighter.gameObject).AddComponent<ParticleSystem>());
            Set(fighter, "rightDamageParticle", Make("RightDamage", fighter.gameObject).AddComponent<ParticleSystem>());
            Set(fighter, "voices", voices);
        }
    }
}
