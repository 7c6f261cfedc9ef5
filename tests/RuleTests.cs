/*
 * Checks the smaller rules the jobs depend on: how many wall hits a shot survives, how a wall
 * stops a tank, single versus held fire, input ignored before the menu is ready, pause freezing
 * timed events, and when lasers, nukes and missiles kill. Each test loads a fresh scene and parks
 * tanks where they cannot be hit by chance.
 */
using System;
using Object = UnityEngine.Object;
using UnityEngine;
using Xunit;
using static Play;

// The rules the jobs rest on.
public class RuleTests
{
    // Fires along y = 6 at the inner wall at x = -4 and moves the shooter away, so the shot bounces
    // between that wall and the outer wall; counts the hits until the shot is gone.
    static int HitsUntilDestroyed(string weapon, string shotName)
    {
        Load("Test");
        // Heading 90 faces right, toward the wall. Player 2 is parked far away.
        Place(P1, -6, 6, 90);
        Place(P2, -30, 0);
        Arm(P1, weapon);
        Step("F");
        // Moving the shooter off after firing keeps it out of the bouncing shot's path.
        Place(P1, 30, 0);
        GameObject shot = Find(shotName);
        var body = shot.GetComponent<Rigidbody2D>();
        float vx = body.velocity.x;
        int hits = 0;
        Until(() =>
        {
            // Each sign flip of the x velocity counts as one bounce, with vx holding the last
            // frame's value. A result of 8 means eight reversals before the shot was found
            // destroyed.
            if (Math.Sign(body.velocity.x) != Math.Sign(vx)) hits++;
            vx = body.velocity.x;
            return shot == null;
        });
        return hits;
    }

    [Fact]
    public void ShotsDieOnTheirEighthCountedWallHit()
    {
        Assert.Equal(8, HitsUntilDestroyed("Canon", "Bullet"));
        // BigShot counts outer walls only: every other hit here.
        Assert.Equal(16, HitsUntilDestroyed("BigShot", "BigShotProjectile"));
    }

    [Fact]
    public void AWallBlocksATankUntilItReverses()
    {
        Load("Test");
        // Player 1 at x -5.5 faces the wall at x -4 and drives into it.
        Place(P1, -5.5f, 6, 90);
        Place(P2, -30, 0);
        Assert.Contains("Wall hit", Step("20 P1_vertical=1"));
        float x = P1.transform.position.x;
        // Holding forward and turning together must change neither the position nor the heading.
        // Only reversing backs the tank away, by more than a unit in 20 frames.
        Step("20 P1_vertical=1 P1_horizontal=1");
        Assert.Equal(x, P1.transform.position.x);
        Assert.Equal(90, P1.transform.eulerAngles.z);
        Step("20 P1_vertical=-1");
        Assert.True(P1.transform.position.x < x - 1);
    }

    [Fact]
    public void SingleShotNeedsANewPressWhileRapidFireFiresWhileHeld()
    {
        Load("Test");
        Place(P1, -30, 0);
        Place(P2, 30, 0);
        Arm(P1, "Laser");
        // Ten frames of held F fire a single-shot weapon once. The frame without F releases the
        // key so that the next press fires again.
        Assert.Equal(1, Times(Step("10 F"), "Shoot weapon"));
        Step("1");
        Assert.Equal(1, Times(Step("F"), "Shoot weapon"));
        Arm(P1, "Minigun");
        // Held F keeps the minigun firing, 5 shots in 60 frames.
        Assert.Equal(5, Times(Step("60 F"), "Shoot weapon"));
    }

    [Fact]
    public void ReadyKeysBeforeStartDoNothing()
    {
        Load("Menu");
        // These inputs come a few frames after load, long before the title shows after frame 140,
        // so they print no color change and load no scene.
        string early = Step("F") + Step("RightControl") + Step("Start") + Step("5");
        Assert.DoesNotContain("[color]", early);
        Assert.DoesNotContain("[scene]", early);
    }

    [Fact]
    public void PauseStopsCoroutinesAndInvokesUntilContinue()
    {
        Load("Test");
        Place(P1, 30, 0);
        Place(P2, -30, 0);
        Step("Escape");
        // Five hundred paused frames would normally bring a shell (about 200) and an item (150 to
        // 400). After Continue the shell still needs 190 to 205 frames.
        Step("500");
        Assert.Null(Object.FindObjectOfType<MortarShell>());
        Assert.Null(Object.FindObjectOfType<Item>());
        Step("Continue");
        Assert.InRange(Until(() => Object.FindObjectOfType<MortarShell>() != null), 190, 205);
    }

    [Fact]
    public void TheLaserPreviewKillsNobody()
    {
        Load("Test");
        Player p2 = AimLaser();
        // Only aiming, with no fire press, leaves player 2 alive after 50 frames.
        Step("50");
        Assert.False(p2 == null);
    }

    [Fact]
    public void ASecondPressWithinHalfASecondDoesNotDetonateTheNuke()
    {
        Load("Test");
        Place(P1, 5, 3);
        Place(P2, -5, -8);
        Arm(P1, "Nuke");
        Step("F");
        // A second press 5 frames after launch neither bursts the nuke nor spends it. Compare the
        // Nuke job, which bursts it 30 frames in.
        Step("5");
        Step("F");
        Step("1");
        Assert.Equal(0, Count<NukeFragment>());
        Assert.Equal("Nuke", Weapon(P1));
    }

    [Fact]
    public void ShotsAndFragmentsKillTheTankTheyTouch()
    {
        foreach (string weapon in new[] { "Minigun", "Nuke", "SlugShot" })
        {
            Load("Test");
            // Player 2 sits two units in front of player 1, which faces left.
            Place(P1, 5, 3, -90);
            Place(P2, 3, 3);
            Player target = P2;
            Arm(P1, weapon);
            Step("F");
            // Until returns most + 1 on time-out. Example: with 50, a kill on frame 12 returns 12,
            // while no kill returns 51 and fails.
            Assert.True(Until(() => target == null, 50) <= 50, weapon);
        }
        Load("Test");
        Place(P1, 5, 3);
        Player p2 = P2;
        Arm(P1, "Nuke");
        Step("F");
        // Here only fragments can kill. The missile flies 30 frames, and player 2 waits 2 units
        // right of the spot where it bursts.
        Step("30");
        Vector3 blast = Find("NukeMissile").transform.position;
        Place(P1, 30, 0);
        Place(p2, blast.x + 2, blast.y);
        Step("F");
        Assert.True(Until(() => p2 == null, 50) <= 50);
    }

    [Fact]
    public void AMissileWhoseFollowTimeRunsOutTakesATankInItsSearchRadius()
    {
        Load("Test");
        Place(P1, 5, 3);
        Arm(P1, "MissileLauncher");
        Step("F");
        Place(P2, -30, -40);
        // The missile is still alive 350 frames after firing, with player 2 far out at (-30, -40).
        // The shooter, placed 4 units from it, must die within 100 frames.
        Step("350");
        Vector3 missile = Find("Missile").transform.position;
        Player p1 = P1;
        Place(p1, missile.x + 4, missile.y);
        Assert.True(Until(() => p1 == null, 100) <= 100);
    }
}
