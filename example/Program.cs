// The start: loads the Menu scene and plays it from standard input, one line a step. A line holds
// an optional frame count (default 1; a frame is 0.02 s), held keys (F, RightControl, Escape),
// AXIS=VALUE pairs and button names (Start, Quit, Continue, Exit). An argument seeds Random.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
        Scenes.Register();
        Engine.LoadScene("Menu");
        for (string line; !Application.isQuitting && (line = Console.ReadLine()) != null;)
        {
            Step(line);
            Console.WriteLine(Status());
        }
    }

    // Clicks the named buttons on screen, then runs the frames with the named keys and axes held.
    public static void Step(string line)
    {
        int frames = 1;
        Input.Clear();
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] axis = word.Split('=');
            if (int.TryParse(word, out int count)) frames = count;
            else if (axis.Length == 2) Input.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
            else if (Scenes.buttons.TryGetValue(word, out var button))
            {
                if (button.shownBy.activeInHierarchy) button.click();
            }
            else if (Enum.TryParse(word, out KeyCode key)) Input.SetKey(key);
            else Console.WriteLine($"unknown: {word}");
        }
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    // Game time, time scale, and each tank's player, position, heading and weapon.
    static string Status() => string.Format(CultureInfo.InvariantCulture, "t={0:F2} scale={1}", Time.time, Time.timeScale)
        + string.Concat(GameObject.FindGameObjectsWithTag("Player").Select(tank => tank.GetComponent<Player>()).Select(p =>
            $" | {p.PlayerID} at {p.transform.position} heading {p.transform.eulerAngles.z:F0} with {p.CurrentWeaponScript?.GetType().Name}"));
}
