using UnityEngine;
using Xunit;

/// <summary>Starts a scene through the example's own scene code and feeds it the example's input.</summary>
static class Play
{
    public static void Start(int scene)
    {
        foreach (KeyCode key in System.Enum.GetValues<KeyCode>()) UnityEngine.Input.Release(key);
        Engine.build = _ => { };
        Engine.Load(0);
        Engine.Frame();
        PlayerPrefs.DeleteAll();
        Scenes.Start(scene, 1);
    }

    public static void Input(string commands)
    {
        foreach (string command in commands.Split(';')) Assert.True(Scenes.Command(command));
    }

    /// <summary>What the game prints from here on.</summary>
    public static System.IO.StringWriter Log()
    {
        var log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        return log;
    }

    public static T Get<T>(string name) where T : class => GameObject.Find(name)?.GetComponent<T>();
}
