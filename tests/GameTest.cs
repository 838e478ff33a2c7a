using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the scene that example/ builds and plays it through the host's commands.
public abstract class GameTest
{
    protected readonly StringWriter Output = new StringWriter();
    protected readonly Host Game;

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
}
