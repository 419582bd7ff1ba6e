/*
 * Tests a spring that pulls one body toward a target, and the peel mesh's cutting and rolling.
 * Each test builds its objects inactive, sets their fields, then activates them so the components
 * start with those values. It then advances the engine with EngineHost.Run or Step at fixed time
 * steps before checking positions, cut flags or vertices.
 */
using TheGame.Jiggle;
using UnityEngine;
using ZenreLin.QuickMesh;
using Xunit;

namespace TheGame.Tests
{
    public class JiggleAndPeelTests : PlayerTestBase
    {
        [Fact]
        public void SpringPullsTheBodyToItsDistanceFromTheTargetAndSettles()
        {
            var target = new GameObject("target").transform;
            var body = new GameObject("body").transform;
            body.position = new Vector3(5, 0, 0);
            var spring = new GameObject("spring");
            // The spring's object stays inactive until its fields are set, so its start-up code
            // sees the body, target and constants rather than defaults.
            spring.SetActive(false);
            var single = spring.AddComponent<SpringWithSingleBody>();
            single.body1Transform = body;
            single.targetTransform = target;
            single.distance = 1f;
            single.spring = 20f;
            single.damping = 6f;
            spring.SetActive(true);

            // The body starts 5 units from the target with a rest distance of 1, so it has 4 units
            // to travel. After 0.3 s of 0.02 s steps it should already be under x = 4. After 5
            // more seconds it should rest at x = 1 with almost no velocity.
            EngineHost.Run(0.3f, 0.02f);
            Assert.True(body.position.x < 4f);
            EngineHost.Run(5f, 0.02f);
            Assert.Equal(1f, body.position.x, 2);
            Assert.True(single.body1Velocity.magnitude < 0.01f);
        }

        [Fact]
        public void PeelCutAlongALineMarksTheTrianglesItCrosses()
        {
            var plane = new GameObject("plane");
            plane.SetActive(false);
            var grid = plane.AddComponent<PlaneQuickMesh>();
            grid.xSize = 4;
            grid.gridNumberX = 4;
            plane.SetActive(true);
            var peel = new PeelMesh { peelingTransform = plane.transform, referenceMesh = plane.GetComponent<MeshFilter>().sharedMesh, shellMesh = new Mesh() };
            peel.CalculateTriangleCenters();

            var tool = new PeelMesh.CutToolData { localRightNormal = Vector3.right };
            // Probes points along z = -0.4 every 0.05, from x = -1.95 toward -0.05, each with a
            // 0.001 radius. The IsCutTriangle check stops a triangle found again by a neighbouring
            // probe from being cut twice. Triangles 0 to 3 should end up cut and 4 to 7 untouched.
            for (var x = -1.95f; x <= -0.05f; x += 0.05f)
                foreach (var triangle in peel.FindTriangles(new Vector3(x, 0, -0.4f), 0.001f))
                    if (!peel.IsCutTriangle(triangle))
                        peel.CutTriangle(triangle, tool, out _);

            for (var triangle = 0; triangle < 8; triangle++)
                Assert.Equal(triangle < 4, peel.IsCutTriangle(triangle));
        }

        [Fact]
        public void PeeledShellRollsUpAboutTheKnifesRightAxisByRollSpeedASecond()
        {
            var plane = new GameObject("plane");
            plane.SetActive(false);
            plane.AddComponent<PlaneQuickMesh>().gridNumberX = 4;
            var knife = new GameObject("knife");
            // The knife sits 0.1 off the origin on x and z, inside the 0.2 ray distance, so the
            // first step cuts and creates the Shell object.
            knife.transform.position = new Vector3(0.1f, 0, 0.1f);
            var peeler = plane.AddComponent<PeelMeshMono>();
            peeler.peelingGameObj = peeler.peelingParent = plane;
            peeler.knifeGameObj = knife;
            peeler.rayDistance = 0.2f;
            peeler.rollSpeed = 90f;
            plane.SetActive(true);

            EngineHost.Step(0.02f);
            // Moving the knife 5 units up ends cutting, so later steps only roll the shell that
            // already exists.
            knife.transform.position = new Vector3(0, 5, 0);
            var shell = GameObject.Find("Shell").GetComponent<MeshFilter>().mesh;
            // Mesh.vertices returns a copy, so this array is a snapshot of the shell before it
            // rolls.
            var cut = shell.vertices;
            Assert.NotEmpty(cut);
            // At 90 degrees a second for 1 s, each snapshot vertex should end up rotated 90
            // degrees about the X axis, within 0.05.
            EngineHost.Run(1f, 0.02f);
            for (var i = 0; i < cut.Length; i++)
                AssertNear(Quaternion.AngleAxis(90f, Vector3.right) * cut[i], shell.vertices[i], 0.05f);
        }
    }
}
