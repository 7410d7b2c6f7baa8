// The host: plays the Unity player's part. It builds the scenes (Scenes.cs), runs scene 0 for one
// frame, loads scene 1 (home), then reads one command a line: wait N, tap, key K, type TEXT,
// click Type.Method [ARG], show.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("cannot do '" + line + "': " + e.Message);
            }
        }
    }

    /// <summary>A fresh play: static fields reset, scene 0 for one frame, then scene 1.</summary>
    public static void Start()
    {
        Player.Reset(typeof(Data).Assembly);
        Scenes.Register();
        Player.LoadScene(0);
        Player.Frame();
        Player.LoadScene(1);
    }

    public static void Command(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                for (int i = int.Parse(rest); i > 0; i--) Player.Frame();
                break;
            case "tap":
                Player.Tap();
                break;
            case "key":
                Player.Press(Enum.Parse<KeyCode>(rest));
                break;
            case "type":
                Player.Live().Select(go => go.GetComponent<InputField>()).First(f => f != null).text = rest;
                break;
            case "click":
                Click(rest);
                break;
            case "show":
                Show();
                break;
            case "":
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>Calls a public method on a behaviour of the open scene, as a button's On Click does.</summary>
    static void Click(string call)
    {
        string[] words = call.Split(' ', 2);
        string[] names = words[0].Split('.');
        MonoBehaviour target = Player.Live().SelectMany(go => go.GetComponents<MonoBehaviour>()).FirstOrDefault(b => b.GetType().Name == names[0]);
        MethodInfo method = target == null ? null : target.GetType().GetMethod(names[1], BindingFlags.Instance | BindingFlags.Public);
        if (method == null)
        {
            Console.WriteLine("nothing to click: " + words[0]);
            return;
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] args = parameters.Length == 0 ? null : new[] { Convert.ChangeType(words[1], parameters[0].ParameterType) };
        try
        {
            method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            Debug.Log(e.InnerException);
        }
        Player.Frame();
    }

    static void Show()
    {
        Console.WriteLine("scene " + Player.scene);
        foreach (GameObject go in Player.Live())
        {
            Text text = go.GetComponent<Text>();
            Button button = go.GetComponent<Button>();
            if (text != null) Console.WriteLine(go.name + ": " + text.text);
            if (go.name.EndsWith("Panel")) Console.WriteLine(go.name + " open");
            if (button != null && !button.interactable) Console.WriteLine(go.name + " disabled");
        }
    }
}
