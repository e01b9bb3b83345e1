using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Scenes;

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

    /// <summary>A source with its clip, playing on awake as a scene's does; a tool's own starts disabled.</summary>
    public static AudioSource Voice(GameObject go, bool enabled = true)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip();
        source.enabled = enabled;
        return source;
    }

    public static GameObject At(string name, float x, float y, float z, GameObject parent = null, bool active = true)
    {
        GameObject go = Obj(name, x, y, parent, active);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>A tray tool of the back stages: a mesh, an Animator, and a hidden child for its picked look.</summary>
    public static GameObject TrayTool(string name, float y, float z, out GameObject picked)
    {
        GameObject tool = At(name, 0, y, z);
        tool.AddComponent<BoxCollider>();
        tool.AddComponent<MeshRenderer>();
        tool.AddComponent<Animator>();
        picked = At(name + "AfterPick", 0, y, z, tool, false);
        return tool;
    }

    /// <summary>The pin of the backbone and stitching stages, resting on the tray behind the others.</summary>
    public static DragPin Pin(GameObject pointer, GameObject wound)
    {
        DragPin pin = Add<DragPin>(TrayTool("Pin", -8, 1, out GameObject picked));
        picked.AddComponent<Animator>().enabled = false;
        pin.PinAfterPick = picked;
        pin.Pointer = pointer;
        pin.WoundPart = wound;
        pin.WoundAnim = Obj("PinWoundAnim", active: false);
        pin.WoundAnim.AddComponent<Animator>().enabled = false;
        pin.WoundStitchAnim = Obj("WoundStitchAnim", active: false);
        pin.ToolParticle = Obj("PinParticle");
        pin.Skin = Obj("Skin", active: false);
        return pin;
    }
}
