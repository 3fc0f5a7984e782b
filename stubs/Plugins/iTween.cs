// A replacement for iTween, the tweening script: MoveTo and ScaleTo as the game calls them, with
// the linear and easeOutBounce curves and the ping-pong loop. A tween is a component that moves
// its object a step each frame; at its end it sends onComplete and takes itself off.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Launch copies the Hash arguments onto a new component, starting from the object's current scale
/// or position; each Update sets the eased fraction of elapsed time, and pingPong swaps the ends
/// instead of finishing.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutBounce }

    public enum LoopType { none, pingPong }

    bool scaling, islocal;
    Vector3 from, to;
    float time, elapsed;
    EaseType easeType;
    LoopType loopType;
    string onComplete;
    GameObject onCompleteTarget;

    /// <summary>The arguments as a table whose keys match whatever their case.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false, "position");
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, true, "scale");
    }

    static void Launch(GameObject target, Hashtable args, bool scaling, string key)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.scaling = scaling;
        tween.islocal = args["islocal"] is bool && (bool)args["islocal"];
        tween.from = tween.value;
        tween.to = (Vector3)args[key];
        tween.time = Convert.ToSingle(args["time"]);
        // With no easetype given, this stub uses linear, unlike iTween, whose default is
        // easeOutExpo.
        tween.easeType = args["easetype"] is EaseType ? (EaseType)args["easetype"] : EaseType.linear;
        tween.loopType = args["looptype"] is LoopType ? (LoopType)args["looptype"] : LoopType.none;
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
    }

    Vector3 value
    {
        get { return scaling ? transform.localScale : islocal ? transform.localPosition : transform.position; }
        set
        {
            if (scaling)
                transform.localScale = value;
            else if (islocal)
                transform.localPosition = value;
            else
                transform.position = value;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        value = from + (to - from) * Ease(Math.Min(elapsed / time, 1));
        if (elapsed < time - 0.001f)
        {
            return;
        }
        if (loopType == LoopType.pingPong)
        {
            Vector3 start = from;
            from = to;
            to = start;
            elapsed = 0;
        }
        else
        {
            if (onComplete != null)
            {
                onCompleteTarget.SendMessage(onComplete);
            }
            Destroy(this);
        }
    }

    float Ease(float t)
    {
        if (easeType == EaseType.linear)
            return t;
        if (t < 1 / 2.75f)
            return 7.5625f * t * t;
        if (t < 2 / 2.75f)
            return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
        if (t < 2.5f / 2.75f)
            return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
        return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
    }
}
