/*
 * Builds a KiteAndRope with kite, ropeAll and weightGo children and a registered rope link prefab,
 * then prints the links it made at start, their joints, and the body types before and after
 * SetEnabledWithAllRigidbody. It also prints the kite's velocity after PlayAddForce. A second
 * build, with links already under ropeAll, lists ropeAll's children to show those links are kept.
 */
using System;
using UnityEngine;

namespace Example
{
    /// <summary>A kite, its rope holder and a weight under one KiteAndRope, with the rope link prefab registered as the engine's asset.</summary>
    public class KiteScene
    {
        public KiteAndRope kiteAndRope;
        public GameObject kite, ropeAll, weight;

        /// <summary>
        /// chainCount becomes RopeChainCount. existingLinks adds children named placed0, placed1
        /// and so on under ropeAll before activation. The link prefab, 8 x 20 with a Rigidbody2D
        /// and a HingeJoint2D, is registered before the root is activated, so a load of that path
        /// at start returns it.
        /// </summary>
        public static KiteScene Build(int chainCount, int existingLinks = 0)
        {
            GameObject canvas = Scene.NewCanvas();
            var link = new GameObject("rope");
            ((RectTransform)link.transform).sizeDelta = new Vector2(8, 20);
            link.AddComponent<Rigidbody2D>();
            link.AddComponent<HingeJoint2D>();
            Resources.Register("KidsShape/Contents/p003_match/prefab/rope", link);

            var scene = new KiteScene();
            GameObject root = Scene.Child(canvas, "kiteAndRope");
            // The root stays inactive until every child and field is set, so KiteAndRope's
            // activation sees a complete setup.
            root.SetActive(false);
            scene.kite = Scene.Child(root, "kite");
            scene.kite.AddComponent<Rigidbody2D>();
            scene.ropeAll = Scene.Child(root, "ropeAll");
            scene.ropeAll.AddComponent<Rigidbody2D>();
            for (int i = 0; i < existingLinks; i++)
                Scene.Child(scene.ropeAll, "placed" + i);
            scene.weight = Scene.Child(root, "weightGo");
            scene.weight.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            scene.weight.AddComponent<DistanceJoint2D>();
            scene.kiteAndRope = root.AddComponent<KiteAndRope>();
            scene.kiteAndRope.IsUseEditorInitRope = true;
            scene.kiteAndRope.RopeChainCount = chainCount;
            root.SetActive(true);
            EngineHost.RunFrame(Scene.Frame);
            return scene;
        }

        /// <summary>
        /// HingeJoint2D and DistanceJoint2D both derive from Joint2D, so one lookup serves the rope
        /// links and the weight. The result is "-" when there is no joint or it has no connected
        /// body.
        /// </summary>
        public static string Joint(GameObject go)
        {
            Joint2D joint = go.GetComponent<Joint2D>();
            return joint && joint.connectedBody ? joint.connectedBody.name : "-";
        }

        private void PrintBodies(string step)
        {
            Console.WriteLine($"-- {step}");
            // Lists every active Rigidbody2D under the root, including the rope links, so the body
            // types can be compared before and after the call.
            foreach (Rigidbody2D body in kiteAndRope.GetComponentsInChildren<Rigidbody2D>())
                Console.WriteLine($"   {body.name,-9} {body.bodyType}");
        }

        public static void Run(string[] args)
        {
            int count = int.Parse(Program.Arg(args, 0, "5"));
            KiteScene scene = Build(count);
            Console.WriteLine($"-- rope of {count} links built at Start");
            foreach (Transform link in scene.ropeAll.transform)
                Console.WriteLine($"   {link.name} at {link.localPosition}, hinged to {Joint(link.gameObject)}");
            Console.WriteLine($"   weightGo's distance joint holds {Joint(scene.weight)}");
            scene.PrintBodies("bodies after Start");
            scene.kiteAndRope.SetEnabledWithAllRigidbody(true);
            scene.PrintBodies("bodies after SetEnabledWithAllRigidbody(true)");
            scene.kiteAndRope.PlayAddForce(new Vector2(30, 120));
            Console.WriteLine($"-- kite velocity after PlayAddForce((30, 120)): {scene.kite.GetComponent<Rigidbody2D>().velocity}");
            // Build starts from Scene.NewCanvas, which resets the engine host first, so the first
            // scene's objects are not part of this second one.
            scene = Build(count, count);
            Console.WriteLine($"-- a rope that already has {count} links keeps them:");
            foreach (Transform link in scene.ropeAll.transform)
                Console.Write($"   {link.name}");
            Console.WriteLine();
        }
    }
}
