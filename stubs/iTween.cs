// Small working replacement of the iTween tweening library (not the library itself): MoveTo,
// ScaleTo and RotateTo run on the stand-in engine's frames, all linear, while their object is
// active; pingPong loops back and forth forever; oncomplete is sent when a tween ends. A new tween
// of the same kind on an object replaces the running one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps one static list of tweens that every engine tick steps, each one going from the values
/// read when it was added toward the asked ones, then dropped, with its oncomplete message sent
/// when it ends.
/// </summary>
public class iTween
{
    public enum EaseType { linear }
    public enum LoopType { none, pingPong }

    class Tween
    {
        public GameObject target, oncompletetarget;
        public string kind, oncomplete;
        public Vector3 from, to;
        public float time, elapsed;
        public bool local, pingPong, paused;
    }

    static readonly List<Tween> tweens = new List<Tween>();

    static iTween() { Engine.Tick += Update; }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An odd last argument with no value is silently dropped here, while iTween logs an error
        // and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Add(target, args, "MoveTo"); }
    public static void ScaleTo(GameObject target, Hashtable args) { Add(target, args, "ScaleTo"); }
    public static void RotateTo(GameObject target, Hashtable args) { Add(target, args, "RotateTo"); }

    // Pause and Resume take a kind such as "ScaleTo"; tweens of that kind on the object stop or go on.
    public static void Pause(GameObject target, string type) { SetPaused(target, type, true); }
    public static void Resume(GameObject target, string type) { SetPaused(target, type, false); }

    static void SetPaused(GameObject target, string type, bool paused)
    {
        foreach (Tween t in tweens.Where(t => t.target == target && t.kind.StartsWith(type, StringComparison.OrdinalIgnoreCase)))
            t.paused = paused;
    }

    static void Add(GameObject target, Hashtable args, string kind)
    {
        Tween t = new Tween { target = target, kind = kind, local = args["islocal"] is true, pingPong = args["looptype"] is LoopType.pingPong };
        t.time = Number(args, "time", 1f);
        t.oncomplete = args["oncomplete"] as string;
        t.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
        t.from = Get(t);
        t.to = new Vector3(Number(args, "x", t.from.x), Number(args, "y", t.from.y), Number(args, "z", t.from.z));
        if (kind == "RotateTo")
            t.to.z = t.from.z + ((t.to.z - t.from.z) % 360f + 540f) % 360f - 180f;
        tweens.RemoveAll(o => o.target == target && o.kind == kind);
        tweens.Add(t);
    }

    static float Number(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    static Vector3 Get(Tween t)
    {
        Transform tr = t.target.transform;
        if (t.kind == "ScaleTo") return tr.localScale;
        if (t.kind == "RotateTo") return (t.local ? tr.localRotation : tr.rotation).eulerAngles;
        return t.local ? tr.localPosition : tr.position;
    }

    /// <summary>
    /// A rotation sets only the z angle and resets x and y to zero, unlike iTween, which turns all
    /// three axes.
    /// </summary>
    static void Set(Tween t, Vector3 v)
    {
        Transform tr = t.target.transform;
        if (t.kind == "ScaleTo") tr.localScale = v;
        else if (t.kind == "RotateTo" && t.local) tr.localRotation = Quaternion.Euler(0, 0, v.z);
        else if (t.kind == "RotateTo") tr.rotation = Quaternion.Euler(0, 0, v.z);
        else if (t.local) tr.localPosition = v;
        else tr.position = v;
    }

    static void Update()
    {
        foreach (Tween t in tweens.ToList())
        {
            if (t.target == null) { tweens.Remove(t); continue; }
            if (t.paused || !t.target.activeInHierarchy) continue;
            t.elapsed += Time.deltaTime;
            float p = t.time <= 0f ? 1f : Math.Min(1f, t.elapsed / t.time);
            if (t.pingPong)
            {
                p = t.elapsed / t.time % 2f;
                if (p > 1f) p = 2f - p;
            }
            Set(t, t.from + (t.to - t.from) * p);
            if (t.pingPong || p < 1f) continue;
            tweens.Remove(t);
            if (t.oncomplete != null) t.oncompletetarget.SendMessage(t.oncomplete);
        }
    }
}
