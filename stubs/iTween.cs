// Stand-in for the iTween asset: Hash, MoveTo and RotateTo, and the iTween component they add, which
// tweens the position, or the rotation as Euler angles, from where the object is to the target over
// "time" seconds ("islocal" for local space). It stands still while disabled and removes itself when
// done; a new tween of the same kind replaces a running one.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    bool rotate, local;
    Vector3 from, to;
    float duration, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, false);

    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, true);

    static void Launch(GameObject target, Hashtable args, bool rotate)
    {
        foreach (var old in target.components.OfType<iTween>().Where(t => t.rotate == rotate).ToList()) old.Remove();
        var tween = target.AddComponent<iTween>();
        tween.rotate = rotate;
        tween.local = args["islocal"] is bool l && l;
        tween.duration = args["time"] == null ? 1f : Convert.ToSingle(args["time"]);
        tween.to = (Vector3)args[rotate ? "rotation" : "position"];
        tween.from = tween.Current;
    }

    Vector3 Current
    {
        get
        {
            if (!rotate) return local ? transform.localPosition : transform.position;
            return (local ? transform.localRotation : transform.rotation).eulerAngles;
        }
        set
        {
            if (!rotate) { if (local) transform.localPosition = value; else transform.position = value; }
            else if (local) transform.localRotation = Quaternion.Euler(value);
            else transform.rotation = Quaternion.Euler(value);
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
        Current = rotate ? new Vector3(Angle(from.x, to.x, t), Angle(from.y, to.y, t), Angle(from.z, to.z, t)) : Vector3.Lerp(from, to, t);
        if (t >= 1) Remove();
    }

    // Turns the short way round, as iTween does.
    static float Angle(float a, float b, float t)
    {
        float delta = ((b - a) % 360 + 540) % 360 - 180;
        return a + delta * t;
    }

    void Remove()
    {
        destroyed = true;
        gameObject.components.Remove(this);
        Engine.behaviours.Remove(this);
    }
}
