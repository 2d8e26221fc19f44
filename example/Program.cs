// The host's part: loads the menu scene and plays the commands typed on standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Invariant culture makes floats parse and print with a dot on any machine locale, e.g.
        // "0.5".
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        // This starts from an empty world and empty preferences. Load(1) then builds the menu
        // registered above and runs its first frame.
        Engine.Fresh();
        Engine.Load(1);
        string line;
        // End of input, where ReadLine gives null, ends the program.
        while ((line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Joins the words between the command and the last tail words, so names may hold spaces:
        // in "slide Big Slider 2", Name(1) is "Big Slider". A bare "slide" gives Join a negative
        // count, and its exception is printed below.
        string Name(int tail) => string.Join(" ", words, 1, words.Length - 1 - tail);
        try
        {
            // A blank line gives null here and reaches the unknown-command error.
            switch (words.FirstOrDefault())
            {
                case "click": Click(Name(0)); break;
                case "slide": Slide(Name(1), float.Parse(words[^1])); break;
                case "wait": Engine.Run(float.Parse(words[1])); break;
                case "shoot": Shoot(Name(1), int.Parse(words[^1])); break;
                case "look": Look(); break;
                default: throw new ArgumentException("Unknown command: " + line);
            }
        }
        // As in the engine, a failing command is written out and the game goes on.
        catch (Exception e)
        {
            Console.WriteLine("Error: " + e.Message);
        }
    }

    // Shown: active, and under no CanvasGroup at alpha 0.
    static bool Shown(GameObject g) =>
        g.activeInHierarchy && g.GetComponent<CanvasGroup>()?.alpha != 0 && (g.transform.parent == null || Shown(g.transform.parent.gameObject));

    /// <summary>
    /// Takes the first matching component, in world order, on a shown object. If none matches, the
    /// error names what was asked for.
    /// </summary>
    static T Find<T>(string name, Func<T, bool> fits) where T : Component =>
        Engine.All<T>().FirstOrDefault(c => Shown(c.gameObject) && fits(c)) ?? throw new ArgumentException("No " + name + " on screen");

    // The active, interactable button named so or labelled so.
    public static void Click(string name)
    {
        // A button matches by its object's name or by its first child label's text. One frame then
        // runs so Update and coroutines see the click.
        Find<Button>(name, b => b.interactable && (b.gameObject.name == name || b.GetComponentInChildren<Text>()?.text == name)).onClick.Invoke();
        Engine.Frame();
    }

    public static void Slide(string name, float value)
    {
        Find<Slider>(name, s => s.gameObject.name == name).value = value;
        Engine.Frame();
    }

    // A bullet of that damage hits the zone.
    public static void Shoot(string name, int damage)
    {
        var zone = Find<Hit_Body>(name, z => z.gameObject.name == name);
        var bullet = new AS_Bullet { Damage = damage };
        // No ray is cast: the hit point is the zone's own position.
        zone.OnHit(new RaycastHit { point = zone.transform.position }, bullet);
        Engine.Frame();
    }

    /// <summary>
    /// A root is 0 and its child is 1; Look indents two spaces a level.
    /// </summary>
    static int Depth(Transform t) => t.parent == null ? 0 : 1 + Depth(t.parent);

    public static void Look()
    {
        foreach (var g in Engine.Objects().Where(Shown))
        {
            string line = new string(' ', 2 * Depth(g.transform)) + g.name;
            if (g.GetComponent<Text>() is Text text)
                line += ": " + text.text;
            if (g.GetComponent<Slider>() is Slider slider)
                line += ": " + slider.value;
            if (g.GetComponent<Image>() is Image image)
                line += (image.sprite != null ? " [" + image.sprite.name + "]" : "") + (image.color.Equals(Color.white) ? "" : " " + image.color);
            if (g.GetComponent<Animator>() is Animator animator)
                line += string.Concat(animator.integers.Select(p => " " + p.Key + "=" + p.Value));
            if (g.GetComponent<NavMeshAgent>() != null)
                line += " at " + g.transform.position;
            Console.WriteLine(line);
        }
        // Ends with every stored preference as key=value.
        Console.WriteLine("Saved: " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
    }
}
