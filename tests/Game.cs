using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh world with the example's menu scene loaded, and plays it through
// the example's own commands.
public abstract class Game
{
    protected readonly List<string> log = new List<string>();

    protected Game()
    {
        Scenes.Register();
        Engine.Fresh();
        Application.logMessageReceived += (line, stack, type) => log.Add(line);
        Engine.Load(1);
        log.Clear();
    }

    protected static void Click(params string[] names)
    {
        foreach (var name in names)
            Program.Click(name);
    }

    // Closes the opening rate-us popup, if it is the offer shown, leaving the starter pack.
    protected static void Later()
    {
        if (Shown("Popup"))
            Click("Later");
    }

    protected static bool Shown(string name) => GameObject.Find(name) != null;
    protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected static T One<T>() where T : Component => Engine.All<T>().First();
    protected static AdsManager Store => AdsManager.Instance;

    protected static void Play()
    {
        Click("Play");
        Engine.Run(1.1f);
    }
}
