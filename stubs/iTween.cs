// Stand-in for the iTween tweening package: LookTo turns an object toward a point and ValueTo calls
// an onupdate method with a value, linearly over game time after an optional delay.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    Hashtable args;
    bool look, begun;
    float elapsed;
    Quaternion from;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void LookTo(GameObject target, Vector3 looktarget, float time) { LookTo(target, Hash("looktarget", looktarget, "time", time)); }
    public static void LookTo(GameObject target, Hashtable args) { Begin(target, args, true); }
    public static void ValueTo(GameObject target, Hashtable args) { Begin(target, args, false); }

    static void Begin(GameObject target, Hashtable args, bool look)
    {
        var tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.look = look;
    }

    float Get(string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

    void Update()
    {
        elapsed += Time.deltaTime;
        float delay = Get("delay", 0f), time = Get("time", 1f);
        if (elapsed < delay) return;
        float t = time > 0f ? Math.Min(1f, (elapsed - delay) / time) : 1f;
        if (look)
        {
            if (!begun) from = transform.rotation;
            transform.rotation = Quaternion.Lerp(from, Quaternion.LookRotation((Vector3)args["looktarget"] - transform.position), t);
        }
        else
        {
            float a = Get("from", 0f), b = Get("to", 0f);
            SendMessage((string)args["onupdate"], a + (b - a) * t);
        }
        begun = true;
        if (t >= 1f) Destroy(this);
    }
}
