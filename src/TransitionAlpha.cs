/*
 * Animates the alpha of whichever colour target the object has, from 'from' to 'to', stepping once
 * per frame in Update through Easing.changeValue. start takes its timing either from the inspector
 * fields or from a transitionParams entry, then sets time and direction. startTransition begins
 * the run after the optional delay. At each end the alpha snaps to the exact end value,
 * completeAction fires, and TweenType decides whether to stop, restart or reverse.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TransitionParams
{
    public float duration;
    public float delay;
    public EaseType easing;
}

public class TransitionAlpha : BaseTween
{
    public float from =1f,to;
    public float duration = 1f, delay;
    public bool useDelayInLoop;
    public bool runOnStart = true;
    /// <summary>
    /// When true, the component destroys itself the first time an end is reached, whatever the
    /// TweenType.
    /// </summary>
    public bool oneTime = true;

    public TweenType type;
    public EaseType easing;

    public UnityEngine.Events.UnityEvent completeAction;

    public TransitionParams[] transitionParams;

    bool isRunning_;

    Image image_;

    SpriteRenderer spRend_;

    Text text_;

    CanvasGroup canvasGroup_;

    /// <summary>
    /// Writes go to the first component present, in the order Image, SpriteRenderer, Text,
    /// CanvasGroup. A CanvasGroup receives only the alpha and reads back as black with that alpha.
    /// At least one of the four must exist, because the last branch uses canvasGroup_ without a
    /// check.
    /// </summary>
    Color target
    {
        set
        {
            if(image_)
            {
                image_.color = value;
            }
            else if (spRend_)
            {
                spRend_.color = value;
            }
            else if (text_)
            {
                text_.color = value;
            }
            else
            {
                canvasGroup_.alpha = value.a;
            }
        }
        get
        {
            if (image_)
            {
                return image_.color;
            }
            if (spRend_)
            {
                return spRend_.color;
            }
            if (text_)
            {
                return text_.color;
            }
            return new Color(0, 0, 0, canvasGroup_.alpha);

        }
    }

    private void Awake()
    {
        image_ = GetComponent<Image>();
        text_ = GetComponent<Text>();
        spRend_ = GetComponent<SpriteRenderer>();
        canvasGroup_ = GetComponent<CanvasGroup>();
    }

    // Use this for initialization
    void Start()
    {
        // When runOnStart is false, currentParam_ stays null and Update returns early until start,
        // playForward or playReverse is called.
        if(runOnStart)
        {
            currentParam_ = new TransitionParams();
            currentParam_.duration = duration;
            currentParam_.delay = delay;
            currentParam_.easing = easing;
            startTransition();
        }
    }

    TransitionParams currentParam_;

    int dir_ = 1; 

    float t_;

    Color temp_;

    // Update is called once per frame
    void Update()
    {
        if(!isRunning_)
        {
            return;
        }
        // Time runs backward when dir_ is -1, so the same curve is traced from 'to' back to
        // 'from'.
        t_ += Time.deltaTime * dir_;

        temp_ = target;
        temp_.a = Easing.changeValue(from, to, t_, currentParam_.duration, currentParam_.easing);
        target = temp_;

        // A frame step can overshoot the duration, so the alpha is snapped to the exact end value
        // here.
        if( (dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
        {
            temp_ = target;
            temp_.a = dir_ == 1 ? to : from;
            target = temp_;

            switch (type)
            {
                case TweenType.Once:
                    isRunning_ = false;
                    completeAction.Invoke();
                    // Listeners are cleared after the call, so a later run invokes none of the
                    // earlier handlers.
                    completeAction.RemoveAllListeners();
                    break;
                case TweenType.Loop:
                    // Loop jumps back to the starting end and its alpha. Without useDelayInLoop it
                    // keeps running on the next frame with no delay.
                    t_ = dir_ == 1 ? 0 : currentParam_.duration;

                    temp_ = target;
                    temp_.a = dir_ == 1 ? from : to;
                    target = temp_;

                    completeAction.Invoke();

                    if(useDelayInLoop)
                    {
                        isRunning_ = false;
                        startTransition();
                    }
                    break;
                case TweenType.PingPong:
                    // Time stays at the end reached and the direction flips. For example, with
                    // from 1 and to 0 the alpha fades out, then back in.
                    t_ = dir_ == 1 ? currentParam_.duration : 0;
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

            if(oneTime)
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
        // A negative delay is clamped to zero. When currentParam_ is a transitionParams entry,
        // this writes into that array entry.
        if(currentParam_.delay <= 0)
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
        // An index of -1, or one at or beyond the array length, falls back to a fresh copy of the
        // inspector settings.
        if(trIndex ==-1 || trIndex >= transitionParams.Length)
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

    public void resetAlphaToBegin()
    {
        temp_ = target;
        temp_.a = from;
        target = temp_;
    }

    public void resetAlphaToEnd()
    {
        temp_ = target;
        temp_.a = to;
        target = temp_;
    }
}
