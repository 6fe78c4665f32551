// Stand-in for the iTween library: a small real tweener. A tween is a component on the object that it
// moves, so the tweens of an inactive object wait; a new tween of a kind replaces the running one.
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string kind;
    Hashtable args;
    Vector3 from;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves to "x" at "speed" units a second.</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }

    /// <summary>Scales to "y" over "time" seconds.</summary>
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }

    /// <summary>Shakes by up to "x" and "y" for a second, then stands where it was.</summary>
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args); }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.components.OfType<iTween>().ToList()) Destroy(tween);
    }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        iTween tween = target.components.OfType<iTween>().FirstOrDefault(t => t.kind == kind);
        if (tween == null)
        {
            tween = target.AddComponent<iTween>();
            tween.from = target.transform.localPosition;
        }
        if (kind == "scale") tween.from = target.transform.localScale;
        tween.kind = kind;
        tween.args = args;
        tween.elapsed = 0;
    }

    float Value(string key) { return System.Convert.ToSingle(args[key]); }

    void Update()
    {
        elapsed += Time.deltaTime;
        Transform t = transform;
        if (kind == "move")
        {
            bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
            Vector3 p = local ? t.localPosition : t.position;
            float to = Value("x"), step = Value("speed") * Time.deltaTime;
            p.x = System.Math.Abs(to - p.x) <= step ? to : p.x + System.Math.Sign(to - p.x) * step;
            if (local) t.localPosition = p;
            else t.position = p;
            if (p.x == to) Destroy(this);
        }
        else if (kind == "scale")
        {
            float done = System.Math.Min(elapsed / Value("time"), 1);
            t.localScale = new Vector3(t.localScale.x, from.y + (Value("y") - from.y) * done, t.localScale.z);
            if (done == 1) Destroy(this);
        }
        else if (elapsed < 1)
            t.localPosition = from + new Vector3(Random.Range(-1f, 1f) * Value("x"), Random.Range(-1f, 1f) * Value("y"), 0);
        else
        {
            t.localPosition = from;
            Destroy(this);
        }
    }
}
