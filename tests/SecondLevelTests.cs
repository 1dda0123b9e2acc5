/*
 * Play level 2 and check the player's eased walking, rolling, turning and falling, the enemy's
 * reaction to distance, deaths and reloads, points, the gem, the finish total, shrinking and the
 * camera. Each test starts the level with Play.Start, then drives it with key presses and frame
 * waits. ScoringSystemLvl2.theScore and script.stamina are static, so tests set them directly
 * before playing; these values survive a reload of the level.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SecondLevelTests
{
    static Transform Player => Scenes.player.transform;
    static Animator Moves => Scenes.player.GetComponent<Animator>();

    [Fact]
    public void ArrowsWalkEasedAlongTheCameraAndTurnAndAnAirbornePlayerFalls()
    {
        Play.Start(2);
        Play.Input("wait 1;press UpArrow");
        float[] z = new float[3];
        // The wait runs in the loop's iterator part, so z[i] is read before each of three
        // one-frame waits, and the final position is read after the last one.
        for (int i = 0; i < 3; i++, Play.Input("wait 1")) z[i] = Player.position.z;
        // Each frame's step forward is larger than the one before, which shows the walk eases in
        // rather than starting at full speed.
        Assert.True(Player.position.z - z[2] > z[2] - z[1] && z[2] - z[1] > z[1] - z[0]);
        Assert.True(Moves.GetBool("isWalking"));
        Play.Input("release UpArrow;press Space");
        Assert.False(Moves.GetBool("isWalking"));
        Assert.True(Moves.GetBool("isRolling"));
        float x = Player.position.x;
        Play.Input("release Space;press RightArrow");
        // Pressing RightArrow alone shifts x by 0.5 straight away, before any wait.
        Assert.Equal(x + 0.5f, Player.position.x, 3);
        Play.Input("wait 9;release RightArrow");
        Assert.False(Moves.GetBool("isRolling"));
        // After ten frames of RightArrow in total, the player faces 10 degrees to the right of
        // forward.
        Assert.True(Vector3.Distance(Quaternion.Euler(0, 10, 0) * Vector3.forward, Player.forward) < 0.001f);
        Play.Input("press DownArrow;wait 14;release DownArrow");
        Assert.False(Moves.GetBool("isWalking"));
        float high = Player.position.y;
        // Walking back for 14 frames leaves the player above y = 1.5. Two frames later it is 0.36
        // lower, and after 50 more it rests at y = 1.
        Assert.True(high > 1.5f);
        Play.Input("wait 2");
        Assert.Equal(high - 0.36f, Player.position.y, 3);
        Play.Input("wait 50");
        Assert.Equal(1, Player.position.y, 3);
    }

    [Fact]
    public void TheEnemyIdlesChasesAndAttacksByDistance()
    {
        Play.Start(2);
        Transform enemy = GameObject.Find("Enemy").transform;
        Animator enemyMoves = enemy.gameObject.GetComponentInChildren<Animator>();
        Play.Input("wait 2");
        Assert.False(enemyMoves.GetBool("isWalking"));
        Assert.False(enemyMoves.GetBool("isAttacking"));
        // With the player far away, the enemy neither walks nor attacks and stays at z = 28.
        Assert.Equal(28, enemy.position.z, 3);
        // Placing the player 8 units from the enemy makes it walk; over 10 frames it closes 0.63
        // along z.
        Player.position = new Vector3(0, 1, 20);
        Play.Input("wait 10");
        Assert.True(enemyMoves.GetBool("isWalking"));
        Assert.False(enemyMoves.GetBool("isAttacking"));
        Assert.Equal(28 - 0.63f, enemy.position.z, 3);
        // At 1.5 units to the side the enemy attacks, and it turns until its forward points mostly
        // along +x, toward the player.
        Player.position = enemy.position + new Vector3(1.5f, 0, 0);
        Play.Input("wait 10");
        Assert.True(enemyMoves.GetBool("isAttacking"));
        Assert.True(enemy.forward.x > 0.5f);
    }

    [Fact]
    public void TouchingTheEnemyKillsAndTheReloadKeepsThePoints()
    {
        Play.Start(2);
        // The score is reset because its static value carries over from earlier tests.
        ScoringSystemLvl2.theScore = 0;
        Text dead = Play.Get<Text>("DeadText");
        var log = Play.Log();
        Play.Input("press UpArrow;wait 45;release UpArrow;wait 30;press UpArrow;wait 20");
        Assert.Equal("! ! ! DEAD ! ! !", dead.text);
        // The death reloads Level2, so the loaded level is still 2. One frame later the point
        // gathered on the way is still counted and shown.
        Assert.Contains("load scene 2 (Level2)", log.ToString());
        Assert.Equal(2, Application.loadedLevel);
        Play.Input("wait 1");
        Assert.Equal(1, ScoringSystemLvl2.theScore);
        Assert.Equal("SCORE: 1", Play.Get<Text>("ScoreText").text);
    }

    [Fact]
    public void APointPlaysItsSoundScoresAndGoes()
    {
        Play.Start(2);
        // The score starts at 4, so collecting the single point must give 5.
        ScoringSystemLvl2.theScore = 4;
        GameObject point = GameObject.Find("Point");
        Play.Input("press UpArrow;wait 20;release UpArrow");
        Assert.Equal(1, point.GetComponent<AudioSource>().plays);
        Assert.Equal(5, ScoringSystemLvl2.theScore);
        Assert.False(point);
        Assert.Equal("SCORE: 5", Play.Get<Text>("ScoreText").text);
    }

    [Fact]
    public void TheGemTurnsAndHidesWhenTouched()
    {
        Play.Start(2);
        GameObject gem = GameObject.Find("Gem");
        Play.Input("wait 5");
        // A w component below 1 means the gem has turned away from the identity rotation.
        Assert.NotEqual(1, gem.transform.rotation.w, 3);
        Play.Input("press UpArrow;wait 30");
        Assert.False(gem.activeSelf);
    }

    [Fact]
    public void TheFinishSumsTheThreeLevels()
    {
        Play.Start(2);
        ScoringSystemLvl2.theScore = 2;
        script.stamina = 200;
        PlayerPrefs.SetInt("score", 24);
        Play.Input("press UpArrow;wait 40;release UpArrow");
        // The total is 24 stored points plus 200 stamina plus the level score. The level score is
        // 2, plus the point that 20 frames of UpArrow are shown to collect: 24 + 200 + 3 = 227.
        Assert.Equal("GAME FINISHED!!! FINAL SCORE: 227", Play.Get<Text>("DeadText").text);
    }

    [Fact]
    public void ShrinkingToOnePointSevenKillsAndPointsGrow()
    {
        Play.Start(2);
        ScoringSystemLvl2.theScore = 0;
        Text dead = Play.Get<Text>("DeadText");
        Play.Input("wait 1498");
        // After 1498 frames the player has shrunk to 1.7004 in x and z only, and is still alive.
        Assert.Equal(1.7004f, Player.localScale.x, 4);
        Assert.Equal(1.7004f, Player.localScale.z, 4);
        Assert.Equal(1, Player.localScale.y);
        Assert.Equal("", dead.text);
        var log = Play.Log();
        Play.Input("wait 2");
        // Two frames later it has passed the limit, so the death text is shown and the level
        // reloads.
        Assert.Equal("! ! ! DEAD ! ! !", dead.text);
        Assert.Contains("load scene 2 (Level2)", log.ToString());
        float x = Player.localScale.x;
        ScoringSystemLvl2.theScore = 1;
        Play.Input("wait 10");
        // With a score of 1 after the reload, the player grows 0.0198 per frame: 10 frames add
        // 0.198 to x.
        Assert.Equal(x + 10 * 0.0198f, Player.localScale.x, 4);
    }

    [Fact]
    public void TheCameraFollowsAtItsOffsetAndLooksAtThePlayer()
    {
        Play.Start(2);
        Transform camera = Camera.main.transform;
        Play.Input("press UpArrow;wait 20;release UpArrow;wait 60");
        // After the player stops, the camera settles at the player's position plus (0, 5, -8) and
        // looks at the player.
        Assert.True(Vector3.Distance(Player.position + new Vector3(0, 5, -8), camera.position) < 0.01f);
        Assert.True(Vector3.Distance((Player.position - camera.position).normalized, camera.forward) < 0.001f);
    }
}
