/*
 * Eases one Vector3 of the transform from `from` to `to` over a duration with an easing, writing
 * through the abstract `target` setter that each subclass maps to position, rotation or scale.
 * `start` takes its timing from the inspector fields or from a `TransitionParams` entry and sets
 * `t_` and the direction. `startTransition` then sets it running at once, or after the delay
 * through an Invoke of `delayStart`. `Update` moves `t_` by `deltaTime` in that direction and
 * writes the eased value. At each end it fires `completeAction` and acts by type: `Once` stops,
 * `Loop` restarts from the start side and `PingPong` turns back. With `oneTime`, the component
 * removes itself after its first end, whatever the type.
 */
using UnityEngine;

/// <summary>
/// Eases a Vector3 of the transform between from and to with the timing of TransitionAlpha.
/// TransitionMove, TransitionScale and TransitionRotate say which Vector3 it is.
/// </summary>
public abstract class TransitionVector : BaseTween
{
    public Vector3 from, to;
    public float duration = 1f, delay;
    public bool useDelayInLoop;
    public bool runOnStart = true;
    public bool oneTime = true;

    public TweenType type;
    public EaseType easing;

    public UnityEngine.Events.UnityEvent completeAction;

    /// <summary>
    /// Alternative timings chosen by index in `start`; an index of -1 or one past the end falls
    /// back to `duration`, `delay` and `easing`.
    /// </summary>
    public TransitionParams[] transitionParams;

    bool isRunning_;

    TransitionParams currentParam_;

    /// <summary>
    /// `t_` climbs from 0 to `currentParam_.duration` while `dir_` is 1 and falls back to 0 while
    /// it is -1.
    /// </summary>
    int dir_ = 1;

    float t_;

    /// <summary>
    /// The Vector3 this transition drives.
    /// </summary>
    protected abstract Vector3 target { set; }

    // Use this for initialization
    void Start()
    {
        if (runOnStart)
        {
            currentParam_ = new TransitionParams();
            currentParam_.duration = duration;
            currentParam_.delay = delay;
            currentParam_.easing = easing;
            startTransition();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!isRunning_)
        {
            return;
        }
        t_ += Time.deltaTime * dir_;

        target = Easing.changeVector3(from, to, t_, currentParam_.duration, currentParam_.easing);

        // t_ can pass the end by up to one frame, so the value is snapped to the exact end.
        if ((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
        {
            target = dir_ == 1 ? to : from;

            switch (type)
            {
                case TweenType.Once:
                    isRunning_ = false;
                    completeAction.Invoke();
                    // Listeners added at runtime are dropped after a `Once` end, so a later play
                    // does not call them again; listeners set in the inspector stay.
                    completeAction.RemoveAllListeners();
                    break;
                case TweenType.Loop:
                    // Loop jumps back to the start side: going forward, `t_` returns to 0 and the
                    // value to `from`.
                    t_ = dir_ == 1 ? 0 : currentParam_.duration;
                    target = dir_ == 1 ? from : to;
                    completeAction.Invoke();
                    if (useDelayInLoop)
                    {
                        isRunning_ = false;
                        startTransition();
                    }
                    break;
                case TweenType.PingPong:
                    t_ = dir_ == 1 ? currentParam_.duration : 0;
                    // PingPong keeps `t_` at the end it reached and flips `dir_`, so the following
                    // frames run the other way.
                    dir_ *= -1;
                    completeAction.Invoke();
                    if (useDelayInLoop)
                    {
                        isRunning_ = false;
                        startTransition();
                    }
                    break;
                default:
                    break;
            }

            if (oneTime)
            {
                Destroy(this);
            }
        }
    }

    void delayStart()
    {
        isRunning_ = true;
    }

    void startTransition()
    {
        if (currentParam_.delay <= 0)
        {
            currentParam_.delay = 0;
            isRunning_ = true;
        }
        else
        {
            Invoke("delayStart", currentParam_.delay);
        }
    }

    public void playForward()
    {
        start();
    }

    public void playReverse()
    {
        start(false);
    }

    public void start(bool forward = true, int trIndex = -1)
    {
        if (trIndex == -1 || trIndex >= transitionParams.Length)
        {
            currentParam_ = new TransitionParams();
            currentParam_.duration = duration;
            currentParam_.delay = delay;
            currentParam_.easing = easing;
        }
        else
        {
            currentParam_ = transitionParams[trIndex];
        }

        t_ = forward ? 0 : currentParam_.duration;
        dir_ = forward ? 1 : -1;
        startTransition();
    }
}
