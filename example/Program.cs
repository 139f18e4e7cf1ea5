// The host's part: loads "Menu copy", then runs the commands read from standard input, one a line
// (wait S, mouse X Y, key NAME, click NAME, enter A B, exit A B, show NAME).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Scenes.Register();
Host.Load("Menu copy");
string line;
while ((line = Console.ReadLine()) != null)
{
    // Runs of spaces count as one, so a blank or all-space line gives no words and is skipped.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    // The rest of the line, rejoined with single spaces, so click and show take names that contain
    // spaces; enter and exit take two one-word names instead.
    string name = string.Join(" ", words.Skip(1));
    Console.WriteLine("> " + line);
    try
    {
        switch (words[0])
        {
            case "wait":
                Host.Run(float.Parse(words[1]));
                break;
            case "mouse":
                Host.Mouse(float.Parse(words[1]), float.Parse(words[2]));
                break;
            case "key":
                Host.Press(words[1]);
                break;
            case "click":
                Host.Click(Find(name).GetComponent<Button>());
                Host.Frame();
                break;
            case "enter":
            case "exit":
                Host.Touch(Find(words[1]), Find(words[2]), words[0] == "enter");
                Host.Frame();
                break;
            case "show":
                foreach (var go in Host.Objects.Where(o => o.activeInHierarchy && o.name == name).ToList())
                {
                    Console.WriteLine($"{go.name} at {go.transform.position} turned {go.transform.rotation}: "
                        + string.Join(", ", Host.Components(go).Select(Describe)));
                }
                break;
            default:
                Console.WriteLine("unknown command");
                break;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine(e.Message);
    }
}

static GameObject Find(string name)
{
    // Only the first active object of that name; an inactive or missing one becomes the message
    // printed by the command loop.
    return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
}

static string Describe(Component c)
{
    switch (c)
    {
        case Text text:
            return $"text \"{text.text}\"" + (text.enabled ? "" : " hidden");
        case Image image:
            return $"image {image.sprite?.name ?? "without sprite"} {image.color}";
        case AudioSource song:
            return $"sound at {song.time} s, volume {song.volume:0.##}" + (song.isPlaying ? ", playing" : "");
        case Renderer renderer:
            return $"{c.GetType().Name} {(renderer.enabled ? "shown" : "hidden")} {renderer.material.color}";
        case HazardMovement hazard:
            return $"HazardMovement type {hazard.type}, trig1 {hazard.trig1}";
        case PlayerInfo player:
            return $"PlayerInfo level {player.level}" + (player.isAlive() ? "" : ", dead") + (player.isActive() ? ", active" : "");
        default:
            return c.GetType().Name;
    }
}
