using UnityEngine;
using static Example.Layout;

namespace Example
{
    /// <summary>
    /// The menu: SceneControl (the start, kept across loads; its sport buttons call LoadScene), the
    /// medal panel RankMedal, toggled by its button, and the Ranking buttons.
    /// </summary>
    public static class MainScene
    {
        public static void Build()
        {
            MainCamera();
            Make("SceneControl").AddComponent<SceneControl>();
            Make("GameManager").AddComponent<GameManager>();
            GameObject menu = Make("Menu", null, 0, 0, typeof(RectTransform));
            Label("Title", menu, "Sports");

            GameObject panel = Make("RankMedal", menu, 0, 0, typeof(RectTransform));
            RankMedal medals = panel.AddComponent<RankMedal>();
            medals.goldText = Label("GoldMedals", panel);
            medals.silverText = Label("SilverMedals", panel);
            medals.bronzeText = Label("BronzeMedals", panel);
            medals.unlockText = Label("UnlockGoal", panel);

            Make("Ranking", menu, 0, 0, typeof(RectTransform)).AddComponent<Ranking>();
        }
    }
}
