// Stand-in for NGUI's tweens and sprite animation (UITweener, TweenPosition, UISpriteAnimation), which
// can't be had here: only the members that src/ calls, plus the settings a scene gives them. They are
// driven by Update and Time.deltaTime, so they move as the engine's frames run.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tween: while enabled it moves its factor from 0 to 1 (or back) over duration seconds, applies it,
/// and at the end stops (disables itself) and calls onFinished with UITweener.current set.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    /// <summary>The tween whose onFinished is running.</summary>
    public static UITweener current;

    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    [SerializeField] float mFactor;
    [SerializeField] bool mForward = true;

    /// <summary>Plays from where the tween is, forward (to the end value) or back; enables it.</summary>
    public void Play(bool forward = true)
    {
        mForward = forward;
        enabled = true;
    }

    /// <summary>Goes back to the start of the current direction and applies it.</summary>
    public void ResetToBeginning()
    {
        mFactor = mForward ? 0f : 1f;
        OnUpdate(mFactor);
    }

    void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        mFactor = Mathf.Clamp01(mFactor + (mForward ? step : -step));
        OnUpdate(mFactor);
        bool done = mForward ? mFactor >= 1f : mFactor <= 0f;
        if (!done) return;
        enabled = false;
        UITweener previous = current;
        current = this;
        try { EventDelegate.Execute(onFinished); }
        finally { current = previous; }
    }

    /// <summary>Applies the factor, 0 (start) to 1 (end).</summary>
    protected abstract void OnUpdate(float factor);
}

/// <summary>Moves the object's local position from "from" to "to".</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>
/// Cycles the spriteName of the object's UISprite through its frames, framesPerSecond a second. The
/// frames are namePrefix + 1, 2, ... frameCount (the sprites an atlas would list under that prefix);
/// with no prefix set, the prefix is the sprite's name without its trailing digits (no name, no frames).
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 10;
    public string namePrefix = "";
    public bool loop = true;
    [SerializeField] int mFrameCount = 3;
    [SerializeField] bool mActive = true;
    [SerializeField] int mIndex;
    [SerializeField] float mDelta;

    public bool isPlaying { get { return mActive && enabled; } }

    public void Play()
    {
        mActive = true;
        enabled = true;
    }

    public void Pause() { mActive = false; }

    /// <summary>Back to the first frame, shown at once; playing again.</summary>
    public void ResetToBeginning()
    {
        mActive = true;
        mIndex = 0;
        mDelta = 0f;
        Show();
    }

    void Update()
    {
        if (!mActive || framesPerSecond <= 0 || mFrameCount <= 0) return;
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (mDelta >= rate && mActive)
        {
            mDelta -= rate;
            if (mIndex + 1 >= mFrameCount)
            {
                if (!loop) { mActive = false; break; }
                mIndex = 0;
            }
            else mIndex++;
            Show();
        }
    }

    void Show()
    {
        UISprite sprite = NGUIFind.On<UISprite>(gameObject);
        if (sprite == null) return;
        string prefix = namePrefix;
        if (string.IsNullOrEmpty(prefix))
        {
            prefix = sprite.spriteName.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
            if (prefix.Length == 0) return; // no frames to name
            namePrefix = prefix;
        }
        sprite.spriteName = prefix + (mIndex + 1);
    }
}
