// Stand-in for NGUI's events and input widgets (EventDelegate, UIEventListener, UIButton, UIToggle,
// UIInput, UIScrollBar), which can't be had here: only the members that src/ calls, plus the lists
// (onClick, onChange) through which a scene names the public methods of src/ that a widget calls.
// Nothing reads a touch screen: a tap is a call of the delegate or of the method a list names.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// One call to make when something happens: a delegate, or a method named on a MonoBehaviour
/// (looked up by reflection, as a scene names it), with the arguments given.
/// </summary>
public class EventDelegate
{
    public delegate void Callback();

    MonoBehaviour mTarget;
    string mMethodName;
    object[] mArgs;
    Callback mCallback;

    public EventDelegate(Callback call) { mCallback = call; }

    public EventDelegate(MonoBehaviour target, string methodName, params object[] args)
    {
        mTarget = target;
        mMethodName = methodName;
        mArgs = args ?? new object[0];
    }

    /// <summary>Makes the call. False when there was nothing to call or its object is destroyed.</summary>
    public bool Execute()
    {
        if (mCallback != null)
        {
            UnityEngine.Object owner = mCallback.Target as UnityEngine.Object;
            if (!ReferenceEquals(owner, null) && owner == null) return false;
            mCallback();
            return true;
        }
        if (ReferenceEquals(mTarget, null) || mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(flags | BindingFlags.DeclaredOnly))
            {
                if (m.Name != mMethodName || m.GetParameters().Length != mArgs.Length) continue;
                m.Invoke(mTarget, mArgs);
                return true;
            }
        }
        Debug.LogWarning("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName);
        return false;
    }

    bool Calls(Callback callback) { return mCallback != null && mCallback.Equals(callback); }

    /// <summary>Adds the callback to the list unless it is there already; returns its entry.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        foreach (EventDelegate d in list) if (d.Calls(callback)) return d;
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list != null && ev != null && !list.Contains(ev)) list.Add(ev);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        return list.RemoveAll(d => d.Calls(callback)) > 0;
    }

    /// <summary>Calls every entry, in order, over a copy of the list (an entry may change the list).</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }
}

/// <summary>Finds a component on the object itself without adding one (GetComponent adds when missing).</summary>
static class NGUIFind
{
    public static T On<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        T[] found = go.GetComponents<T>();
        return found.Length > 0 ? found[0] : null;
    }
}

/// <summary>Delegates called when the object is tapped or pressed.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    /// <summary>The object's listener, added when it has none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = NGUIFind.On<UIEventListener>(go);
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    // What NGUI's camera sends to the object that is tapped or pressed.
    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
}

/// <summary>A button: the methods it calls when tapped, and the sprite it shows.</summary>
public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string pressedSprite;
    [SerializeField] string mNormalSprite;

    /// <summary>The sprite shown when not pressed; setting it shows it on the object's sprite.</summary>
    public string normalSprite
    {
        get
        {
            if (string.IsNullOrEmpty(mNormalSprite))
            {
                UISprite sprite = NGUIFind.On<UISprite>(gameObject);
                if (sprite != null) return sprite.spriteName;
            }
            return mNormalSprite;
        }
        set
        {
            mNormalSprite = value;
            UISprite sprite = NGUIFind.On<UISprite>(gameObject);
            if (sprite != null) sprite.spriteName = value;
        }
    }

    // What NGUI's camera sends to the object that is tapped.
    void OnClick() { if (enabled) EventDelegate.Execute(onClick); }
}

/// <summary>
/// A check box or radio button. Turning one on turns off the other enabled toggles of its group
/// (group 0 is no group). Each change calls onChange with UIToggle.current set to the toggle.
/// </summary>
public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> active = new List<UIToggle>();

    /// <summary>The toggle whose onChange is running.</summary>
    public static UIToggle current;

    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] bool mIsActive;

    public bool value
    {
        get { return mIsActive; }
        set { Set(value); }
    }

    void OnEnable() { if (!active.Contains(this)) active.Add(this); }
    void OnDisable() { active.Remove(this); }

    public void Set(bool state)
    {
        if (mIsActive == state) return;
        if (state && group != 0)
        {
            foreach (UIToggle other in active.ToArray())
                if (other != null && other != this && other.group == group && other.mIsActive) other.Set(false);
        }
        mIsActive = state;
        UIToggle previous = current;
        current = this;
        try { EventDelegate.Execute(onChange); }
        finally { current = previous; }
    }
}

/// <summary>A text field: its value, shown on its label, and the methods called when it changes.</summary>
public class UIInput : MonoBehaviour
{
    /// <summary>The input whose onChange is running.</summary>
    public static UIInput current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (v == mValue) return;
            mValue = v;
            UILabel label = GetComponentInChildren<UILabel>();
            if (label != null) label.text = v;
            UIInput previous = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = previous; }
        }
    }
}

/// <summary>A scroll bar's position, 0 to 1, and the methods called when it changes.</summary>
public class UIScrollBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] float mValue;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }
}
