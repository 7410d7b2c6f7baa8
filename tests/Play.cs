// A fresh play of the game through the host's scenes, in its own empty data folder, with the
// console captured: starting, commands, seeded save files and aimed throws.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected readonly StringWriter log = new StringWriter();
    protected static readonly string Today = DateTime.Now.ToString("yyyy/MM/dd");
    protected static readonly string Yesterday = DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd");

    protected Play()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "knife-tests", Guid.NewGuid().ToString("N")));
        Console.SetOut(log);
    }

    /// <summary>Starts the example as `dotnet run` does and runs the home scene's first frame.</summary>
    protected void Launch()
    {
        Program.Start();
        Program.Command("wait 1");
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Command(command);
    }

    protected static string SaveFile(string name)
    {
        return File.ReadAllText(Path.Combine(Application.persistentDataPath, name));
    }

    protected static void Seed(string name, string json)
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, name), json);
    }

    protected static void SeedGift(string lastDay, string lastTime = "00:00:00", int received = 0, string lastDayPlay = null)
    {
        Seed("Gift.Json", "{\"lastDay\":\"" + lastDay + "\",\"lastDayPlay\":\"" + (lastDayPlay ?? Today) + "\",\"lastTime\":\"" + lastTime
            + "\",\"numberOfReceive\":" + received + ",\"maxNumberOfReceive\":3}");
    }

    protected static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static string Label(string name)
    {
        return Get<Text>(name).text;
    }

    protected static Data Data { get { return Get<Data>("Data"); } }
    protected static Manager Manager { get { return Get<Manager>("GameManager"); } }

    protected static void Frames(int count)
    {
        Program.Command("wait " + count);
    }

    /// <summary>True when a knife thrown now, or some frames later, would come within reach, beyond
    /// the object's collider radius, of an object on the turning board up to the frame it sticks.</summary>
    static bool Meets(Manager m, GameObject o, float reach, int later = 0)
    {
        Knife knife = m.listKnives[^1].GetComponent<Knife>();
        Vector3 center = m.board.transform.position;
        Vector3 v = o.transform.position - center;
        double r = Math.Sqrt(v.x * v.x + v.y * v.y);
        double touch = o.GetComponent<Collider2D>().Radius + reach;
        for (int k = 1; k < 30; k++)
        {
            double a = Math.Atan2(v.x, -v.y) + m.board.GetComponent<Board>().speed * (k + later) * Math.PI / 180;
            double y = knife.endForcus.y - (knife.endForcus.y - knife.transform.position.y) * Math.Pow(1 - knife.speed * Time.deltaTime, k);
            double dx = r * Math.Sin(a);
            double dy = center.y - r * Math.Cos(a) - y;
            if (dx * dx + dy * dy < touch * touch) return true;
        }
        return false;
    }

    /// <summary>Waits for the next knife and taps when its flight will meet one of aim, or, without
    /// aim, at the last frame at which it will meet no stuck knife, active barrier or coin, so that
    /// knives stick close together; then runs until the knife sticks or is knocked away, and one
    /// frame more.</summary>
    protected static void Throw(IEnumerable<GameObject> aim = null)
    {
        Manager m = Manager;
        bool go = false;
        for (int i = 0; i < 3000 && !go; i++)
        {
            Player.Frame();
            if (!m.isLive || m.isWait || m.listKnives.Count == 0 || m.listKnives[^1].GetComponent<Knife>().isMoved) continue;
            if (aim != null)
            {
                go = aim.Any(o => Meets(m, o, m.listKnives[^1].GetComponent<Collider2D>().Radius - 0.15f));
                continue;
            }
            List<GameObject> obstacles = StuckKnives(m).Concat(m.listBarriers).Concat(m.listCoins).Where(o => o.activeSelf && o.GetComponent<Collider2D>().enabled).ToList();
            // A flying knife's collider, and a margin; a coin is also taken by the sticking knife,
            // whose collider Knife.Update widens to 1.1 long.
            Func<GameObject, int, bool> meets = (o, later) => Meets(m, o, o.tag == "Coin" ? 0.65f : 0.4f, later);
            go = !obstacles.Any(o => meets(o, 0)) && (obstacles.Count == 0 || obstacles.Any(o => meets(o, 1)));
        }
        Assert.True(go, "no moment to throw");
        Program.Command("tap");
        Knife knife = m.listKnives[^1].GetComponent<Knife>();
        for (int i = 0; i < 60 && !knife.isMoved; i++) Player.Frame();
        Player.Frame();
    }

    protected static IEnumerable<GameObject> StuckKnives(Manager m)
    {
        return m.listKnives.Where(k => k.transform.parent == m.board.transform);
    }

    protected static void ClearLevel()
    {
        int level = Manager.Level;
        for (int i = 0; i < 15 && Manager.Level == level; i++) Throw();
        Assert.Equal(level + 1, Manager.Level);
    }

    protected void Lose()
    {
        if (!StuckKnives(Manager).Any()) Throw();
        Throw(StuckKnives(Manager));
        Assert.False(Manager.isLive);
    }
}
