using UnityEngine;
using Xunit;

/// <summary>Starts a scene through the example's own scene code and feeds it the example's input.</summary>
static class Play
{
    public static void Start(int scene)
    {
        PlayerPrefs.DeleteAll();
        Scenes.Start(scene, 1);
    }

    public static void Input(string commands)
    {
        foreach (string command in commands.Split(';')) Assert.True(Scenes.Command(command));
    }

    public static T Get<T>(string name) where T : class => GameObject.Find(name)?.GetComponent<T>();
}
