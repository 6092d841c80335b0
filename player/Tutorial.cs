// Does Unity's part of loading the Tutorial scene (build index 1, loaded additively): its manager, the
// tutorial gameplay with its balls and Board_Tutorial, the guide lines, the bounce bar, the tip and a camera.
using System.Collections.Generic;
using Basketball;
using UnityEngine;

static class Tutorial
{
    public static void Build()
    {
        // Each root object is kept in roots and switched on only at the end, so the components
        // added below wake up after their fields are set.
        var roots = new List<GameObject>();
        GameObject Root(string name) { var go = Make.Go(name, null, false); roots.Add(go); return go; }

        var cameraGo = Root("Tutorial Camera");
        // Camera.main finds a camera by this tag.
        cameraGo.tag = "MainCamera";
        // At z = -10 the camera sits in front of the z = 0 plane the scene is built on.
        cameraGo.transform.position = new Vector3(0f, 0f, -10f);
        var camera = cameraGo.AddComponent<Camera>();
        camera.orthographic = true;
        // At size 10 the view spans 20 units vertically, from y = -10 to 10 around the camera.
        camera.orthographicSize = 10f;

        var board = Prefabs.Board("Board_Tutorial", false);
        board.SetActive(false);
        roots.Add(board);
        var bounceBar = Root("BounceBar");
        var bar = Make.Add<BoxCollider2D>("Bar", bounceBar.transform);
        bar.size = new Vector2(3f, 0.4f);
        bar.transform.localPosition = new Vector3(0f, Prefabs.BarY, 0f);
        // BallScript counts a collision with an object tagged Bar as a bar hit.
        bar.tag = "Bar";

        var balls = Root("TutorialBalls");
        GameObject ball;
        using (Engine.Assets()) ball = Prefabs.BallPrefab<TutorialBall>();
        var play = Root("TutorialGamePlay").AddComponent<TutorialGamePlay>();
        play.board = board;
        // The three pooled balls, named Ball0 to Ball2, start inactive.
        play.ballsArray = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            play.ballsArray[i] = Object.Instantiate(ball, balls.transform);
            play.ballsArray[i].name = "Ball" + i;
            play.ballsArray[i].SetActive(false);
        }
        Make.Set(play, "m_forceThrowBall", Prefabs.ThrowForce);
        Make.Set(play, "m_forceTorqueBall", 5f);
        Make.Set(play, "m_maxTimeToSwipe", 0.5f);

        var managerGo = Root("TutorialManager");
        var manager = managerGo.AddComponent<TutorialManager>();
        manager.gamePlay = play;
        manager.tip = Make.Add<TextMesh>("tip", managerGo.transform);
        manager.tip.transform.localPosition = new Vector3(0f, -2f, 0f);
        manager.bounceBar = bounceBar;
        // Line 0 runs from the ball up to the hoop, line 1 up to the bar and back down into the hoop.
        GameObject point, arrow;
        using (Engine.Assets())
        {
            // Both templates are shared by the two guide lines as their point and arrow prefabs.
            point = Make.Add<SpriteRenderer>("LinePoint", null).gameObject;
            arrow = Make.Add<SpriteRenderer>("LineArrow", null).gameObject;
        }
        manager.lines = new List<GameObject>();
        var paths = new[] { new[] { -6.1f, Prefabs.HoopY }, new[] { -6.1f, Prefabs.BarY, Prefabs.HoopY } };
        for (int l = 0; l < 2; l++)
        {
            var line = Make.Go("GuideLine" + l, managerGo.transform, false);
            var guide = line.AddComponent<GuideLine>();
            guide.pointPrefab = point;
            guide.arrowPrefab = arrow;
            guide.linePoints = new List<Transform>();
            // Points become children of their line, in path order.
            for (int i = 0; i < paths[l].Length; i++)
                guide.linePoints.Add(Make.Go("P" + i, line.transform, new Vector3(0.3f * i, paths[l][i], 0f)).transform);
            manager.lines.Add(line);
        }

        foreach (var root in roots) root.SetActive(true);
    }
}
