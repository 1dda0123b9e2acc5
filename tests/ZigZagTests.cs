/*
 * Play scene 0, the ball run, and check starting, turning, jumping, eating, scoring, losing,
 * winning, path generation, platform drops, the camera and the spinning objects. Each test starts
 * the scene with Play.Start and drives it with clicks, key presses and frame waits. The route to
 * the hamburger depends on the path laid for seed 1, described below, so ToHamburger must change
 * if that layout changes. Named finds every object with an exact name, while GameObject.Find gives
 * only one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ZigZagTests
{
    // Seed 1 lays +x, +z, +x, +z, +x, +z, +z, +x, +z, +x, +z, +x, then +z to the hamburger.
    static readonly string Turns = string.Concat(Enumerable.Repeat(";wait 24;click", 5));
    /// <summary>
    /// The two opening clicks start the run along +z and turn it to +x for the first leg. The Turns
    /// then cover +z, +x, +z, +x and +z. The 49-frame wait spans the doubled +z leg before the
    /// click to +x. The second Turns give +z, +x, +z, +x, +z, and the last 62 frames carry the ball
    /// to the hamburger.
    /// </summary>
    static readonly string ToHamburger = "click;click" + Turns + ";wait 49;click" + Turns + ";wait 62";

    static Rigidbody Ball => Scenes.player.GetComponent<Rigidbody>();
    static Animator Moves => Scenes.player.GetComponent<Animator>();
    static GameObject[] Named(string name) => Engine.objects.Where(go => go.name == name).ToArray();

    [Fact]
    public void FirstClickStartsTheRun()
    {
        Play.Start(0);
        Play.Input("click");
        Assert.False(GameObject.Find("StartPanel"));
        Assert.True(Moves.GetBool("startGame"));
        // The first click hides the start panel and sends the ball along +z at speed 6.
        Assert.Equal(new Vector3(0, 0, 6), Ball.velocity);
        Play.Input("click;wait 4");
        // Four frames after the second click, one point has been counted.
        Assert.Equal(1, ScoreManager.score);
        Play.Input("wait 26");
        // Two ticks and the muffin on the second platform.
        Assert.Equal("3 Score", Play.Get<UnityEngine.UI.Text>("Score").text);
        // More than the 21 platforms laid at the start shows that the path grows while the ball
        // runs.
        Assert.True(Named("Platform(Clone)").Length > 21);
    }

    [Fact]
    public void EachLaterClickSwapsDirectionAndSlims()
    {
        Play.Start(0);
        Play.Input("click;click");
        // The second click swaps the direction to +x; the third swaps it back to +z.
        Assert.Equal(new Vector3(6, 0, 0), Ball.velocity);
        Assert.True(Moves.GetBool("goRight"));
        Play.Input("click");
        Assert.Equal(new Vector3(0, 0, 6), Ball.velocity);
        // After the third click the ball's x and z scale are 0.97, while y is not checked.
        Assert.Equal(0.97f, Scenes.player.transform.localScale.x, 4);
        Assert.Equal(0.97f, Scenes.player.transform.localScale.z, 4);
    }

    [Fact]
    public void SpaceJumpsAndGravityBringsTheBallBack()
    {
        Play.Start(0);
        Play.Input("press Space");
        Assert.True(Moves.GetBool("jump"));
        // Space sets the jump flag and an upward speed of 4.
        Assert.Equal(4, Ball.velocity.y, 3);
        Play.Input("release Space");
        float top = 0;
        for (int i = 0; i < 50; i++)
        {
            Play.Input("wait 1");
            // The lower bound of the clamp is the current maximum, so top keeps the highest y
            // seen. For example, with top at 4.3 and y at 4.0, top stays 4.3.
            top = Mathf.Clamp(Scenes.player.transform.position.y, top, 100);
        }
        Assert.True(top > 4.2f);
        // The ball lands back at its resting height of 3.5, and the landing does not end the game.
        Assert.Equal(3.5f, Scenes.player.transform.position.y, 3);
        Assert.False(GameController.instance.gameOver);
    }

    [Fact]
    public void RunningIntoFoodEatsIt()
    {
        Play.Start(0);
        // The bonus object is read before the run, because its active state is what shows the
        // eating.
        GameObject bonus = Scenes.player.GetComponent<MyPlayerController>().scoreBonus;
        Play.Input("click");
        GameObject muffin = Named("muffin(Clone)")[0];
        Play.Input("click");
        // The test waits one frame at a time, up to 30 frames, until the bonus appears, so the
        // exact frame of contact does not matter.
        for (int i = 0; i < 30 && !bonus.activeSelf; i++) Play.Input("wait 1");
        Assert.True(bonus.activeSelf);
        Assert.Equal("UpUp", bonus.GetComponent<Animator>().state);
        Assert.Equal(1, Scenes.player.GetComponent<AudioSource>().plays);
        // Eating plays one sound, grows the ball to 1.28 in x and raises the score to 2.
        Assert.Equal(1.28f, Scenes.player.transform.localScale.x, 4);
        Assert.Equal(2, ScoreManager.score);
        Play.Input("wait 1");
        // The muffin is gone one frame later and a particle clone has appeared. The bonus hides
        // after 10 more frames, and the particle after 50 more.
        Assert.False(muffin);
        Assert.True(GameObject.Find("particle(Clone)"));
        Play.Input("wait 10");
        Assert.False(bonus.activeSelf);
        Play.Input("wait 50");
        Assert.False(GameObject.Find("particle(Clone)"));
    }

    [Fact]
    public void RunningOffThePathEndsTheRun()
    {
        Play.Start(0);
        // The stored high score of 100 is above anything reached here. A score of 1 is therefore
        // saved as the last score, and 100 stays as the high score in PlayerPrefs and on the
        // panel.
        PlayerPrefs.SetInt("highScore", 100);
        Play.Input("click;wait 40");
        int platforms = Named("Platform(Clone)").Length;
        // Without a turn the ball leaves the path and falls at a fixed -25 along y.
        Assert.Equal(new Vector3(0, -25, 0), Ball.velocity);
        Assert.True(GameController.instance.gameOver);
        Assert.True(Camera.main.GetComponent<CameraFollow>().gameOver);
        Assert.True(GameObject.Find("GameOverPanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("score"));
        Assert.Equal(100, PlayerPrefs.GetInt("highScore"));
        Assert.Equal("1 Final Score", Play.Get<UnityEngine.UI.Text>("FinalScore").text);
        Assert.Equal("100 High Score", Play.Get<UnityEngine.UI.Text>("HighScore").text);
        Play.Input("wait 50");
        // After the game ends, the score stops rising and no more platforms are added.
        Assert.Equal(1, ScoreManager.score);
        Assert.Equal(platforms, Named("Platform(Clone)").Length);
    }

    [Fact]
    public void TheHamburgerWinsAndTheFadeLoadsSampleScene()
    {
        Play.Start(0);
        Play.Input(ToHamburger);
        Assert.True(GameController.instance.gameWon);
        Assert.True(GameObject.Find("GameWonPanel"));
        Assert.False(GameObject.Find("GameOverPanel"));
        int score = ScoreManager.score;
        Play.Input("wait 40");
        // After the win the score stays the same. The scene is still 0 after 40 frames and has
        // loaded level 1 by 60.
        Assert.Equal(score, ScoreManager.score);
        Assert.Equal(0, Application.loadedLevel);
        Play.Input("wait 20");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void PassingAThousandPointsWins()
    {
        Play.Start(0);
        Play.Input("click;click");
        ScoreManager.score = 1000;
        Play.Input("wait 30");
        Assert.True(ScoreManager.instance.gameOver);
        Assert.True(GameController.instance.gameWon);
        Assert.True(GameObject.Find("GameWonPanel"));
        // One more point is counted after the score is set to 1000, so the stored high score reads
        // 1001.
        Assert.Equal(1001, PlayerPrefs.GetInt("highScore"));
    }

    [Fact]
    public void PathStepsFromTheLastPlatformWithFoodByBandsAndTheHamburgerOnTheFifteenth()
    {
        Play.Start(0);
        Play.Input("wait 1");
        GameObject[] path = Named("Platform(Clone)");
        // One frame after start, 21 platforms exist, each placed 3 units along +x or +z from the
        // one before.
        Assert.Equal(21, path.Length);
        string[] foods = { "muffin(Clone)", "iceCream(Clone)", "cake(Clone)", "croissant(Clone)", "donnut(Clone)" };
        for (int i = 1; i < path.Length; i++)
        {
            Vector3 at = path[i].transform.position, step = at - path[i - 1].transform.position;
            Assert.True(step == new Vector3(3, 0, 0) || step == new Vector3(0, 0, 3));
            // Only objects exactly 4 units above a platform count as its food.
            GameObject[] above = Engine.objects.Where(go => go.transform.position == at + new Vector3(0, 4, 0)).ToArray();
            if (i == 15)
            {
                // The fifteenth platform has no food. Instead it carries the hamburger, 3 units
                // above.
                Assert.Empty(above);
                Assert.Single(Named("hamburger(Clone)"), go => go.transform.position == at + new Vector3(0, 3, 0));
            }
            else if (step.x > 0)
            {
                GameObject food = Assert.Single(above);
                Assert.Contains(food.name, foods);
                // A cake comes with a plant 2 units above the platform, and no other food does. A
                // croissant comes with a tree 2 units up and 0.2 along z.
                Assert.Equal(food.name == "cake(Clone)", Named("plant(Clone)").Any(go => go.transform.position == at + new Vector3(0, 2, 0)));
                Assert.Equal(food.name == "croissant(Clone)", Engine.objects.Any(go => go.name.StartsWith("tree") && go.transform.position == at + new Vector3(0, 2, 0.2f)));
            }
            else Assert.All(above, go => Assert.Equal("muffin(Clone)", go.name));
        }
    }

    [Fact]
    public void APlatformDropsAfterTheBallLeavesIt()
    {
        Play.Start(0);
        GameObject first = Named("Platform(Clone)")[0];
        Play.Input("click;click;wait 18");
        // The first platform stays kinematic for 18 frames after the ball turns away. Twenty
        // frames later it falls below y = 0, and after 100 more it has been destroyed.
        Assert.True(first.GetComponent<Rigidbody>().isKinematic);
        Play.Input("wait 20");
        Assert.False(first.GetComponent<Rigidbody>().isKinematic);
        Assert.True(first.transform.position.y < 0);
        Play.Input("wait 100");
        Assert.False(first);
    }

    [Fact]
    public void TheCameraFollowsUntilTheRunEnds()
    {
        Play.Start(0);
        Transform camera = Camera.main.transform;
        Vector3 start = camera.position, offset = Scenes.player.transform.position - start;
        Play.Input("click;wait 12");
        // The camera follows with some lag, so only a 1.5-unit match to the starting offset is
        // required, though it must have moved.
        Assert.True(Vector3.Distance(Scenes.player.transform.position - offset, camera.position) < 1.5f);
        Assert.True(Vector3.Distance(start, camera.position) > 0.5f);
        Play.Input("wait 20");
        // With no turn the run ends after 32 frames. From then on the camera must not move at all.
        Vector3 stopped = camera.position;
        Play.Input("wait 10");
        Assert.Equal(stopped, camera.position);
    }

    [Fact]
    public void TheSpinnersTurn()
    {
        Play.Start(0);
        Play.Input("click;click;wait 20");
        foreach (string name in new[] { "muffin(Clone)", "flower(Clone)", "plant(Clone)", "particle(Clone)" })
            Assert.NotEqual(Quaternion.identity.w, Named(name)[0].transform.rotation.w);
        Assert.NotEqual(Quaternion.identity.w, Engine.objects.First(go => go.name.StartsWith("tree")).transform.rotation.w);
        // Local mode: a tilted plant turns 90 degrees a second about its own up.
        Transform plant = Named("plant(Clone)")[0].transform;
        var turning = plant.GetComponent<RotateGameObject>();
        turning.local = true;
        turning.rot_speed_x = 90;
        // Tilted 90 degrees about x, the plant's up is (0, 0, 1) and its forward is (0, -1, 0). A
        // 90-degree turn about its own up keeps up and swings forward to (1, 0, 0).
        plant.rotation = Quaternion.Euler(90, 0, 0);
        Play.Input("wait 50");
        Assert.True(Vector3.Distance(new Vector3(0, 0, 1), plant.up) < 0.001f);
        Assert.True(Vector3.Distance(new Vector3(1, 0, 0), plant.forward) < 0.001f);
    }

    [Fact]
    public void LeavingAWonGameTriggerFlagsTheWinAndDropsAtOnce()
    {
        Play.Start(0);
        GameObject first = Named("Platform(Clone)")[0];
        // Tagged once the ball is inside, or the ball would take it for the hamburger.
        Play.Input("click");
        // The tag is set after the first click, once the ball is already inside the trigger, so
        // the later exit is what flags the win.
        first.GetComponentInChildren<TriggerCherker>().tag = "WonGame";
        Play.Input("click;wait 20");
        Assert.True(GameController.instance.gameWon);
        Assert.False(first.GetComponent<Rigidbody>().isKinematic);
        // The left platform drops at once, while the next one stays kinematic.
        Assert.True(Named("Platform(Clone)")[1].GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void LosingTheGroundAfterAWinKeepsTheWonPanelAndStillLoadsSampleScene()
    {
        Play.Start(0);
        Play.Input(ToHamburger);
        // With every platform gone the ball falls and gameOver is set, yet the won panel stays and
        // level 1 still loads.
        foreach (GameObject platform in Named("Platform(Clone)")) Object.Destroy(platform);
        Play.Input("wait 2");
        Assert.True(GameController.instance.gameOver);
        Assert.True(GameObject.Find("GameWonPanel"));
        Assert.False(GameObject.Find("GameOverPanel"));
        Play.Input("wait 50");
        Assert.Equal(1, Application.loadedLevel);
    }
}
