using UnityEngine;

namespace Example
{
    /// <summary>The scenes the game loads by name; the game starts in Main.</summary>
    public static class Scenes
    {
        public static void Start()
        {
            Engine.Register("Main", MainScene.Build);
            Engine.Register("Bow", BowScene.Build);
            Engine.Register("Boxing", BoxingScene.Build);
            Engine.Register("Fencing", FencingScene.Build);
            Engine.Register("WeightLifting", WeightLiftingScene.Build);
            Engine.Register("TripleJump", TripleJumpScene.Build);
            Engine.Load("Main");
            Engine.Step();
        }
    }
}
