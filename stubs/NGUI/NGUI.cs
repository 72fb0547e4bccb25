// Stand-in for the NGUI UI kit, not NGUI itself: widgets keep their alpha and text, sliders,
// scroll bars and popup lists keep a value and fire their onChange list when it is set, and the
// tweens fade a widget's alpha or slide an object's local position.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIProgressBar : UIWidget
{
    float current = 1;
    public readonly List<Action> onChange = new List<Action>();

    public float value
    {
        get { return current; }
        set
        {
            current = value < 0 ? 0 : value > 1 ? 1 : value;
            foreach (Action callback in onChange) callback();
        }
    }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }

public class UIPopupList : UIWidget
{
    public static UIPopupList current;
    string selection = "";
    public readonly List<Action> onChange = new List<Action>();

    public string value
    {
        get { return selection; }
        set
        {
            selection = value;
            current = this;
            foreach (Action callback in onChange) callback();
        }
    }
}

/// <summary>Moves from one value to another over a duration, on game time.</summary>
public abstract class UITweener : MonoBehaviour
{
    float startTime, duration;

    protected void Restart(float duration)
    {
        startTime = Time.time;
        this.duration = duration;
        enabled = true;
        if (duration <= 0) Finish();
    }

    void Update()
    {
        float t = (Time.time - startTime) / duration;
        Sample(t >= 1 ? 1 : t);
        if (t >= 1) enabled = false;
    }

    void Finish()
    {
        Sample(1);
        enabled = false;
    }

    protected abstract void Sample(float factor);

    protected static T Get<T>(GameObject go) where T : UITweener, new()
    {
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }
}

public class TweenAlpha : UITweener
{
    float from, to;

    /// <summary>Fades the UIWidget on go to alpha over duration; at once for a duration of 0.</summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Get<TweenAlpha>(go);
        tween.from = go.GetComponent<UIWidget>().alpha;
        tween.to = alpha;
        tween.Restart(duration);
        return tween;
    }

    protected override void Sample(float factor) { GetComponent<UIWidget>().alpha = from + (to - from) * factor; }
}

public class TweenPosition : UITweener
{
    Vector3 from, to;

    /// <summary>Slides go's local position to pos over duration.</summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Get<TweenPosition>(go);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        tween.Restart(duration);
        return tween;
    }

    protected override void Sample(float factor) { transform.localPosition = from + (to - from) * factor; }
}
