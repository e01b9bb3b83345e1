using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A clean start for each test, and the checks the tests share.
/// </summary>
static class Scene
{
    public static StringWriter Log;

    public static void Clean()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Log = new StringWriter();
        Console.SetOut(Log);
    }

    public static void Near(float expected, float actual)
    {
        Assert.InRange(actual, expected - 0.02f, expected + 0.02f);
    }

    /// <summary>The harmless mistake: the tool let go away from any target goes back to its place.</summary>
    public static void Miss(GameObject tool, float dx = 0, float dy = 1.5f)
    {
        Vector3 from = tool.transform.position;
        Engine.Drag(from.x, from.y, from.x + dx, from.y + dy);
        Engine.Run(0.5f);
        Near(from.x, tool.transform.position.x);
        Near(from.y, tool.transform.position.y);
    }
}
