// The start: builds the scene, then runs its frames from typed commands, one a line: the keys to
// hold, optionally "tilt X Y", and last the seconds to run, e.g. "RightArrow UpArrow 1.5".
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Parsing and printing use the invariant culture, so "1.5" reads as one and a half and Status
// prints dots whatever the machine's locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scene.Build();
Console.WriteLine("Type the keys to hold (" + string.Join(" ", Enum.GetNames<KeyCode>()) + "), optionally tilt X Y, then the seconds to run.");
string line;
while (!Application.quitCalled && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    // Each line starts with no key held and no tilt, so nothing carries over from the line before.
    Input.held.Clear();
    Input.acceleration = Vector3.zero;
    // The last word must be the seconds; if it is not a number, the whole line is skipped.
    string unknown = float.TryParse(words[^1], out float seconds) ? null : words[^1];
    for (int i = 0; i < words.Length - 1 && unknown == null; i++)
    {
        // tilt takes its two numbers only when the seconds word still follows them: in "tilt 0
        // -0.5 2", i + 2 = 2 < 3.
        if (words[i] == "tilt" && i + 2 < words.Length - 1 && float.TryParse(words[i + 1], out float x) && float.TryParse(words[i + 2], out float y))
        {
            Input.acceleration = new Vector3(x, y, 0);
            i += 2;
        }
        else if (Enum.GetNames<KeyCode>().Contains(words[i]))
        {
            Input.held.Add(Enum.Parse<KeyCode>(words[i]));
        }
        else
        {
            unknown = words[i];
        }
    }
    if (unknown != null)
    {
        Console.WriteLine($"unknown word: {unknown}; line skipped");
        continue;
    }
    // Steps of 0.02 s, rounded: 1.5 s runs 75 steps, and zero or negative seconds run none.
    for (int step = 0; step < Math.Round(seconds / Time.deltaTime) && !Application.quitCalled; step++)
    {
        Engine.Step();
    }
    Console.WriteLine(Status());
}
if (Application.quitCalled)
{
    Console.WriteLine("Application.Quit was called: the game ends.");
}

// Each tag but Bush and Enemy is expected to have one object made by Scene.Build; [0] throws on a
// tag with none.
static string Status()
{
    GameObject player = Find("Player")[0];
    playerController controller = player.GetComponent<playerController>();
    string bushes = string.Join(" ", Find("Bush").Select(b => b.GetComponent<SpriteRenderer>().sprite == b.GetComponent<bushBehaviour>().withBerries ? "berries" : "empty"));
    string animals = string.Join(" ", Find("Enemy").Select(a => a.transform.position.ToString()));
    return $"time {Time.time:F2} | player {player.transform.position} {Shown("Player")} | health {controller.health:F1} bar {Find("Healthbar")[0].transform.localScale.x:F2} {Shown("Healthbar")} "
        + $"background {Shown("Healthbarbackground")} | drain {controller.decayRate:F3} | particles {Find("Healthbar")[0].GetComponent<ParticleSystem>().emission.rateOverTime:F3} "
        + $"| timer \"{Find("GameController")[0].GetComponent<Text>().text}\" | door {Shown("Finish")} | killscreen {Shown("Killscreen")} | dead {controller.isDead} "
        + $"| bushes {bushes} | animals {animals} | camera {Find("MainCamera")[0].transform.position}";
}

static GameObject[] Find(string tag) => GameObject.FindGameObjectsWithTag(tag);

static string Shown(string tag) => Find(tag)[0].GetComponent<SpriteRenderer>().enabled ? "shown" : "hidden";
