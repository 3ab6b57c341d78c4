// Stand-in for the LeanTween tweening library: the moves the game makes, advanced with the
// engine's frames. Motion is linear whatever the ease; the completion is called once, at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { easeOutQuad, easeSpring }

public class LTDescr
{
    internal GameObject go;
    internal bool local;
    internal int axis;
    internal Vector3 from, to;
    internal float time, elapsed;
    internal LeanTweenType ease;
    private Action onComplete;
    private Action<object> onCompleteObject;
    private object onCompleteParam;

    /// <summary>
    /// Stored but never read, so motion stays linear, where LeanTween shapes it by this ease.
    /// </summary>
    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }
    public LTDescr setOnComplete(Action<object> action) { onCompleteObject = action; return this; }
    public LTDescr setOnCompleteParam(object param) { onCompleteParam = param; return this; }

    // Moves the object to where it stands at this point of the tween; true once it is over.
    internal bool Advance()
    {
        elapsed += Time.deltaTime;
        Vector3 at = Vector3.Lerp(from, to, time <= 0f ? 1f : Math.Min(1f, elapsed / time));
        Vector3 v = local ? go.transform.localPosition : go.transform.position;
        if (axis < 0) v = at;
        else if (axis == 0) v.x = at.x;
        else v.y = at.y;
        if (local) go.transform.localPosition = v;
        else go.transform.position = v;
        if (elapsed < time) return false;
        if (onComplete != null) onComplete();
        if (onCompleteObject != null) onCompleteObject(onCompleteParam);
        return true;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        World.tick += Update;
    }

    static void Update()
    {
        foreach (LTDescr t in tweens.ToArray())
            if (!t.go || t.Advance()) tweens.Remove(t);
    }

    static LTDescr Add(GameObject go, bool local, int axis, Vector3 to, float time)
    {
        LTDescr t = new LTDescr { go = go, local = local, axis = axis, to = to, time = time };
        t.from = local ? go.transform.localPosition : go.transform.position;
        tweens.Add(t);
        return t;
    }

    public static LTDescr move(GameObject go, Vector3 to, float time) { return Add(go, false, -1, to, time); }
    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) { return Add(go, true, -1, to, time); }
    public static LTDescr moveY(GameObject go, float to, float time) { return Add(go, false, 1, Vector3.up * to, time); }
    public static LTDescr moveLocalX(GameObject go, float to, float time) { return Add(go, true, 0, Vector3.right * to, time); }
    public static LTDescr moveLocalY(GameObject go, float to, float time) { return Add(go, true, 1, Vector3.up * to, time); }
}
