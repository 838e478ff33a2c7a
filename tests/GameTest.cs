using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the scene that example/ builds and plays it through the host's commands.
public abstract class GameTest
{
    protected readonly StringWriter Output = new StringWriter();
    protected Host Game;

    protected GameTest()
    {
        Console.SetOut(Output);
        Game = new Host();
    }

    protected void Run(params string[] lines)
    {
        foreach (var line in lines) Game.Run(line);
    }

    protected static GameObject O(string name) => Host.Find(name);

    protected static T C<T>(string name) => Host.Find(name).GetComponent<T>();

    protected static GameManager Manager => C<GameManager>("GameManager");

    // Turns the object on with every parent that is off, parents first.
    protected void On(string name)
    {
        var parent = O(name).transform.parent;
        if (parent != null) On(parent.name);
        if (!O(name).activeSelf) Run($"click {name} SetActive true");
    }

    // Frames until that much scaled time has passed since the given moment.
    protected static void Until(float time)
    {
        while (Time.time < time) Engine.Frame(Host.Step);
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 0.01f);
        Assert.Equal(expected.y, actual.y, 0.01f);
    }
}
