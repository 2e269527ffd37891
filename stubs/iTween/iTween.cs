// Stand-in for iTween: a component on its target that scales or moves it linearly, then stops.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Action<float> apply;
    float duration, elapsed;
    Action onComplete;
    bool done;

    static iTween Add(GameObject target, Action<float> apply, float duration)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.apply = apply;
        tween.duration = duration;
        return tween;
    }

    /// <summary>
    /// Scales the target from one local scale to another, then sends onComplete with its parameter to onCompleteTarget.
    /// </summary>
    public static void ScaleFromTo(GameObject target, Vector3 from, Vector3 to, float time, string onComplete, GameObject onCompleteTarget, object onCompleteParams)
    {
        target.transform.localScale = from;
        Add(target, t => target.transform.localScale = Vector3.Lerp(from, to, t), time).onComplete = () => onCompleteTarget.SendMessage(onComplete, onCompleteParams);
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Vector3 start = target.transform.localPosition;
        Add(target, t => target.transform.localPosition = Vector3.Lerp(start, position, t), time);
    }

    void Update()
    {
        if (done)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float progress = duration <= 0 ? 1 : Math.Min(1, (float)Math.Round(elapsed / duration, 4));
        apply(progress);
        if (progress >= 1)
        {
            done = true;
            onComplete?.Invoke();
        }
    }
}
