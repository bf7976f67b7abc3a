/*
 * Drives the game through Program.Start and Program.Play as typed lines would, then reads results
 * off Engine's objects and the console text. Play restarts the scene with a fresh StringWriter for
 * Console, and later Program.Play calls keep the state between lines. Engine, Time, Input, the
 * pause flag and output are all static, so the tests rely on running one at a time, as xUnit runs
 * the tests of one class.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the game, then the rules the jobs rest on, played through the example's
/// scenes and input lines as the program runs them.</summary>
public class JobTests
{
    static StringWriter output;

    static void Play(string scene, params string[] lines)
    {
        output = new StringWriter();
        Console.SetOut(output);
        Program.Start(scene);
        foreach (var line in lines)
            Program.Play(line);
    }

    /// <summary>
    /// Engine.Find gives null for a missing object, so Get fails there; tests that expect an object
    /// gone call Find and check for null.
    /// </summary>
    static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();

    static Vector3 At(string name) => Engine.Find(name).transform.position;

    static Vector2 Velocity => Get<Rigidbody2D>("player").velocity;

    /// <summary>
    /// Reading a value never set throws, which is why the in-air fighter test checks ContainsKey
    /// instead.
    /// </summary>
    static bool Animated(string name, string value) => Get<Animator>(name).values[value];

    /// <summary>
    /// Five hits in one frame; one hit takes health from 5 to 4, so these take all of it.
    /// </summary>
    const string FiveHits = "hit:player:spikes hit:player:spikes hit:player:spikes hit:player:spikes hit:player:spikes";

    [Fact]
    public void StartButtonLoadsTheLevelAndQuitButtonQuits()
    {
        Play("0", "call:startScreen:startGame");
        Assert.Contains("scene 1", output.ToString());
        Assert.NotNull(Engine.Find("player"));
        Play("0", "call:startScreen:Quitgame");
        Assert.True(Engine.quit);
        Assert.Contains("quit", output.ToString());
    }

    [Fact]
    public void WalkTurnAndJumpFromTheGround()
    {
        Play("1", "A");
        Assert.Equal(-10, Velocity.x);
        Assert.Equal(-1, Engine.Find("player").transform.localScale.x);
        Assert.True(Animated("player", "walking"));
        // The contact reaches the scripts before their Update, so the jump in this same frame can
        // see the ground.
        Program.Play("enter:feet:ground Space");
        Assert.Equal(25, Velocity.y, 2);
        Assert.False(Animated("player", "jumping"));
        Program.Play("enter:feet:block exit:feet:ground");
        Assert.False(Animated("player", "jumping"));
        Program.Play("exit:feet:block");
        Assert.True(Animated("player", "jumping"));
    }

    [Fact]
    public void PickUpsSetTheirFlagsAndBootsGiveOneAirJumpUntilLanding()
    {
        Play("1", "enter:player:boots enter:player:claw enter:player:bomb");
        var mc = Get<MoveControl>("player");
        Assert.True(mc.doublejump && mc.canclimb && mc.hasbombs);
        Assert.Null(Engine.Find("boots") ?? Engine.Find("claw") ?? Engine.Find("bomb"));
        // The empty line releases Space so the next Space is a new press. The stub's Simulate has
        // no gravity or collisions, so velocity only grows: 25 is one jump, and the 50 below is
        // that 25 plus the jump after landing.
        Program.Play("Space");
        Program.Play("");
        Program.Play("Space");
        Assert.Equal(25, Velocity.y, 2);
        Program.Play("enter:feet:ground");
        Program.Play("exit:feet:ground Space");
        Assert.Equal(50, Velocity.y, 2);
    }

    [Fact]
    public void ClawClimbsWallsWithGravityOff()
    {
        Play("1", "enter:player:claw enter:front:wall W");
        Assert.Equal(5, Velocity.y);
        Assert.Equal(0, Get<Rigidbody2D>("player").gravityScale);
        Assert.True(Animated("player", "climbing"));
        Program.Play("");
        Assert.Equal(0, Velocity.y);
        Program.Play("enter:front:block exit:front:wall W");
        Assert.Equal(5, Velocity.y);
        Program.Play("exit:front:block");
        Assert.Equal(1, Get<Rigidbody2D>("player").gravityScale);
        Assert.False(Animated("player", "climbing"));
    }

    [Fact]
    public void DangerCostsHealthAndKnocksBackUntilRecovered()
    {
        Play("1", "hit:player:spikes D");
        Assert.Equal(4, Get<Slider>("health").value);
        Assert.True(Velocity.x < 0);
        Assert.Equal(0, Get<Rigidbody2D>("player").drag);
        // wait:0.6 is 30 frames, past the hitRecoverTime of 0.5 set in Scenes.Level; D then walks
        // at 10 again and drag is back at 1.
        Program.Play("D wait:0.6");
        Assert.Equal(10, Velocity.x);
        Assert.Equal(1, Get<Rigidbody2D>("player").drag);
    }

    [Fact]
    public void DeathDropsHeldItemsAtTheCorpseAndRespawns()
    {
        // D for 0.3 s at 10 per second leaves the player near x 3: 13 from corpseSpawn1 at -10 and
        // 17 from corpseSpawn2 at 20. Claw was never picked up, so no claw is dropped.
        Play("1", "enter:player:bomb enter:player:boots D wait:0.3", FiveHits);
        var mc = Get<MoveControl>("player");
        Assert.Equal(At("corpseSpawn1"), At("corpse"));
        Assert.Equal(At("bombDrop"), At("bomb(Clone)"));
        Assert.Equal(At("bootsDrop"), At("boots(Clone)"));
        Assert.Null(Engine.Find("claw(Clone)"));
        Assert.False(mc.hasbombs || mc.doublejump);
        Assert.Equal(5, Get<Slider>("health").value);
        Assert.True(Vector3.Distance(At("spawnpoint"), At("player")) < 1);
    }

    [Fact]
    public void BombExplodesIntoABlastThatDestroysBombables()
    {
        // wait:1.1 passes the bdelay of 1 before F is pressed on a line of its own.
        Play("1", "enter:player:bomb wait:1.1", "F");
        Assert.NotNull(Engine.Find("Bomb(Clone)"));
        // 2.1 seconds is past the Bomb's delay of 2; the blast clone is then touched to the block
        // by name.
        Program.Play("wait:2.1");
        Assert.Null(Engine.Find("Bomb(Clone)"));
        Program.Play("enter:blast(Clone):block");
        Assert.Null(Engine.Find("block"));
        Program.Play("wait:0.5");
        Assert.Null(Engine.Find("blast(Clone)"));
    }

    [Fact]
    public void ShotsWearDownTheBlock()
    {
        Play("1", "hit:crate:shot");
        Assert.Equal(1, Get<Destrucltable>("crate").currenthealth);
        Program.Play("hit:crate:shot");
        Assert.Null(Engine.Find("crate"));
    }

    [Fact]
    public void CameraStandsAtThePlayer()
    {
        // The Escape frame still moves the player, because its deltaTime was taken before the
        // pause. In the empty frame deltaTime is 0, so the player stands still and the camera,
        // updated before Simulate, catches up.
        Play("1", "enter:feet:ground Space D wait:0.3", "Escape", "");
        var player = At("player");
        Assert.True(player.x > 0 && player.y > 0);
        Assert.Equal(new Vector3(player.x, player.y, -10), At("camera"));
    }

    [Fact]
    public void WalkerTurnsAtWaypointsAndWalls()
    {
        Play("1", "wait:1");
        Assert.Equal(18, At("walker").x, 1);
        Program.Play("enter:walkerSensor:waypoint wait:1");
        Assert.Equal(16, At("walker").x, 1);
        Assert.Equal(-1, Engine.Find("walker").transform.localScale.x);
        Program.Play("enter:walkerSensor:wall");
        Assert.Equal(1, Get<enemyWalker>("walker").direction);
    }

    [Fact]
    public void BatDivesToLowPointAndReturnsToTheOtherWaypoint()
    {
        // Each leg, from batPoint0 (20, 5) down to lowPoint (22, 1) and up to batPoint1 (24, 5),
        // is √(2² + 4²) ≈ 4.47 units; the waits of 1 and 1.5 seconds cover them one at a time.
        Play("1", "enter:batSensor:player");
        Assert.True(Animated("bat", "attacking"));
        Program.Play("wait:1");
        Assert.True(Get<enemyBat>("bat").returning);
        Program.Play("wait:1.5");
        Assert.Equal(At("batPoint1"), At("bat"));
        Assert.False(Animated("bat", "attacking"));
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Play("1", "Escape");
        Assert.True(Engine.Find("panel").activeSelf && PauseMenu.Gameispause);
        Assert.Equal(0, Time.timeScale);
        Program.Play("");
        Program.Play("Escape");
        Assert.False(Engine.Find("panel").activeSelf || PauseMenu.Gameispause);
        Assert.Equal(1, Time.timeScale);
        Program.Play("call:pauseMenu:Quitgame");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LevelEndLoadsTheEnding()
    {
        Play("1", "enter:end:player");
        Assert.Contains("scene 2", output.ToString());
        Assert.Null(Engine.Find("player"));
    }

    [Fact]
    public void FighterWalksJumpsAndPunches()
    {
        Play("combat", "A");
        Assert.Equal(-10, Get<Rigidbody2D>("fighter").velocity.x);
        Assert.Equal(-1, Engine.Find("fighter").transform.localScale.x);
        Assert.True(Animated("fighter", "walk"));
        Program.Play("Space LeftControl");
        Assert.Equal(25, Get<Rigidbody2D>("fighter").velocity.y, 2);
        Assert.True(Animated("fighter", "punch"));
        // The call comes before the contact in word order, and SendMessage skips inactive objects,
        // so LPunch must switch the hitbox on before the hitbox can report the hit.
        Program.Play("call:fighter:LPunch enter:hitbox:dummy");
        Assert.Contains("I hit a thing", output.ToString());
        Program.Play("call:fighter:LPunchEnd");
        Assert.False(Engine.Find("hitbox").activeSelf);
        var center = Get<PlayerControl>("fighter").CenterPoint;
        Assert.Equal(center, At("marker"));
        Assert.Equal(new Vector3(center.x, 1, -10), At("camera"));
    }

    [Fact]
    public void FighterNeitherJumpsNorPunchesInTheAir()
    {
        Play("combat");
        Get<PlayerControl>("fighter").isGrounded = false;
        Program.Play("Space LeftControl");
        Assert.Equal(0, Get<Rigidbody2D>("fighter").velocity.y);
        Assert.False(Get<Animator>("fighter").values.ContainsKey("punch"));
        Assert.True(Animated("fighter", "jump"));
    }

    [Fact]
    public void NoJumpInTheAirWithoutBootsAndBombablesAreGround()
    {
        Play("1", "Space");
        Assert.Equal(0, Velocity.y);
        Program.Play("");
        Program.Play("enter:feet:block Space");
        Assert.Equal(25, Velocity.y, 2);
    }

    [Fact]
    public void WallsNeedTheClawButLaddersDoNot()
    {
        Play("1", "enter:front:wall W");
        Assert.False(Get<MoveControl>("player").climbing);
        Program.Play("exit:front:wall enter:player:ladder S");
        Assert.Equal(-5, Velocity.y);
        Program.Play("exit:player:ladder");
        Assert.Equal(1, Get<Rigidbody2D>("player").gravityScale);
    }

    [Fact]
    public void CorpseGoesToTheNearestSpawn()
    {
        // D for 1 s puts the player near x 10: 20 from corpseSpawn1 at -10 and 10 from
        // corpseSpawn2 at 20.
        Play("1", "D wait:1", FiveHits);
        Assert.Equal(At("corpseSpawn2"), At("corpse"));
    }

    [Fact]
    public void NoBombWithoutBombsNorTwiceWithinBdelay()
    {
        // F before any bomb is picked up makes nothing. The empty line between the next two F
        // presses keeps the second a fresh press, so only bdelay can stop it.
        Play("1", "wait:1.1", "F", "enter:player:bomb");
        Assert.Null(Engine.Find("Bomb(Clone)"));
        Program.Play("F");
        Program.Play("");
        Program.Play("F");
        Assert.Single(Engine.objects, o => o.name == "Bomb(Clone)");
    }

    [Fact]
    public void PauseStopsTheBombAndTheWalker()
    {
        // With timeScale 0, each frame's deltaTime is 0 and Time.time stops, so neither the walker
        // nor the bomb's two seconds move on.
        Play("1", "enter:player:bomb wait:1.1", "F Escape");
        var walker = At("walker");
        Program.Play("wait:3");
        Assert.Equal(walker, At("walker"));
        Assert.NotNull(Engine.Find("Bomb(Clone)"));
    }

    [Fact]
    public void BatReturnsToTheOtherWaypointEachDive()
    {
        // Each line is a full dive of 3 seconds; starting from batPoint0, the first ends at
        // batPoint1 and the second back at batPoint0.
        Play("1", "enter:batSensor:player wait:3", "enter:batSensor:player wait:3");
        Assert.Equal(At("batPoint0"), At("bat"));
    }

    [Fact]
    public void UntaggedContactsChangeNothing()
    {
        Play("1", "enter:player:crate enter:feet:crate enter:front:crate enter:walkerSensor:crate enter:batSensor:crate hit:player:crate");
        var mc = Get<MoveControl>("player");
        Assert.False(mc.isgrounded || mc.climbable || mc.doublejump || mc.canclimb || mc.hasbombs || mc.onLadder);
        Assert.Equal(5, mc.currenthealth);
        Assert.Equal(2, Get<Destrucltable>("crate").currenthealth);
        Assert.Equal(1, Get<enemyWalker>("walker").direction);
        Assert.False(Get<enemyBat>("bat").attacking);
    }
}
