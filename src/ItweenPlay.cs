/*
 * Tweens one target with DOTween, moving, rotating, scaling, matching another transform, tinting
 * or fading it according to the selected type, and can restore it afterwards. OnEnable records the
 * target's local position, rotation, scale and graphic color as the baseline. PlayItween starts
 * the tween and routes its completion into callBack, which starts two independent delayed
 * coroutines: one restores the baseline through ResetTween, the other invokes completeAction.
 * OnDisable kills running tweens and snaps the target back, but only after PlayItween has run at
 * least once. The target must be assigned before the component is enabled, since every method
 * reads it directly.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItweenPlay : MonoBehaviour
{

    /// <summary>
    /// Selects which property PlayItween animates and which property ResetTween restores; both
    /// switches must stay in step when a case is added.
    /// </summary>
    public enum TweenType
    {
        pos,
        rot,
        scale,
        transform,
        color,
        apha,
    }
    public TweenType type;

    /// <summary>
    /// Reference transform used only by the transform type; its local values are read when
    /// PlayItween runs, so later changes to it do not affect a tween already started.
    /// </summary>
    public Transform transfrom;

    public Vector3 position;
    public Vector3 rotation;
    public Vector3 scale;
    public Color color;
    public float apha;

    /// <summary>
    /// Duration in seconds, shared by the forward tween and any animated reset, so an animated
    /// reset takes as long as the play.
    /// </summary>
    public float time;

    /// <summary>
    /// Seconds to wait after completion before restoring; zero or less means the restore runs at
    /// once inside callBack.
    /// </summary>
    public float DelayReset;
    public float DelayAction;
    // 播放之前的初始数据
    Vector3 originalPosition;
    Quaternion originalRotation;
    Vector3 originalscale;
    Color originalColor;
    float originalApha;

    /// <summary>
    /// When false, the Reset coroutine does nothing and the target stays at the tweened end state
    /// until disabled.
    /// </summary>
    public bool needReset;
    /// <summary>
    /// When true, a completion-triggered reset animates back over time; when false, it snaps
    /// instantly. A reset caused by disabling always snaps.
    /// </summary>
    public bool resetTweenType;
    public Transform target;

    public UnityEngine.Events.UnityEvent completeAction;

    /// <summary>
    /// Set by PlayItween so that disabling a component that never played leaves the target
    /// untouched.
    /// </summary>
    bool init;

    public bool disAbleReset = true;
    /// <summary>
    /// Color and alpha come from the first of Image, RawImage or Text found on the target; with
    /// none of them they keep their previous or default values.
    /// </summary>
    private void OnEnable()
    {
        originalscale = target.localScale;
        originalPosition = target.localPosition;
        originalRotation = target.localRotation;

        if (target.GetComponent<UnityEngine.UI.Image>() != null)
        {
            originalApha = target.GetComponent<UnityEngine.UI.Image>().color.a;
            originalColor = target.GetComponent<UnityEngine.UI.Image>().color;
        }
        else if (target.GetComponent<UnityEngine.UI.RawImage>() != null)
        {
            originalApha = target.GetComponent<UnityEngine.UI.RawImage>().color.a;
            originalColor = target.GetComponent<UnityEngine.UI.RawImage>().color;
        }
        else if (target.GetComponent<UnityEngine.UI.Text>() != null)
        {
            originalApha = target.GetComponent<UnityEngine.UI.Text>().color.a;
            originalColor = target.GetComponent<UnityEngine.UI.Text>().color;
        }
    }

    /// <summary>
    /// Without the init check, disabling an unplayed component would still overwrite the target
    /// with the baseline captured on enable.
    /// </summary>
    private void OnDisable()
    {
        if (disAbleReset && init)
        {
            // Stops the running tweens of this target and its graphic, so no pending OnComplete
            // can fire after the instant restore below.
            DOTween.Kill(target);
            DOTween.Kill(target.GetComponent<UnityEngine.UI.Graphic>());
            ResetTween(true);

        }
    }
    private void Update()
    {

    }


    /// <summary>
    /// Calling this again before the previous tween ends starts a second tween on the same property
    /// and a second completion callback.
    /// </summary>
    public void PlayItween()
    {
        init = true;
        switch (type)
        {
            case TweenType.pos:
                target.DOLocalMove(position, time).OnComplete(callBack);
                break;
            case TweenType.rot:
                target.DORotate(rotation, time).OnComplete(callBack);
                break;
            case TweenType.scale:
                target.DOScale(scale, time).OnComplete(callBack);
                break;
            case TweenType.transform:
                // These tweens move the target toward transfrom's local position, rotation and
                // scale. Only the scale tween carries the callback, so completion fires once.
                target.DOLocalMove(transfrom.localPosition, time);
                target.DOLocalRotate(transfrom.localRotation.eulerAngles, time);
                target.DOScale(transfrom.localScale, time).OnComplete(callBack);
                break;
            // The first component found in the order Image, RawImage, Text is tinted. If the
            // target has none of these, no tween starts and callBack never runs.
            case TweenType.color:
                if (target.GetComponent<UnityEngine.UI.Image>() != null)
                    target.GetComponent<UnityEngine.UI.Image>().DOColor(color, time).OnComplete(callBack);
                else if (target.GetComponent<UnityEngine.UI.RawImage>() != null)
                    target.GetComponent<UnityEngine.UI.RawImage>().DOColor(color, time).OnComplete(callBack);
                else if (target.GetComponent<UnityEngine.UI.Text>() != null)
                    target.GetComponent<UnityEngine.UI.Text>().DOColor(color, time).OnComplete(callBack);
                break;
            case TweenType.apha:
                if (target.GetComponent<UnityEngine.UI.Image>() != null)
                    target.GetComponent<UnityEngine.UI.Image>().DOFade(apha, time).OnComplete(callBack);
                else if (target.GetComponent<UnityEngine.UI.RawImage>() != null)
                    target.GetComponent<UnityEngine.UI.RawImage>().DOFade(apha, time).OnComplete(callBack);
                else if (target.GetComponent<UnityEngine.UI.Text>() != null)
                    target.GetComponent<UnityEngine.UI.Text>().DOFade(apha, time).OnComplete(callBack);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs when the tween completes; if the target is inactive in the hierarchy by then, neither
    /// the reset nor completeAction happens.
    /// </summary>
    public void callBack()
    {
        if (target.gameObject.activeInHierarchy)
        {
            // Both coroutines start together and wait separately, so DelayReset and DelayAction
            // are independent. For example, with time 1, DelayReset 0.5 and an animated reset, the
            // reset tween runs from 1.5 s to 2.5 s after play, while completeAction fires after
            // DelayAction regardless.
            StartCoroutine(Reset());
            StartCoroutine(CompletAction());
        }
    }

    IEnumerator CompletAction()
    {
        if (DelayAction > 0)
        {
            yield return new WaitForSeconds(DelayAction);
        }
        // Checked again after the wait because the target may have been deactivated during
        // DelayAction.
        if (target.gameObject.activeInHierarchy)
            completeAction.Invoke();

    }
    /// <summary>
    /// Delay applies only when needReset is set; WaitForSeconds uses scaled time, so a time scale
    /// of zero holds the reset.
    /// </summary>
    IEnumerator Reset()
    {
        if (needReset)
        {
            if (DelayReset > 0)
            {
                yield return new WaitForSeconds(DelayReset);
            }
            ResetTween();
        }

    }

    /// <summary>
    /// close is passed as true from OnDisable to force instant assignment, because tweens cannot
    /// play on a disabled object. The animated branch attaches no completion callback, so restoring
    /// never triggers callBack again or loops.
    /// </summary>
    void ResetTween(bool close = false)
    {
        switch (type)
        {
            case TweenType.pos:
                if (!resetTweenType || close)
                {
                    target.localPosition = originalPosition;
                }
                else
                {
                    target.DOLocalMove(originalPosition, time);
                }
                break;
            case TweenType.rot:
                if (!resetTweenType || close)
                {
                    target.localRotation = originalRotation;
                }
                else
                {
                    // Restoring uses the Euler angles of the stored local rotation, so the tween
                    // takes the path implied by those angles rather than the shortest rotation.
                    target.DOLocalRotate(originalRotation.eulerAngles, time);
                }
                break;
            case TweenType.scale:
                if (!resetTweenType || close)
                {
                    target.localScale = originalscale;
                }
                else {
                    target.DOScale(originalscale, time);
                }
                break;
            case TweenType.transform:
                if (!resetTweenType || close)
                {
                    target.localPosition = originalPosition;
                    target.localRotation = originalRotation;
                    target.localScale = originalscale;
                }
                else
                {
                    target.DOLocalMove(originalPosition, time);
                    target.DOLocalRotate(originalRotation.eulerAngles, time);
                    target.DOScale(originalscale, time);
                }
                break;
            // Restores the full original color, alpha included, on the same first-found graphic
            // used during play.
            case TweenType.color:
                if (!resetTweenType || close)
                {
                    if (target.GetComponent<UnityEngine.UI.Image>() != null)
                        target.GetComponent<UnityEngine.UI.Image>().color = originalColor;
                    else if (target.GetComponent<UnityEngine.UI.RawImage>() != null)
                        target.GetComponent<UnityEngine.UI.RawImage>().color = originalColor;
                    else if (target.GetComponent<UnityEngine.UI.Text>() != null)
                        target.GetComponent<UnityEngine.UI.Text>().color = originalColor;
                }
                else
                {
                    if (target.GetComponent<UnityEngine.UI.Image>() != null)
                        target.GetComponent<UnityEngine.UI.Image>().DOColor(originalColor, time);
                    else if (target.GetComponent<UnityEngine.UI.RawImage>() != null)
                        target.GetComponent<UnityEngine.UI.RawImage>().DOColor(originalColor, time);
                    else if (target.GetComponent<UnityEngine.UI.Text>() != null)
                        target.GetComponent<UnityEngine.UI.Text>().DOColor(originalColor, time);
                }
                break;
            // Only alpha is restored; the graphic's current red, green and blue are kept, so a
            // color change made elsewhere survives the reset.
            case TweenType.apha:
                if (!resetTweenType || close)
                {
                    if (target.GetComponent<UnityEngine.UI.Image>() != null)
                        target.GetComponent<UnityEngine.UI.Image>().color = new Color(target.GetComponent<UnityEngine.UI.Image>().color.r, target.GetComponent<UnityEngine.UI.Image>().color.g, target.GetComponent<UnityEngine.UI.Image>().color.b, originalApha);
                    else if (target.GetComponent<UnityEngine.UI.RawImage>() != null)
                        target.GetComponent<UnityEngine.UI.RawImage>().color = new Color(target.GetComponent<UnityEngine.UI.RawImage>().color.r, target.GetComponent<UnityEngine.UI.RawImage>().color.g, target.GetComponent<UnityEngine.UI.RawImage>().color.b, originalApha);
                    else if (target.GetComponent<UnityEngine.UI.Text>() != null)
                        target.GetComponent<UnityEngine.UI.Text>().color = new Color(target.GetComponent<UnityEngine.UI.Text>().color.r, target.GetComponent<UnityEngine.UI.Text>().color.g, target.GetComponent<UnityEngine.UI.Text>().color.b, originalApha);
                }
                else
                {
                    if (target.GetComponent<UnityEngine.UI.Image>() != null)
                        target.GetComponent<UnityEngine.UI.Image>().DOFade(originalApha, time);
                    else if (target.GetComponent<UnityEngine.UI.RawImage>() != null)
                        target.GetComponent<UnityEngine.UI.RawImage>().DOFade(originalApha, time);
                    else if (target.GetComponent<UnityEngine.UI.Text>() != null)
                        target.GetComponent<UnityEngine.UI.Text>().DOFade(originalApha, time);
                }
                break;
            default:
                break;
        }

    }



}
