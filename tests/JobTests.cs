/*
 * Plays the game's jobs from start to end through the Play helpers. Each test loads a scene with
 * random seed 1, places and arms tanks, and runs frames with Step and Until. It then checks the
 * printed lines, the scores, the number of live shots and the camera position. Frame windows such
 * as 195 to 205 are counts returned by Until, so they count from that call, not from the scene
 * load.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static Play;

// One test a job of JOBS.md, played through the example's scenes.
public class JobTests
{
    /// <summary>
    /// Find searches only untagged objects, so the score label must be untagged for this lookup to
    /// work.
    /// </summary>
    static string Score(string name) => Find(name).GetComponent<TMP_Text>().text;
    static Vector3 CameraAt => Camera.main.transform.position;

    [Fact]
    public void TitleMenu()
    {
        // Load already runs one frame. The 140 frames after that print no intro, and the next 20
        // do, so the intro starts between frames 141 and 160. It also shows the title.
        Load("Menu");
        Transform menu = Find("Menu").transform;
        Assert.False(menu.Find("Title").gameObject.activeSelf);
        Assert.False(menu.Find("Player1Panel").gameObject.activeSelf);
        Assert.DoesNotContain("[sound] intro", Step("140"));
        Assert.Contains("[sound] intro", Step("20"));
        Assert.True(menu.Find("Title").gameObject.activeSelf);
        Assert.Contains("[sound] menu music", Step("50"));
        Assert.Contains("[sound] button click", Step("Start"));
        Assert.True(menu.Find("Player2Panel").gameObject.activeSelf);
        // Readying player 1 alone turns its controls green but must not load the Test scene. Only
        // after player 2 readies, turning its text red, does a GameManager exist.
        string ready1 = Step("F");
        Assert.Contains("[sound] button click", ready1);
        Assert.Contains("[color] Player1Controls: RGBA(0.000, 1.000, 0.000", ready1);
        Assert.DoesNotContain("[scene] Test", ready1);
        Assert.Contains("[color] Player2Text: RGBA(1.000, 0.000, 0.000", Step("RightControl"));
        Assert.NotNull(Object.FindObjectOfType<GameManager>());
        Load("Menu");
        Step("Quit");
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void RoundsAndScore()
    {
        Load("Test");
        // Player 2 at (-5, 3) with heading 90 faces right, straight at player 1 on the same row.
        // Player 1 faces down, so it never shoots back.
        Player p1 = P1, p2 = P2;
        Assert.True(p1.transform.position.x > 0 && p2.transform.position.x < 0);
        Assert.Equal("chassis 2", p2.transform.Find("Chassis").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Canon", Weapon(p1));
        Place(p1, 5, 3);
        Place(p2, -5, 3, 90);
        Step("RightControl");
        Until(() => p1 == null);
        // The round end slows time about 200 frames after the kill, and the winner's point is
        // already shown then. Normal speed returns about 125 frames later.
        Assert.InRange(Until(() => Time.timeScale < 1), 195, 205);
        Assert.Equal("1", Score("Player2Score"));
        Assert.Equal("0", Score("Player1Score"));
        Assert.InRange(Until(() => Time.timeScale == 1), 120, 130);
        // One more frame starts the next round. The old surviving tank is destroyed and both tanks
        // are new objects, which is why p2 compares equal to null while P1 and P2 do not.
        Step("1");
        Assert.True(p2 == null);
        Assert.NotNull(P1);
        Assert.NotNull(P2);
        // A laser beam that comes straight back kills both tanks: one round end, one point.
        Place(P1, 5, 3);
        // Player 2 sits 3 units straight below player 1, which faces down.
        Place(P2, 5, 0);
        Arm(P1, "Laser");
        Step("F");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));
        Until(() => Time.timeScale < 1);
        Until(() => Time.timeScale == 1);
        Step("1");
        Assert.Equal("1", Score("Player1Score"));
        Assert.Equal("1", Score("Player2Score"));
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Player").Length);
    }

    [Fact]
    public void Map()
    {
        Load("Test");
        // With the fixed seed the map is always the same: 96 ground tiles drawn from exactly three
        // sprites, and each tank on one tile's Spawn point.
        var grounds = GameObject.FindGameObjectsWithTag("Ground").Select(g => g.GetComponent<SpriteRenderer>().sprite.name).ToList();
        Assert.Equal(96, grounds.Count);
        Assert.All(grounds, name => Assert.StartsWith("ground", name));
        Assert.Equal(3, grounds.Distinct().Count());
        var spawns = GameObject.FindGameObjectsWithTag("MapTile").Select(t => t.transform.Find("Spawn").position).ToList();
        Assert.Contains(P1.transform.position, spawns);
        Assert.Contains(P2.transform.position, spawns);
    }

    [Fact]
    public void Driving()
    {
        Load("Test");
        Place(P1, 5, 3);
        Place(P2, -5, 3);
        // Ten forward frames move player 1 from y 3 to 1.8, which is 0.12 per frame toward heading
        // 0 (down). Player 2 gets no input and must not move.
        Step("10 P1_vertical=1");
        Assert.Equal(1.8f, P1.transform.position.y, 3);
        Assert.Equal(3f, P2.transform.position.y, 3);
        // Twenty-five frames turn a tank 90 degrees. Horizontal +1 turns toward -90 and -1 toward
        // +90.
        Step("25 P1_horizontal=1 P2_horizontal=-1");
        Assert.Equal(-90f, P1.transform.eulerAngles.z, 3);
        Assert.Equal(90f, P2.transform.eulerAngles.z, 3);
        Step("10 P2_vertical=1");
        Assert.Equal(-3.8f, P2.transform.position.x, 3);
        Place(P1, 7, -9);
        // At 0.12 per frame, 100 frames from y -9 would reach -21, so ending at -11.5 means the
        // drive is stopped there.
        Step("100 P1_vertical=1");
        Assert.Equal(-11.5f, P1.transform.position.y, 2);
    }

    [Fact]
    public void Firing()
    {
        Load("Test");
        Place(P1, 5, 3);
        Place(P2, -5, 3);
        // Each player's fire key spawns one Bullet. The weapon sprites carry the player's number.
        Step("F");
        Assert.Equal(1, Count<Bullet>());
        Step("RightControl");
        Assert.Equal(2, Count<Bullet>());
        Assert.Equal("Canon 1", P1.CurrentWeapon.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Canon 2", P2.CurrentWeapon.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void Canon()
    {
        Load("Test");
        Place(P1, 5, 3);
        Place(P2, -5, 3);
        Player p2 = P2;
        // Twenty-five turning frames take player 1 from heading 0 to -90, so it faces left at
        // player 2 on the same row.
        Step("25 P1_horizontal=1");
        Step("F");
        Assert.InRange(Until(() => p2 == null), 40, 60);
        Assert.Equal(0, Count<Bullet>());
        Until(() => Time.timeScale < 1);
        Assert.Equal("1", Score("Player1Score"));
        Until(() => Time.timeScale == 1);
        Step("1");
        Assert.NotNull(P1);
        Assert.NotNull(P2);
        // Player 2 is moved far off so that the shot measured in slow motion hits nothing.
        Place(P2, -30, 0);
        Assert.Equal(8, SlowMotionShotSpeed("Bullet"), 3);
    }

    [Fact]
    public void BigShot()
    {
        Load("Test");
        // Heading -90 faces left. The projectile fired inside SlowMotionShotSpeed is the one that
        // must kill player 2.
        Place(P1, 5, 3, -90);
        Place(P2, -5, 3);
        Player p2 = P2;
        Arm(P1, "BigShot");
        Assert.Equal(8, SlowMotionShotSpeed("BigShotProjectile"), 3);
        Assert.Equal(1, Count<BigShotProjectile>());
        Assert.InRange(Until(() => p2 == null), 40, 60);
    }

    [Fact]
    public void Minigun()
    {
        Load("Test");
        // Player 1 stands far away so its shots hit nobody. The first shot comes from
        // SlowMotionShotSpeed, and only a speed range is checked for it.
        Place(P1, 30, 0);
        Arm(P1, "Minigun");
        Assert.InRange(SlowMotionShotSpeed("MiniBullet"), 4, 12);
        // 39 more shots make the 40 of its ammo.
        Assert.Equal(39, Times(Step("500 F"), "Shoot weapon"));
        // With its ammo spent, the tank falls back to Canon. Minibullets outlive the last shot but
        // are all gone within 600 frames.
        Assert.Equal("Canon", Weapon(P1));
        Assert.NotEqual(0, Count<MiniBullet>());
        Step("600");
        Assert.Equal(0, Count<MiniBullet>());
    }

    [Fact]
    public void Laser()
    {
        Load("Test");
        Player p2 = AimLaser();
        // Exactly one kill is printed, although the beam reflects back toward the shooter, and the
        // shooter survives.
        Assert.Equal(1, Times(Step("F"), "Player killed"));
        Assert.True(p2 == null);
        Assert.NotNull(P1);
        // Reflected by the right outer wall at (8, 7), the beam goes on up and to the left.
        Load("Test");
        Place(P1, 2, 1, 135);
        Place(P2, 5, 10);
        p2 = P2;
        Arm(P1, "Laser");
        Step("F");
        Assert.True(p2 == null);
        Assert.NotNull(P1);
    }

    [Fact]
    public void MissileLauncher()
    {
        Load("Test");
        Place(P1, 5, 3);
        // Player 2 is down and to the left, off the straight line below player 1, yet it must die.
        // A second press while the missile flies adds none.
        Place(P2, -5, -3);
        Player p2 = P2;
        Arm(P1, "MissileLauncher");
        Step("F");
        Step("F");
        Assert.Equal(1, Count<Missile>());
        Assert.InRange(Until(() => p2 == null), 80, 120);
        Assert.Equal(0, Count<Missile>());
    }

    [Fact]
    public void Nuke()
    {
        Load("Test");
        Place(P1, 5, 3);
        Place(P2, -30, 0);
        Vector3 camera = CameraAt;
        Arm(P1, "Nuke");
        Assert.Equal(6.4f, SlowMotionShotSpeed("NukeMissile"), 3);
        // The first press launches the missile. A second press 30 frames later bursts it into 100
        // fragments and spends the weapon.
        Step("30");
        Assert.Equal(0, Count<NukeFragment>());
        Step("F");
        Assert.Equal(100, Count<NukeFragment>());
        Assert.Equal("Canon", Weapon(P1));
        // The shooter leaves before the fragments reach it. The camera must move within 1 to 3
        // frames of the burst.
        Place(P1, 30, 0);
        Assert.InRange(Until(() => !CameraAt.Equals(camera)), 1, 3);
        // Fragments that hit three walls are gone before their 10 s run out.
        Step("400");
        Assert.InRange(Count<NukeFragment>(), 1, 99);
    }

    [Fact]
    public void SlugShot()
    {
        Load("Test");
        Place(P1, 30, 0);
        Vector3 camera = CameraAt;
        Arm(P1, "SlugShot");
        Assert.Equal(8, SlowMotionShotSpeed("Slug"), 3);
        // The slug bursts on its own about 200 frames after firing, into five fragments. Unlike
        // the nuke, the camera has not moved 5 frames later, and all fragments are gone within
        // 500.
        Assert.InRange(Until(() => Count<NukeFragment>() > 0), 195, 205);
        Assert.Equal(5, Count<NukeFragment>());
        Step("5");
        Assert.Equal(camera, CameraAt);
        Step("500");
        Assert.Equal(0, Count<NukeFragment>());
    }

    [Fact]
    public void WeaponPickups()
    {
        // Both tanks are parked far off so that no item is picked up by chance. An item appears
        // between frame 150 and 400.
        Load("Test");
        Place(P1, 30, 0);
        Place(P2, -30, 0);
        Assert.InRange(Until(() => Object.FindObjectOfType<Item>() != null), 150, 400);
        var item = Object.FindObjectOfType<Item>();
        // The item's sprite name without " item" must match the weapon class name that Weapon
        // returns.
        string weapon = item.GetComponent<SpriteRenderer>().sprite.name.Replace(" item", "");
        Place(P1, item.transform.position.x, item.transform.position.y);
        Assert.Contains("[sound] pickup", Step("1"));
        Assert.Equal(weapon, Weapon(P1));
        Step("30");
        Assert.True(item == null);
        Place(P1, 30, 0);
        // A second item, left alone, must vanish on its own between 600 and 1600 frames after it
        // appears.
        Until(() => Object.FindObjectOfType<Item>() != null);
        item = Object.FindObjectOfType<Item>();
        Assert.InRange(Until(() => item == null), 600, 1600);
    }

    [Fact]
    public void Mortar()
    {
        Load("Test");
        Place(P1, 30, 0);
        // With the tanks away, a shell appears about 200 frames in, inside x -7..7 and y -12..12.
        // Player 2 is then put under it.
        Assert.InRange(Until(() => Object.FindObjectOfType<MortarShell>() != null), 195, 205);
        var shell = Object.FindObjectOfType<MortarShell>();
        Vector3 at = shell.transform.position, camera = CameraAt;
        Assert.InRange(at.x, -7, 7);
        Assert.InRange(at.y, -12, 12);
        Place(P2, at.x, at.y);
        Player p2 = P2;
        Step("100");
        // The landing shadow scale is checked to one decimal. The explosion comes within the next
        // 101 frames, kills player 2 and moves the camera, and the shell is removed 75 frames
        // later.
        Assert.Equal(0.4f, shell.transform.Find("LandingShadow").localScale.x, 1);
        Assert.Contains("[sound] explosion", Step("101"));
        Assert.True(p2 == null);
        Assert.NotEqual(camera, CameraAt);
        Step("75");
        Assert.True(shell == null);
    }

    [Fact]
    public void CameraShake()
    {
        Load("Test");
        Place(P1, 5, 3, -90);
        Place(P2, -5, 3);
        Vector3 camera = CameraAt;
        Player p2 = P2;
        Step("F");
        Until(() => p2 == null);
        // The shake starts 1 to 3 frames after the kill. Fifteen frames later the camera must be
        // back exactly where it was.
        Assert.InRange(Until(() => !CameraAt.Equals(camera)), 1, 3);
        Step("15");
        Assert.Equal(camera, CameraAt);
    }

    [Fact]
    public void InGameMenu()
    {
        Load("Test");
        Step("9");
        // The pause menu is reached as the parent of the object that shows the Continue button.
        GameObject menu = Scenes.buttons["Continue"].shownBy.transform.parent.gameObject;
        Step("Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(menu.activeSelf);
        Step("Continue");
        Assert.Equal(1, Time.timeScale);
        Assert.False(menu.activeSelf);
        Step("Escape");
        // Exit from the paused game loads the Menu scene with timeScale back at 1.
        Assert.Contains("[scene] Menu", Step("Exit"));
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Object.FindObjectOfType<MenuUIController>());
    }
}
