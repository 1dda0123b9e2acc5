/*
 * Play scene 1 through short scripts and check the flying character's movement, eating, falling,
 * level change, camera, bricks and wheel. Each test starts the scene fresh with Play.Start and
 * feeds it semicolon-separated commands through Play.Input: key presses and releases, and waits
 * counted in frames. It then checks the player's transform, the Animator flags, the
 * charController's stamina and FlyingSpeed, and the console lines captured by Play.Log. The
 * positions and counts asserted follow from those exact frame counts, so a changed wait changes
 * what is reached.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class FlyingTests
{
    static charController Vegas => Scenes.player.GetComponent<charController>();
    static Animator Moves => Scenes.player.GetComponent<Animator>();
    /// <summary>
    /// The pattern is ^, the escaped text, an optional carriage return, then $, with Multiline set,
    /// so only whole lines equal to the text are counted. For example, "End Game" is not counted
    /// inside "End Game over", and Windows line endings still match.
    /// </summary>
    static int Count(System.IO.StringWriter log, string line) => Regex.Matches(log.ToString(), "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;

    [Fact]
    public void UpFliesForwardAndTheSidesTurn()
    {
        Play.Start(1);
        Play.Input("press UpArrow;wait 9");
        // Nine frames of UpArrow carry the player exactly one unit forward, and the isFlying flag
        // is set while the key is held.
        Assert.Equal(1.0f, Scenes.player.transform.position.z, 3);
        Assert.True(Moves.GetBool("isFlying"));
        Play.Input("release UpArrow;press RightArrow;wait 9");
        Assert.False(Moves.GetBool("isFlying"));
        // Holding RightArrow for nine frames turns the player 30 degrees about y, checked by
        // comparing forward vectors within a small tolerance.
        Assert.True(Vector3.Distance(Quaternion.Euler(0, 30, 0) * Vector3.forward, Scenes.player.transform.forward) < 0.001f);
        Play.Input("press Space");
        Assert.True(Moves.GetBool("isKicking"));
    }

    [Fact]
    public void BackwardInputStandsStill()
    {
        Play.Start(1);
        Play.Input("press DownArrow;wait 20");
        // The position minus the start point (0, 1, 0) must be exactly zero, so even a tiny
        // backward drift fails the test.
        Assert.Equal(Vector3.zero, Scenes.player.transform.position - new Vector3(0, 1, 0));
        Assert.False(Moves.GetBool("isFlying"));
    }

    [Fact]
    public void FoodAddsStaminaSpeedAndGirth()
    {
        Play.Start(1);
        var log = Play.Log();
        GameObject food = GameObject.Find("Food");
        Play.Input("press UpArrow;wait 55");
        Assert.Equal(150, Vegas.stamina);
        Assert.Equal(8, Vegas.FlyingSpeed);
        Assert.Equal(1.3f, Scenes.player.transform.localScale.x, 4);
        Assert.Equal(1.3f, Scenes.player.transform.localScale.z, 4);
        // The two spaces in the text are part of the printed line and must match exactly. A count
        // of 1 shows the pickup was reported once, not on every frame of contact.
        Assert.Equal(1, Count(log, "item aquired  8"));
        Assert.Equal(1, Count(log, "Collision detected"));
        // A destroyed GameObject converts to false, so this checks that the food was removed after
        // being eaten.
        Assert.False(food);
        Assert.Equal("150", Play.Get<UnityEngine.UI.Text>("Stamina").text);
    }

    [Fact]
    public void AnItemAddsStaminaAndGirthButNoSpeed()
    {
        Play.Start(1);
        // The food is removed first, so the only pickup on the way is the Item. That pickup gives
        // stamina 50 and girth, but the speed stays at 5.
        Object.Destroy(GameObject.Find("Food"));
        var log = Play.Log();
        Play.Input("press UpArrow;wait 95");
        Assert.Equal(50, Vegas.stamina);
        Assert.Equal(5, Vegas.FlyingSpeed);
        Assert.Equal(1.3f, Scenes.player.transform.localScale.x, 4);
        Assert.Equal(1, Count(log, "item aquired  50"));
        Assert.False(GameObject.Find("Item"));
    }

    [Fact]
    public void FallingOffEndsTheGameOnceAndRestartsTwoSecondsLater()
    {
        Play.Start(1);
        var log = Play.Log();
        Play.Input("press UpArrow;wait 214;release UpArrow");
        Assert.True(Scenes.player.transform.position.y < 0);
        // After 214 frames the player has fallen below y = 0 and "End Game" has been printed
        // exactly once.
        Assert.Equal(1, Count(log, "End Game"));
        Play.Input("wait 85");
        // 85 frames after the fall the reload has not happened yet; 10 frames later it has, and
        // "End Game" is still counted once, so it is not printed again while the player keeps
        // falling.
        Assert.Equal(0, Count(log, "load scene 1 (SampleScene)"));
        Play.Input("wait 10");
        Assert.Equal(1, Count(log, "End Game"));
        Assert.Equal(1, Count(log, "load scene 1 (SampleScene)"));
        // After the reload the player is back at the scene's start point, (0, 1, 0).
        Assert.Equal(new Vector3(0, 1, 0), Scenes.player.transform.position);
    }

    [Fact]
    public void TheHamburgerLoadsTheSecondLevel()
    {
        Play.Start(1);
        // The path turns right for 29 frames, then flies forward for 100 frames into the
        // hamburger. Application.loadedLevel reads 2 afterwards.
        Play.Input("press RightArrow;wait 29;release RightArrow;press UpArrow;wait 100;release UpArrow");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void TheCameraFollowsAndLooksAtBigvegas()
    {
        Play.Start(1);
        Transform camera = Camera.main.transform;
        // The offset is measured before any movement. Later the camera must sit at that same
        // offset from the player and face it.
        Vector3 offset = camera.position - Scenes.player.transform.position;
        Play.Input("press UpArrow;wait 40;release UpArrow;wait 10");
        Assert.True(Vector3.Distance(Scenes.player.transform.position + offset, camera.position) < 0.01f);
        // The camera's forward must equal the normalized direction from the camera to the player,
        // within 0.001.
        Assert.True(Vector3.Distance((Scenes.player.transform.position - camera.position).normalized, camera.forward) < 0.001f);
    }

    [Fact]
    public void SpaceBreaksATouchedBrickAndEveryTouchDrops()
    {
        Play.Start(1);
        GameObject brick = GameObject.Find("Brick");
        Play.Input("press UpArrow;wait 100");
        // Touching the brick leaves it in place but spawns a Drop clone; only Space breaks it,
        // which the destroyed reference then shows as false.
        Assert.True(brick);
        Assert.True(GameObject.Find("Drop(Clone)"));
        Play.Input("press Space");
        Assert.False(brick);
    }

    [Fact]
    public void UpAndDownSpinTheWheelAndItsMotionAmountFollows()
    {
        Play.Start(1);
        Rigidbody wheel = GameObject.Find("Wheel").GetComponent<Rigidbody>();
        Material material = GameObject.Find("Wheel").GetComponent<Renderer>().material;
        // The property id is looked up once and used to read the float from the wheel's material
        // after each step.
        int motion = Shader.PropertyToID("_MotionAmount");
        Play.Input("press UpArrow;wait 9");
        // Nine frames of UpArrow leave the wheel spinning at -10 about x, with a motion amount of
        // 0.1.
        Assert.Equal(-10, wheel.angularVelocity.x, 3);
        Assert.Equal(0.1f, material.GetFloat(motion), 3);
        Play.Input("wait 30");
        // After 30 more frames the motion amount reads 0.25. Reversing to DownArrow for 80 frames
        // brings it to -0.25.
        Assert.Equal(0.25f, material.GetFloat(motion), 3);
        Play.Input("release UpArrow;press DownArrow;wait 80");
        Assert.Equal(-0.25f, material.GetFloat(motion), 3);
    }
}
