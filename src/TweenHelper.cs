/*
 * Static helpers that start tween components on a GameObject. Each method returns at once if the
 * target is null. Apart from PlayAni, each one reuses the matching tween component on the target
 * or adds one, overwrites its settings, and then calls Play, ResetToBeginning and enables it, in
 * that order.
 */
using UnityEngine;

public static class TweenHelper
{
    /// <summary>
    /// Reusing the existing TweenAlpha means repeated calls reconfigure one component rather than
    /// stacking several. With the default arguments no event receiver is set and the finish
    /// callback name is empty.
    /// </summary>
    public static void PlayAlpha(GameObject target, bool foward, float duration, float from, float to, GameObject eventTarget = null, string eventFunction = "", float delay = 0)
    {
        if (target == null) { return; }
        TweenAlpha tween = target.GetComponent<TweenAlpha>();
        // The first call on an object creates the component. Every later call overwrites each
        // field assigned below, so values set elsewhere on that component do not survive.
        if (tween == null) { tween = target.AddComponent<TweenAlpha>(); }
        tween.from = from;
        tween.to = to;
        tween.ignoreTimeScale = false;
        tween.delay = delay;
        tween.duration = duration;
        tween.eventReceiver = eventTarget;
        tween.callWhenFinished = eventFunction;
        // Every method in this class ends with this Play, ResetToBeginning, enable sequence, so a
        // change to the order here should be made in all of them.
        tween.Play(foward);
        tween.ResetToBeginning();
        tween.enabled = true;
    }

    /// <summary>
    /// Works the same as PlayAlpha, except that the event target and callback name have no defaults
    /// and must be passed.
    /// </summary>
    public static void PlayColor(GameObject target, bool foward, float duration, Color from, Color to, GameObject eventTarget, string eventFunction, float delay = 0)
    {
        if (target == null) { return; }
        TweenColor tween = target.GetComponent<TweenColor>();
        if (tween == null) { tween = target.AddComponent<TweenColor>(); }
        tween.from = from;
        tween.to = to;
        tween.ignoreTimeScale = false;
        tween.delay = delay;
        tween.duration = duration;
        tween.eventReceiver = eventTarget;
        tween.callWhenFinished = eventFunction;
        tween.Play(foward);
        tween.ResetToBeginning();
        tween.enabled = true;
    }

    /// <summary>
    /// Adds nothing. It restarts every UITweener already on the target with the from, to and
    /// duration each one already holds, and does nothing if there are none.
    /// </summary>
    public static void PlayAni(GameObject target, bool forward)
    {
        if (target == null) { return; }
        UITweener[] tweens = target.GetComponents<UITweener>();
        for (int i = 0; i < tweens.Length; i++)
        {
            tweens[i].Play(forward);
            tweens[i].ignoreTimeScale = false;
            tweens[i].ResetToBeginning();
            tweens[i].enabled = true;
        }
    }

    /// <summary>
    /// Unlike the alpha and color helpers, this one also forces EaseOut, Once and a zero delay,
    /// replacing whatever an existing TweenScale had.
    /// </summary>
    public static void PlayAniEventScale(GameObject target, bool forward, float duration, Vector3 from, Vector3 to, GameObject eventTarget, string eventFunction)
    {
        if (target == null) { return; }
        TweenScale tween = target.GetComponent<TweenScale>();
        if (tween == null) { tween = target.AddComponent<TweenScale>(); }
        tween.method = UITweener.Method.EaseOut;
        tween.style = UITweener.Style.Once;
        tween.ignoreTimeScale = false;
        tween.delay = 0;
        tween.duration = duration;
        tween.eventReceiver = eventTarget;
        tween.callWhenFinished = eventFunction;
        tween.from = from;
        tween.to = to;
        tween.Play(forward);
        tween.ResetToBeginning();
        tween.enabled = true;
    }

    /// <summary>
    /// Same fixed EaseOut, Once and zero-delay setup as the scale helper, applied to TweenPosition.
    /// </summary>
    public static void PlayAniEventPos(GameObject target, bool forward, float duration, Vector3 from, Vector3 to, GameObject eventTarget, string eventFunction)
    {
        if (target == null) { return; }
        TweenPosition tween = target.GetComponent<TweenPosition>();
        if (tween == null) { tween = target.AddComponent<TweenPosition>(); }
        tween.method = UITweener.Method.EaseOut;
        tween.style = UITweener.Style.Once;
        tween.ignoreTimeScale = false;
        tween.delay = 0;
        tween.duration = duration;
        tween.eventReceiver = eventTarget;
        tween.callWhenFinished = eventFunction;
        tween.from = from;
        tween.to = to;
        tween.Play(forward);
        tween.ResetToBeginning();
        tween.enabled = true;
    }

    /// <summary>
    /// Same setup again for TweenRotation, with the from and to values passed through unchanged.
    /// </summary>
    public static void PlayAniEventRot(GameObject target, bool forward, float duration, Vector3 from, Vector3 to, GameObject eventTarget, string eventFunction)
    {
        if (target == null) { return; }
        TweenRotation tween = target.GetComponent<TweenRotation>();
        if (tween == null) { tween = target.AddComponent<TweenRotation>(); }
        tween.method = UITweener.Method.EaseOut;
        tween.style = UITweener.Style.Once;
        tween.ignoreTimeScale = false;
        tween.delay = 0;
        tween.duration = duration;
        tween.eventReceiver = eventTarget;
        tween.callWhenFinished = eventFunction;
        tween.from = from;
        tween.to = to;
        tween.Play(forward);
        tween.ResetToBeginning();
        tween.enabled = true;
    }
}
