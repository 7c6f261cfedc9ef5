using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine is static: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes as a player would, through its own input lines.
static class Play
{
    static Play() => Scenes.Register();

    public static void Load(string scene, int seed = 1)
    {
        UnityEngine.Random.InitState(seed);
        Time.timeScale = 1;
        Engine.LoadScene(scene);
        Step("1");
    }

    // Runs one input line and returns what the game printed meanwhile.
    public static string Step(string line)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { Program.Step(line); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public static int Times(string output, string line) => Regex.Matches(output, Regex.Escape(line)).Count;

    public static Player Tank(Player.PlayerType id) =>
        GameObject.FindGameObjectsWithTag("Player").Select(g => g.GetComponent<Player>()).FirstOrDefault(p => p.PlayerID == id);

    public static Player P1 => Tank(Player.PlayerType.Player1);
    public static Player P2 => Tank(Player.PlayerType.Player2);

    // A tank drives toward its -up: heading 0 faces down, 90 right, -90 left.
    public static void Place(Player tank, float x, float y, float heading = 0)
    {
        tank.transform.position = new Vector3(x, y);
        tank.transform.eulerAngles = new Vector3(0, 0, heading);
    }

    // Hands the tank a weapon the way a pickup does, with the scene's WeaponItem.
    public static void Arm(Player tank, string weapon)
    {
        var items = (WeaponItem[])typeof(ItemSpawnManager).GetField("weaponItems", BindingFlags.Instance | BindingFlags.NonPublic)
            .GetValue(UnityEngine.Object.FindObjectOfType<ItemSpawnManager>());
        tank.SetCurrentWeapon(items.First(i => i.weapon.name == weapon).weapon);
    }

    // Player 1 with the laser, aimed so that the beam hits player 2 and reflects away from both.
    public static Player AimLaser()
    {
        Place(P1, -5, -5, 135);
        Place(P2, 0, 1);
        Arm(P1, "Laser");
        return P2;
    }

    public static string Weapon(Player tank) => tank.CurrentWeaponScript.GetType().Name;

    // Player 1 fires in a frame a fifth as long, as in the round end's slow motion, and gets the
    // speed of the shot, which should not depend on the frame's length.
    public static float SlowMotionShotSpeed(string shotName)
    {
        Time.timeScale = 0.2f;
        Step("F");
        Time.timeScale = 1;
        return Find(shotName).GetComponent<Rigidbody2D>().velocity.magnitude;
    }

    // Runs frames until the condition holds, and returns how many it took.
    public static int Until(Func<bool> condition, int most = 2000)
    {
        int frames = 0;
        while (!condition() && frames++ < most) Step("1");
        return frames;
    }

    public static GameObject Find(string name) => GameObject.FindGameObjectsWithTag("Untagged").FirstOrDefault(g => g.name == name);

    public static int Count<T>() where T : Component =>
        GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.GetComponent<T>() != null);
}
