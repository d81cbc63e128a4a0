// Stand-in for UniWebView (the native web view plug-in), which can't be had here: only the members that
// src/ calls. Nothing is shown: the view fetches its url over HTTP (the engine's WWW), keeps what it
// loaded, records whether it is shown and its insets, and raises the events src/ subscribes to. The
// back key (Escape) closes a shown view whose back button is on, asking OnWebViewShouldClose first.
using System;
using System.Collections;
using UnityEngine;

public enum UniWebViewOrientation { Portrait, LandScape }

public enum UniWebViewTransitionEdge { None, Top, Left, Bottom, Right }

/// <summary>Margins of the web view from the screen's edges, in points.</summary>
[Serializable]
public class UniWebViewEdgeInsets
{
    public int top, left, bottom, right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop; left = aLeft; bottom = aBottom; right = aRight;
    }

    public override string ToString() { return "(" + top + ", " + left + ", " + bottom + ", " + right + ")"; }
}

public static class UniWebViewHelper
{
    public static int screenHeight { get { return Screen.height; } }
}

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate UniWebViewEdgeInsets InsetsForScreenOreitationDelegate(UniWebView webView, UniWebViewOrientation orientation);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

    public event LoadCompleteDelegate OnLoadComplete;
    public event InsetsForScreenOreitationDelegate InsetsForScreenOreitation;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;

    public string url;
    public bool toolBarShow;
    public bool backButtonEnable = true;
    public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
    [SerializeField] bool mShowing;
    [SerializeField] string mContent;

    /// <summary>Whether the view is on screen (between Show and Hide).</summary>
    public bool isShowing { get { return mShowing; } }

    /// <summary>What the view holds: the page text that Load fetched, or the HTML that LoadHTMLString was given.</summary>
    public string content { get { return mContent; } }

    /// <summary>Fetches url; OnLoadComplete follows when the reply is in.</summary>
    public void Load()
    {
        string target = url;
        StartCoroutine(Fetch(target));
    }

    IEnumerator Fetch(string target)
    {
        if (string.IsNullOrEmpty(target))
        {
            yield return null;
            Complete(false, "no url to load");
            yield break;
        }
        WWW www = new WWW(target);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            mContent = www.text;
            Complete(true, null);
        }
        else
        {
            Complete(false, www.error);
        }
    }

    /// <summary>Keeps the HTML as the view's content; OnLoadComplete follows on the next frame.</summary>
    public void LoadHTMLString(string htmlString, string baseUrl)
    {
        mContent = htmlString ?? "";
        Debug.Log("UniWebView: HTML loaded (" + mContent.Length + " chars), base url '" + baseUrl + "'");
        StartCoroutine(CompleteNextFrame());
    }

    IEnumerator CompleteNextFrame()
    {
        yield return null;
        Complete(true, null);
    }

    void Complete(bool success, string error)
    {
        Debug.Log("UniWebView: " + (success ? "loaded " : "failed to load ") + (url ?? "HTML") + (success ? "" : ": " + error));
        if (OnLoadComplete != null) OnLoadComplete(this, success, error);
    }

    /// <summary>Puts the view on screen, taking its insets for the screen's orientation when someone supplies them.</summary>
    public void Show(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finishAction = null)
    {
        if (InsetsForScreenOreitation != null)
        {
            UniWebViewOrientation o = Screen.height >= Screen.width ? UniWebViewOrientation.Portrait : UniWebViewOrientation.LandScape;
            UniWebViewEdgeInsets given = InsetsForScreenOreitation(this, o);
            if (given != null) insets = given;
        }
        mShowing = true;
        Debug.Log("UniWebView: shown with insets " + insets);
        Finish(fade || direction != UniWebViewTransitionEdge.None, duration, finishAction);
    }

    public void Hide(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finishAction = null)
    {
        mShowing = false;
        Debug.Log("UniWebView: hidden");
        Finish(fade || direction != UniWebViewTransitionEdge.None, duration, finishAction);
    }

    void Finish(bool animated, float duration, Action finishAction)
    {
        if (finishAction == null) return;
        if (!animated || !gameObject.activeInHierarchy) { finishAction(); return; }
        StartCoroutine(FinishLater(duration, finishAction));
    }

    IEnumerator FinishLater(float duration, Action finishAction)
    {
        yield return new WaitForSeconds(duration);
        finishAction();
    }

    void Update()
    {
        if (!mShowing || !backButtonEnable || !Input.GetKeyDown(KeyCode.Escape)) return;
        if (OnWebViewShouldClose == null || OnWebViewShouldClose(this))
        {
            mShowing = false;
            Debug.Log("UniWebView: closed by the back key");
            Destroy(this);
        }
    }
}
