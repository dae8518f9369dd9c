// Stand-in for iTween, the game's tweening library: ValueTo moves a number from one value to another over
// game time, after a delay, eased, and sends onstart / onupdate / oncomplete to their targets.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only three curves, where iTween offers many more.
    /// </summary>
    public enum EaseType { linear, easeOutQuad, easeOutCubic }

    string tweenName;
    double from, to;
    float time, delay, elapsed;
    EaseType easeType;
    bool running;
    GameObject onStartTarget, onUpdateTarget, onCompleteTarget;
    string onStart, onUpdate, onComplete;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.tweenName = args["name"] as string;
        tween.from = Convert.ToDouble(args["from"]);
        tween.to = Convert.ToDouble(args["to"]);
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        // Only an EaseType value is accepted, so a name string such as "linear" throws an
        // InvalidCastException here, where iTween also takes names; the default is easeOutQuad
        // rather than iTween's easeOutExpo.
        tween.easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutQuad;
        tween.onStart = args["onstart"] as string;
        tween.onUpdate = args["onupdate"] as string;
        tween.onComplete = args["oncomplete"] as string;
        tween.onStartTarget = (args["onstarttarget"] as GameObject) ?? target;
        tween.onUpdateTarget = (args["onupdatetarget"] as GameObject) ?? target;
        tween.onCompleteTarget = (args["oncompletetarget"] as GameObject) ?? target;
    }

    public static void Stop()
    {
        foreach (UnityEngine.Object tween in FindObjectsOfType(typeof(iTween))) Destroy(tween);
    }

    public static void StopByName(string name)
    {
        foreach (UnityEngine.Object tween in FindObjectsOfType(typeof(iTween)))
        {
            if (((iTween)tween).tweenName == name) Destroy(tween);
        }
    }

    void Update()
    {
        if (!running)
        {
            delay -= Time.deltaTime;
            if (delay > 0f) return;
            running = true;
            if (onStart != null) onStartTarget.SendMessage(onStart);
        }
        elapsed += Time.deltaTime;
        float t = time > 0f ? Math.Min(1f, elapsed / time) : 1f;
        if (onUpdate != null) onUpdateTarget.SendMessage(onUpdate, from + (to - from) * Ease(t));
        if (t < 1f) return;
        if (onComplete != null) onCompleteTarget.SendMessage(onComplete);
        Destroy(this);
    }

    double Ease(float t)
    {
        switch (easeType)
        {
            case EaseType.easeOutQuad: return -t * (t - 2f);
            case EaseType.easeOutCubic: return (t - 1f) * (t - 1f) * (t - 1f) + 1f;
            default: return t;
        }
    }
}
