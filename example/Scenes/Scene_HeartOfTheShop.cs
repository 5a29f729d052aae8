/*
 * Builds the heart scene: an orthographic camera and a canvas whose Heart component gets a screen
 * transition. A DotPlacementHandler receives a dot prefab, a spiral particle spawner prefab, the
 * dot line sequence and a Dots container. Every Dot prefab refers to one OnDotDestroyed event
 * asset, and the handler is subscribed to that event last.
 */
using UnityEngine;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The heart of the shop: it beats for a while, then the diary follows. Meanwhile lines of dots appear one after another for the cursor to touch.</summary>
    public static class Scene_HeartOfTheShop
    {
        public static void Build()
        {
            GameObject cam = Obj("Main Camera");
            cam.tag = "MainCamera";
            Add<Camera>(cam).orthographic = true;
            cam.transform.position = new Vector3(0f, 0f, -10f);
            GameObject canvas = Common.Canvas("HeartOfTheShop");
            Add<Heart>(canvas, "screenTransition", Common.Transition(canvas));

            GameEvent dotDestroyed = Asset<GameEvent>("OnDotDestroyed");
            GameObject dot = Prefab("Dot");
            Add<Dot>(dot, "onDotDestroyedEvent", dotDestroyed);
            GameObject spawner = Prefab("SpiralParticleSpawner");
            Add<SpiralParticleSpawner>(spawner, "spiralParticle", Add<SpiralMover>(Prefab("SpiralParticle")));
            GameObject lines = Obj("DotLines");
            // Two lines in world units. The first runs from (-2, 0) to (0, 0), the second from (0,
            // 0) up to (0, 2) and on to (1, 2). Each point becomes a named transform, for example
            // Line1_Point2 at (1, 2).
            Vector2[][] points = { new[] { new Vector2(-2f, 0f), new Vector2(0f, 0f) }, new[] { new Vector2(0f, 0f), new Vector2(0f, 2f), new Vector2(1f, 2f) } };
            DotLine[] sequence = new DotLine[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                sequence[i] = new DotLine { positions = new Transform[points[i].Length] };
                for (int j = 0; j < points[i].Length; j++)
                {
                    GameObject p = Obj("Line" + i + "_Point" + j, lines);
                    p.transform.position = points[i][j];
                    sequence[i].positions[j] = p.transform;
                }
            }
            DotPlacementHandler handler = Add<DotPlacementHandler>("DotPlacementHandler", null, "spiralSpawnerPrefab", spawner.GetComponent<SpiralParticleSpawner>(),
                "dotPrefab", dot.GetComponent<Dot>(), "dotLines", Add<DotLines>(lines, "lineSequence", sequence), "dotContainer", Obj("Dots").transform);
            // Subscribes on the asset the Dot prefab references, so any dot raising it reaches
            // this handler.
            dotDestroyed.onRaised += handler.OnDotDestroyed;
        }
    }
}
